/*
 * Code-behind for a WPF form that edits one book: it wraps a Book in a BookViewModel, binds it as
 * DataContext and fills the language, publisher, store, condition, owner and format lists.
 * NHibernate lazy collections (categories, keywords, format, authors) are loaded in short units of
 * work by reattaching the detached book to a fresh session before the UI reads them. Category,
 * keyword and comment changes are pushed back into the view model, and the Book getter flushes
 * pending grid edits before returning the entity. Assigning BookVM swaps in another book and
 * reruns the loading steps, while the author list, its event subscription and the country list are
 * built only on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DataStore;
using DataStore.Domain;
using Infrastructure;
using Infrastructure.Controls;
using Infrastructure.Events;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
using NHibernate;
using UI.Controls;
using UI.Dialogs;
using UI.Dialogs.Dictionaries;

namespace UI
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>
    public partial class BookControl
    {
        /// <summary>
        /// The view model every handler reads and writes; it is replaced as a whole through BookVM.
        /// </summary>
        private BookViewModel _book;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Token of the AuthorSavedEvent subscription; null until the select-author expander is
        /// first opened, and passed to Unsubscribe on dispatcher shutdown.
        /// </summary>
        private SubscriptionToken _authorToken;
        /// <summary>
        /// Built on the first expansion of the select-author expander; null before that.
        /// </summary>
        private AllAuthorsViewModel _authorVMs;
        /// <summary>
        /// Built the first time the details tab is selected.
        /// </summary>
        private AllCountriesViewModel _countriesVM;

        public BookControl()
        {
            InitializeComponent();
            // When the dispatcher shuts down, the handler unsubscribes the author-saved event.
            Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
            _eventAggregator = CurrentData.Current.Container.Resolve<IEventAggregator>();
            // In design mode no book is built and DataContext stays unset.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // OtherClassification starts as an empty Classification; BookVM applies the same
                // default when an assigned book has none.
                _book = new BookViewModel(new Book()) {OtherClassification = new Classification()};
                DataContext = _book;
            }

            SetPublishingFormatList();

            LoadSelectedCategories();
            LoadSelectedKeywords();

            // After this, each selection change in either list replaces the book's whole
            // Categories or Keywords collection.
            CategoryList.SelectionChanged += CategoryList_SelectionChanged;
            KeywordList.SelectionChanged += KeywordList_SelectionChanged;

            var allLanguages = new AllLanguagesViewModel();
            Language.ItemsSource = allLanguages.Languages;

            var allCompanies = new AllCompaniesViewModel();
            Publishers.ItemsSource = allCompanies.Companies;
            Publishers.DisplayMemberPath = "Name";
            // The store list reuses the same companies collection as the publisher list.
            store.ItemsSource = allCompanies.Companies;
            condition.ItemsSource = new AllConditionsViewModel(_eventAggregator).Conditions;
            Owner.ItemsSource = new AllPeopleViewModel(_eventAggregator).People;

            GetAuthors();
            LoadLinks();

            // A change to Cover rebinds the front and back cover lists.
            _book.PropertyChanged += Book_PropertyChanged;
        }

        private void Book_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Cover")
            {
                LoadCovers();
            }
        }

        /// <summary>
        /// Called again after a link is added, pointing the list at the book's current Links.
        /// </summary>
        private void LoadLinks()
        {
            Links.ItemsSource = _book.Links;
        }

        /// <summary>
        /// Called after a cover is added, when Cover changes, and when the covers tab opens with
        /// either list unbound.
        /// </summary>
        private void LoadCovers()
        {
            FrontCovers.ItemsSource = _book.FrontCovers;
            BackCovers.ItemsSource = _book.BackCovers;
        }

        private void KeywordList_SelectionChanged(object sender, EventArgs e)
        {
            _book.Keywords = KeywordList.SelectedKeywords;
        }

        /// <summary>
        /// A null or empty comment leaves the editor's current document as it is.
        /// </summary>
        private void LoadComment()
        {
            if (!string.IsNullOrEmpty(_book.Comment))
            {
                Comment.Document = _book.Comment;
            }
        }

        /// <summary>
        /// Takes row-edit-ending arguments and copies the control's full selected set into the
        /// book.
        /// </summary>
        private void CategoryList_SelectionChanged(object sender, DataGridRowEditEndingEventArgs e)
        {
            _book.Categories = CategoryList.SelectedCategories;
        }

        /// <summary>
        /// If the categories are still an uninitialized NHibernate proxy, the book is reattached to
        /// a new session and the collection is loaded before the unit of work closes, so the
        /// control can read it with no open session.
        /// </summary>
        private void LoadSelectedCategories()
        {
            if (_book != null)
            {
                if (!NHibernateUtil.IsInitialized(_book.Categories))
                {
                    IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
                    using (var unitOfWork = database.CreateUnitOfWork())
                    {
                        ISession session = unitOfWork.Session;

                        // Lock with LockMode.Read reassociates the detached book with this
                        // session, which lazy initialization needs.
                        session.Lock(_book.Book, LockMode.Read);
                        NHibernateUtil.Initialize(_book.Categories);
                    }
                }
                CategoryList.SelectedCategories = _book.Categories;
            }
        }

        /// <summary>
        /// Applies the same reattach-and-initialize steps as for categories to the keywords
        /// collection.
        /// </summary>
        private void LoadSelectedKeywords()
        {
            if (_book != null)
            {
                if (!NHibernateUtil.IsInitialized(_book.Keywords))
                {
                    IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
                    using (var unitOfWork = database.CreateUnitOfWork())
                    {
                        var session = unitOfWork.Session;

                        session.Lock(_book.Book, LockMode.Read);

                        NHibernateUtil.Initialize(_book.Keywords);
                    }
                }
                KeywordList.SelectedKeywords = _book.Keywords;
            }
        }

        /// <summary>
        /// Fills the format combo with all publishing formats and preselects the first.
        /// </summary>
        private void SetPublishingFormatList()
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                List<PublishingFormat> pubFormats = null;
                IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
                using (var unitOfWork = database.CreateUnitOfWork())
                {
                    var repository = new DataStore.Repositories.PublishingFormatRepository(unitOfWork);
                    // If All is not a List<PublishingFormat>, the as cast gives null, so the combo
                    // gets no items and nothing is preselected.
                    pubFormats = repository.All as List<PublishingFormat>;
                }
                format.ItemsSource = pubFormats;
                if (pubFormats != null && pubFormats.Count > 0) format.SelectedItem = pubFormats[0];
            }
        }

        /// <summary>
        /// Each read pushes the current category and keyword selections and the comment into the
        /// view model before returning the entity.
        /// </summary>
        public Book Book
        {
            get
            {
                // A tick still being edited in either grid is committed first, so it is copied too.
                CategoryList.categoriesGrid.CommitEdit(DataGridEditingUnit.Row, true);
                KeywordList.keywordsGrid.CommitEdit(DataGridEditingUnit.Row, true);
                _book.Categories = CategoryList.SelectedCategories;
                _book.Keywords = KeywordList.SelectedKeywords;
                // An empty editor document is stored as null rather than as an empty string.
                if (string.IsNullOrEmpty(Comment.Document))
                {
                    _book.Comment = null;
                }
                else
                {
                    _book.Comment = Comment.Document;
                }
                return _book.Book;
            }
        }

        public BookViewModel BookVM
        {
            get { return _book; }
            set
            {
                _book = value;
                // The assigned book re-binds the cover grids when its Cover changes, as the first one does.
                _book.PropertyChanged += Book_PropertyChanged;
                // Format and Authors are loaded while a session is open, before DataContext and
                // the authors list bind to them.
                InitLazyFields();
                DataContext = _book;
                authors.ItemsSource = _book.Authors;
                LoadComment();
                LoadSelectedCategories();
                LoadSelectedKeywords();
                // An assigned book without a classification gets an empty one, as in the
                // constructor.
                if (_book.OtherClassification == null) _book.OtherClassification = new Classification();
                LoadCovers();
                LoadLinks();
            }
        }

        /// <summary>
        /// Opens one unit of work, reattaches the book with a read lock and loads Format and
        /// Authors only if they are still uninitialized proxies.
        /// </summary>
        private void InitLazyFields()
        {
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var unitOfWork = database.CreateUnitOfWork())
            {
                ISession session = unitOfWork.Session;
                session.Lock(_book.Book, LockMode.Read);

                if (!NHibernateUtil.IsInitialized(_book.Format))
                {
                    NHibernateUtil.Initialize(_book.Format);
                }

                if (!NHibernateUtil.IsInitialized(_book.Authors))
                {
                    NHibernateUtil.Initialize(_book.Authors);
                }
            }
        }

        /// <summary>
        /// Keeps the comment in step with the editor on every change; unlike the Book getter, an
        /// empty document is stored as it is.
        /// </summary>
        private void Comment_DocumentChanged(object sender, EventArgs e)
        {
            _book.Comment = Comment.Document;
        }

        private void addAuthor_CancelClicked(object sender, EventArgs e)
        {
            addAuthorExpander.IsExpanded = false;
        }

        private void addAuthorExpander_Expanded(object sender, RoutedEventArgs e)
        {
            SwitchAuthorExpander(sender);
        }

        /// <summary>
        /// On first expansion the author list is built and subscribed to AuthorSavedEvent so it
        /// refreshes whenever an author is saved; the true argument keeps a strong reference to the
        /// lambda until Dispatcher_ShutdownStarted unsubscribes it. Later expansions reuse both.
        /// </summary>
        private void selectAuthorExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (_authorVMs == null)
            {
                _authorVMs = new AllAuthorsViewModel();
                authorsList.DataContext = _authorVMs.Authors;
                _authorToken = _eventAggregator.GetEvent<AuthorSavedEvent>().Subscribe(
                    author => { _authorVMs.RefreshAuthors(); }, true);
            }
            SwitchAuthorExpander(sender);
        }

        /// <summary>
        /// Keeps the two author expanders exclusive: opening either one collapses the other.
        /// </summary>
        private void SwitchAuthorExpander(object sender)
        {
            if (sender == addAuthorExpander)
            {
                selectAuthorExpander.IsExpanded = false;
            }
            else
            {
                addAuthorExpander.IsExpanded = false;
            }
        }

        /// <summary>
        /// Every selected item is cast to AuthorViewModel, and AddAuthor skips authors the book
        /// already has.
        /// </summary>
        private void addSelectedAuthor_Click(object sender, RoutedEventArgs e)
        {
            var items = authorsList.SelectedItems;
           
            foreach (AuthorViewModel author in items)
            {
                AddAuthor(author);
            }
        }

        /// <summary>
        /// Duplicates are skipped by the list's Contains check, which relies on AuthorViewModel
        /// equality.
        /// </summary>
        private void AddAuthor(AuthorViewModel author)
        {
            if (!_book.Authors.Contains(author))
            {
                _book.Authors.Add(author);
            }
        }

        private void GetAuthors()
        {
            authors.ItemsSource = _book.Authors;
        }

        /// <summary>
        /// Appends the new link to the book and rebinds the list.
        /// </summary>
        private void LinkCreator_LinkSaved(object sender, LinkSavedEventArgs e)
        {
            _book.Links.Add(e.LinkVM);
            LoadLinks();
        }

        /// <summary>
        /// Adds the cover to the book's Cover collection, then rebinds the front and back lists.
        /// </summary>
        private void AddCover_CoverAdded(object sender, CoverAddedEventArgs e)
        {
            _book.Cover.Add(e.CoverVM);
            LoadCovers();
        }

        /// <summary>
        /// Maps each Add/Edit button pair to one dictionary: Add opens an empty entry, and Edit
        /// opens the item selected in the matching combo. Any other sender leaves manager null, so
        /// nothing is shown.
        /// </summary>
        private void Dictionary_Click(object sender, RoutedEventArgs e)
        {
            DictionaryManager manager = null;

            if (sender == AddPublisher || sender == EditPublishers)
            {
                manager = new DictionaryManager(Dictionary.Publisher);
                if (sender == AddPublisher)
                {
                    manager.SetAddDefault();
                }
                else
                {
                    manager.SetEditDefault(Publishers.SelectedItem);
                }
            }
            else if (sender == AddBinding || sender == EditBinding)
            {
                manager = new DictionaryManager(Dictionary.Binding);
                if (sender == AddBinding)
                {
                    manager.SetAddDefault();
                }
                else
                {
                    manager.SetEditDefault(format.SelectedItem);
                }
            }
            else if (sender == AddCondition || sender == EditCondition)
            {
                manager = new DictionaryManager(Dictionary.Condition);
                if (sender == AddCondition)
                {
                    manager.SetAddDefault();
                }
                else
                {
                    // Condition edits pass the combo's SelectedValue, whereas publisher and format
                    // pass SelectedItem.
                    manager.SetEditDefault(condition.SelectedValue);
                }

            }

            if (manager != null)
            {
                manager.Show();
            }
        }

        /// <summary>
        /// Adds the author from the embedded form, skipping a duplicate, then collapses the form.
        /// </summary>
        private void addAuthor_AddClicked(object sender, EventArgs e)
        {
            AddAuthor(addAuthor.Author);
            addAuthorExpander.IsExpanded = false;
        }

        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            // If the select-author expander was never opened, _authorToken is still null here.
            _eventAggregator.GetEvent<AuthorSavedEvent>().Unsubscribe(_authorToken);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so combos inside the tabs raise it too;
            // the TabItem check leaves only tab switches.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is TabItem)
            {
                // Countries load the first time the details tab opens, and later visits reuse
                // them.
                if (_countriesVM == null && e.AddedItems[0] == DetailsTab)
                {
                    _countriesVM = new AllCountriesViewModel();
                    Country.ItemsSource = _countriesVM.Countries;                    
                }
                else if (e.AddedItems[0] == CoversTab)
                {
                    // Covers bind here only when an earlier load has not bound both lists.
                    if (FrontCovers.ItemsSource == null || BackCovers.ItemsSource == null)
                    {
                        LoadCovers();
                    }
                }
            }
        }

        private void EditAuthor_Click(object sender, RoutedEventArgs e)
        {
            // Opens the author form modally for the author behind the clicked menu item; Author is
            // null if that DataContext is not an AuthorViewModel.
            var authorMenu = sender as System.Windows.Controls.MenuItem;
            if (authorMenu != null)
            {
                var authorManager = new AuthorForm {Author = authorMenu.DataContext as AuthorViewModel};
                authorManager.ShowDialog();
            }
        }
    }
}
