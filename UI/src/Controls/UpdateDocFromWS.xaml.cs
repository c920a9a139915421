/*
 * Searches an online book service by title on a background thread, lists the found books in a grid
 * one result page at a time, and fetches a cover thumbnail for a selected book that has none. The
 * Search button and both page buttons go through InitSearchThread, which forgets any earlier
 * thread and creates a new one that runs SearchWS. SearchWS keeps a result only if its thread is
 * still the current one, then passes it to the UI thread through the Dispatcher. _foundBooks holds
 * the page number and page count that the page buttons step through, and _availableBooks holds the
 * books shown in the grid. The searching popup is built in the Loaded handler, so every search
 * assumes the control has loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Windows.Threading;
using AmazonServices;
using DataStore.Domain;
using Infrastructure;
using UI.Controls.Popup;
namespace UI.Controls
{
    /// <summary>
    /// Interaction logic for UpdateDocFromWS.xaml
    /// </summary>
    public partial class UpdateDocFromWS : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Bound once to SearchWS in the constructor, then given to each new search thread.
        /// </summary>
        private readonly ParameterizedThreadStart searchThreadStart;
        /// <summary>
        /// The only search thread whose results are still wanted; SearchWS compares its own thread
        /// against this field.
        /// </summary>
        private Thread searchThread;

        private PopUp progress;
        private PopUp coverProgress;

        /// <summary>
        /// The latest accepted search reply; a null value makes both page buttons do nothing.
        /// </summary>
        private BookSearchResponse _foundBooks;
        private List<AmazonBook> _availableBooks;
        private string _searchedTitle;
        /// <summary>
        /// Static, so the check in GetAmazonCover is shared by every instance of this control.
        /// </summary>
        private static readonly object _sync = new object();
        #endregion

        #region Methods

        /// <summary>
        /// Cancels the search.
        /// </summary>
        public void CancelSearch()
        {
            // Only one search thread is tracked; starting a new search aborts the previous one so
            // a stale result does not overwrite the grid.
            // A thread cannot be aborted on .NET; the previous one is forgotten instead, and
            // SearchWS shows only the results of the current search thread.
            searchThread = null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the selected.
        /// </summary>
        /// <value>The selected.</value>
        public AmazonBook Selected
        {
            // Null when no row is selected or when the selected item is not an AmazonBook.
            get { return SearchResults.SelectedItem as AmazonBook; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateDocFromWS"/> class.
        /// </summary>
        public UpdateDocFromWS()
        {
            InitializeComponent();
            // The thread start is kept so that each search thread can reuse it.
            searchThreadStart = SearchWS;
        }

        private void InitSearchThread()
        {
            CancelSearch();
            // A background thread does not keep the process alive when the window closes during a
            // slow search.
            searchThread = new Thread(searchThreadStart)
            {
                IsBackground = true,
                Name = "AmazonSearch",
                Priority = ThreadPriority.AboveNormal
            };
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            InitSearchThread();
            progress.Show();
            // The page buttons page through this title, even if the box is edited afterwards.
            _searchedTitle = Title.Text;
            searchThread.Start
                (new SearchParameter
                     {
                         Book = new Book {Title = Title.Text}
                     });
        }

        private class SearchParameter
        {
            public SearchParameter()
            {
                // A new search starts at the first result page; the page buttons set Page
                // themselves.
                Page = 1;
            }
            public Book Book { get; set; }
            public int Page { get; set; }
        }

        public void SearchWS(object parameter)
        {
            var param = parameter as SearchParameter;
            var service = new Books();
            BookSearchResponse found;
            try
            {
                // The book carries only the title; the page number picks which block of results
                // the service returns.
                found = service.SearchParsed(param.Book, param.Page, ResponseGroup.Medium);
            }
            catch (Exception ex)
            {
                // An unreachable or failing service ends this search, not the program.
                progress.Close();
                Dispatcher.BeginInvoke(new Action(() => MessageBox.Show("The book search failed: " + ex.Message, "Update from web")));
                return;
            }
            // A superseded thread drops its reply. For example, if Search is clicked twice and the
            // first reply arrives after the second thread has started, the grid is left unchanged.
            if (Thread.CurrentThread != searchThread) return;
            _foundBooks = found;

            if (_foundBooks != null)
            {
                // The book list is passed to the UI-thread delegate as its argument, while the
                // page indicator is bound to the whole reply.
                _availableBooks = _foundBooks.Books;
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<List<AmazonBook>>(
                    delegate(List<AmazonBook> books)
                        {
                            PageIndicator.DataContext = _foundBooks;
                            SearchResults.ItemsSource = books;
                            progress.Close();
                        }), _availableBooks);
            }
            else
                progress.Close();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The popup overlays the result grid and is reused by every search.
            progress = new PopUp(SearchResults);
            var text = new TextBlock
                           {
                               Text = "Searching...",
                               TextAlignment = TextAlignment.Center,
                               VerticalAlignment = VerticalAlignment.Stretch,
                               HorizontalAlignment = HorizontalAlignment.Stretch,
                               Foreground = Brushes.White
                           };
            progress.Content.Children.Add(text);
        }

        private void SearchResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var book = SearchResults.SelectedItem as AmazonBook;
            // A book that already has a cover needs no lookup, so no popup is shown for it.
            if (book == null || (book.Cover != null && book.Cover.Count != 0)) return;
            // use the Result Grid's current row ...
            var row = DataGridHelper.GetSelectedRow(SearchResults);

            // ... and its first column
            var cell = DataGridHelper.GetCell(SearchResults, row, 0);

            // Each lookup replaces coverProgress, so the popup sits over the first cell of the row
            // being looked up.
            coverProgress = new PopUp(cell);
            var text = new TextBlock
            {
                Text = "Generating preview...",
                TextTrimming = TextTrimming.CharacterEllipsis,
                TextWrapping = TextWrapping.WrapWithOverflow,
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Foreground = Brushes.White
            };
            coverProgress.Content.Children.Add(text);

            coverProgress.Show();

            // This finds the same book instance in the current result list, by reference equality.
            var selectedBook = _availableBooks.AsParallel().Where(b => b == book).FirstOrDefault();
            // The web lookup runs off the UI thread, so the window stays responsive and the popup
            // shows; a failed lookup closes the popup and is reported like a failed search.
            Task.Run(() => GetAmazonCover(selectedBook)).ContinueWith(t =>
            {
                coverProgress.Close();
                Dispatcher.BeginInvoke(new Action(() => MessageBox.Show("The cover lookup failed: " + t.Exception.InnerException.Message, "Update from web")));
            }, TaskContinuationOptions.OnlyOnFaulted);

        }


        private void GetAmazonCover(object book)
        {
            var selectedBook = book as AmazonBook;
            var ws = new Books();
            var cover = ws.GetImages(new [] {selectedBook.ASIN}, ResponseGroup.Images);
            
            // Under the lock, a book that already has a cover when the reply arrives gets no
            // second one; only the popup is closed.
            lock (_sync)
            {
                if (selectedBook.Cover != null && selectedBook.Cover.Count != 0)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                     {
                                                                                         coverProgress.Close();
                                                                                     }));
                    return;
                }
                if (cover != null)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<AmazonCovers>((amazonCovers) =>
                      {
                          // The service's thumbnail address becomes an online link on a new Cover,
                          // which is added on the UI thread.
                          var thumbnail = new Cover
                                     {
                                         Path =
                                             new Link {Location = LinkType.Online, Uri = amazonCovers.Thumbnail}
                                     };
                          if (selectedBook.Cover == null)
                          {
                              selectedBook.Cover = new List<Cover>();
                          }
                          selectedBook.Cover.Add(thumbnail);
                          // Refresh makes the grid read the book's new cover list again.
                          SearchResults.Items.Refresh();
                          coverProgress.Close();
                      }), cover);
                }
                else
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        coverProgress.Close();
                    }));
                }
            }
        }
        #region Next/Prev buttons

        private void PrevResultPage_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 has no previous page. Otherwise the previous page is requested for the title
            // last searched; for example, ItemPage 3 requests page 2.
            if (_foundBooks == null || _foundBooks.ItemPage == 1) return;
            progress.Show();
            InitSearchThread();
            var searchParams = new SearchParameter
                                   {
                                       Book = new Book{Title = _searchedTitle},
                                       Page = _foundBooks.ItemPage - 1
                                   };
            searchThread.Start(searchParams);
        }

        private void NextResultPage_Click(object sender, RoutedEventArgs e)
        {
            // The last page, where ItemPage equals TotalPages, has no next page.
            if (_foundBooks == null || _foundBooks.ItemPage == _foundBooks.TotalPages) return;
            progress.Show();
            InitSearchThread(); 
            var searchParams = new SearchParameter
            {
                Book = new Book { Title = _searchedTitle },
                Page = _foundBooks.ItemPage + 1
            };
            searchThread.Start(searchParams);
        }
        #endregion
    }
}
