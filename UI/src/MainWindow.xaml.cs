/*
 * Runs the main ribbon window of a book catalogue. It opens, creates and closes bookshelf files,
 * and enables or hides ribbon commands to match whether a bookshelf is open and whether a
 * catalogue item is selected. Opening and creating run on thread-pool threads, so
 * SetBookshelfOperations, SetSelectedItemOperations, SetWindowTitle and SetLoadStatus each
 * re-invoke themselves on the dispatcher when called off the UI thread. CurrentData.Current holds
 * the shared state: its BookshelfPath is written before the database is switched and read back
 * when the title is built. Other views learn of changes through the event aggregator: a bookshelf
 * event carries the new path, or null on close, and the selected-item event feeds _currentItem,
 * which edit and delete act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Shapes;
using System.Windows.Threading;
using DataStore;
using DataStore.Domain;
using Fluent;
using log4net;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Taskbar;
using Infrastructure;
using Infrastructure.Platform;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Infrastructure.Events;
using Infrastructure.ViewModels;
using System.Threading;
using UI.Dialogs;
using AvalonDock;
using DataStore.Repositories;
using UI.Dialogs.Dictionaries;
using UI.Controls;

namespace UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
        public partial class MainWindow : RibbonWindow
        {
            /// <summary>
            /// Assigned only in the constructor that takes an IEventAggregator. The methods below
            /// that publish or subscribe need the window to have been built through that
            /// constructor.
            /// </summary>
            readonly IEventAggregator _eventAggregator;
            /// <summary>
            /// Last item delivered by DocumentSelectedEvent, or null when nothing is selected. The
            /// edit and delete commands work on this item.
            /// </summary>
            CatalogItemViewModel _currentItem;
            private readonly ILog _log;

            /// <summary>
            /// The ribbon starts in the state with no bookshelf open and no item selected. The
            /// window gallery is then filled with the dock manager's pane titles and watched for
            /// selections.
            /// </summary>
            public MainWindow()
            {
                // Must run first, because every following call uses controls named in the XAML.
                InitializeComponent();
                _log = CurrentData.Current.Container.Resolve<ILog>();
                
                SetBookshelfOperations(false);
                SetSelectedItemOperations(false);

                LoadWindowList();
                SubscribeWindowsSelector();
            }

            private void SubscribeWindowsSelector()
            {
                // A DependencyPropertyDescriptor gives a callback whenever SelectedItemProperty
                // changes on this particular gallery instance.
                var dpd = DependencyPropertyDescriptor.FromProperty(InRibbonGallery.SelectedItemProperty, typeof(InRibbonGallery));
                dpd.AddValueChanged(WindowRibbonGallery, (b, e) =>
                {
                    // A null selection, such as one left after the gallery is cleared, is ignored
                    // rather than matched against a pane.
                    if (WindowRibbonGallery.SelectedItem != null)
                    {
                        // Gallery entries are the pane titles stored as strings, so ToString gives
                        // back the title to look up.
                        SetSelectedWindow(WindowRibbonGallery.SelectedItem.ToString());
                    }
                });
            }

            /// <summary>
            /// Rebuilds the gallery with one entry per DockableContents title. It runs at start-up
            /// and again each time the layout list is refreshed.
            /// </summary>
            private void LoadWindowList()
            {
                WindowRibbonGallery.Items.Clear();
                foreach (var item in dockManager.DockableContents)
                {
                    WindowRibbonGallery.Items.Add(item.Title);
                }
            }

            /// <summary>
            /// Picks the first pane whose title matches exactly. With duplicate titles only the
            /// first pane is shown, and an unknown title does nothing.
            /// </summary>
            private void SetSelectedWindow(string title)
            {
                var item =
                    dockManager.DockableContents.Where(content => content.Title == title).
                        FirstOrDefault();
                if (item != null)
                {
                    dockManager.Show(item, DockableContentState.None);
                    _log.Debug("New window selected");
                }
            }

            /// <summary>
            /// Runs the parameterless constructor first for the controls and the logger, then keeps
            /// the aggregator and subscribes to item selection. The true argument asks the event to
            /// hold a strong reference to the handler.
            /// </summary>
            public MainWindow(IEventAggregator eventAggregator)
                : this()
            {
                _eventAggregator = eventAggregator;

                _eventAggregator.GetEvent<DocumentSelectedEvent>().Subscribe(DocumentSelectedEventHandler, true);
            }

            /// <summary>
            /// Clears the path first, so SetWindowTitle(null) falls through to the plain title.
            /// Publishing null tells subscribers that no bookshelf is open. OpenBookshelf also
            /// calls this from a worker thread with null event args; that works because the handler
            /// never reads its arguments and its UI helpers marshal to the dispatcher.
            /// </summary>
            private void RibbonCommand_Close(object sender, RoutedEventArgs e)
            {
                _log.Info("Bookshelf closing");

                CurrentData.Current.BookshelfPath = string.Empty;
                SetWindowTitle(null);
                SetBookshelfOperations(false);
                _eventAggregator.GetEvent<BookshelfChangedEvenet>().Publish(null);

                _log.Debug("Bookshelf closed");
            }


            #region Menu commands

            /// <summary>
            /// The book form is modal. Only a true result re-enables the bookshelf commands;
            /// GetValueOrDefault turns a null result into false, so a cancelled form changes
            /// nothing.
            /// </summary>
            private void RibbonCommand_NewBook(object sender, RoutedEventArgs e)
            {
                _log.Info("Displaying New book form");

                var window = new NewBook();
                window.Owner = this;
                var result = window.ShowDialog();

                if (result.GetValueOrDefault())
                {
                    SetBookshelfOperations(true);
                }

                _log.Debug("NEw book form closed");
            }

            private void RibbonCommand_ExitApplication(object sender, RoutedEventArgs e)
            {
                _log.Debug("Closing application from ribbon");
                // Goes through Window_Closing, which asks the user to confirm before anything
                // ends.
                Close();
            }

            private void RibbonCommand_Options(object sender, RoutedEventArgs e)
            {
                _log.Debug("Opening options");
                // Shown modally and owned by this window, so it stays in front of it and blocks it
                // until closed.
                var options = new Options();
                options.Owner = this;
                options.ShowDialog();

                _log.Debug("Options closed");
            }

            #endregion

            #region Bookshelf actions

            /// <summary>
            /// The file dialog runs on the UI thread, but loading is queued to the thread pool so
            /// the window stays responsive. The final log line is therefore written before the load
            /// has finished.
            /// </summary>
            private void OpenBookshelf_Executed(object sender, RoutedEventArgs e)
            {
                _log.Info("Opening existing bookshelf");

                // Configure open file dialog box
                var dlg = new CommonOpenFileDialog()
                {
                    Title = "Open bookshelf",
                    DefaultExtension = ".bcr",
                    EnsureFileExists = true,
                    EnsurePathExists = true
                };
                // Extensions in a CommonFileDialogFilter are given without the leading dot.
                dlg.Filters.Add(new CommonFileDialogFilter("Book cataloger", "bcr"));

                // Show open file dialog box
                if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The file name travels as the work item's state object, and OpenBookshelf
                    // casts it back to a string.
                    System.Threading.ThreadPool.QueueUserWorkItem(OpenBookshelf, dlg.FileName);

                    // Adds the chosen file to the taskbar jump list's recent items. Refresh
                    // applies the change.
                    JumpList jumpList = JumpList.CreateJumpList();
                    jumpList.AddToRecent(dlg.FileName);
                    jumpList.Refresh();
                }

                _log.Debug("Existing bookshelf opened - sync");
            }

            /// <summary>
            /// Runs on a worker thread. It stores the path, disables the commands and shows the
            /// loading status, then switches the database and reads the stored properties inside a
            /// unit of work. On success it sets the title, enables the commands and publishes a
            /// Bookshelf carrying the path. The path is stored before ChangeDatabase because the
            /// call reads it back from CurrentData.
            /// </summary>
            public void OpenBookshelf(object state)
            {
                _log.Debug("Opening bookshelf - async");

                // A state that is not a string becomes null here.
                CurrentData.Current.BookshelfPath = state as string;

                SetBookshelfOperations(false);
                SetLoadStatus("Bookshelf loading...");

                DataStore.Domain.Properties properties;
                try
                {
                    var database = CurrentData.Current.Container.Resolve<IDatabase>();
                    database.ChangeDatabase(CurrentData.Current.BookshelfPath);
                    using (var unit = database.CreateUnitOfWork())
                    {
                        var repo = new PropertiesRepository(unit);
                        properties = repo.Current;
                    }
                }
                catch (Exception ex)
                {
                    // A file that cannot be read leaves no bookshelf open, as after Close, and
                    // the error is shown on the UI thread.
                    _log.Error("Failed to open bookshelf", ex);
                    RibbonCommand_Close(this, null);
                    // Close does not touch the loading banner, so it is hidden separately.
                    SetLoadStatus(string.Empty);
                    // BeginInvoke lets the worker thread return without waiting for the user to
                    // dismiss the box. The box itself is shown on the UI thread, owned by this
                    // window.
                    Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(this, "The bookshelf could not be opened: " + ex.Message, "Open bookshelf")));
                    return;
                }
                // Uses the stored title when there is one. For example, a title of "My books" with
                // the path C:\x\shelf.bcr gives "My books (shelf.bcr) - Book Cataloger".
                SetWindowTitle(properties);
                SetBookshelfOperations(true);

                Bookshelf bookshelf = new Bookshelf { Path = CurrentData.Current.BookshelfPath };
                _eventAggregator.GetEvent<BookshelfChangedEvenet>().Publish(bookshelf);

                SetLoadStatus(string.Empty);

                _log.Debug("Bookshelf opened - async");
            }



            /// <summary>
            ///     Creates new bookshelf file
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void NewBookshelf_Executed(object sender, RoutedEventArgs e)
            {
                // Mirrors opening, but uses a save dialog. EnsureFileExists is false so a new file
                // name is accepted, and no jump list entry is added.
                _log.Info("Creating new bookshelf - sync");

                var dlg = new CommonSaveFileDialog()
                              {
                                  Title = "New bookshelf",
                                  DefaultExtension = ".bcr",
                                  EnsureFileExists = false,
                                  EnsurePathExists = true
                              };
                dlg.Filters.Add(new CommonFileDialogFilter("Book cataloger", "bcr"));

                if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(CreateNewBookshelf, dlg.FileName);
                }

                _log.Debug("New bookshelf created - sync");
            }


            /// <summary>
            /// Runs on a worker thread. Unlike opening, it prepares the file before storing the
            /// path: the database is switched to the new file, the properties are initialised
            /// inside a unit of work, and only then is BookshelfPath set and the change published.
            /// </summary>
            private void CreateNewBookshelf(object state)
            {
                _log.Debug("Creating new bookshelf - async");

                var fileName = state as string;

                SetBookshelfOperations(false);
                SetLoadStatus("Creating new bookshelf...");

                var database = CurrentData.Current.Container.Resolve<IDatabase>();

                // Unlike the open path, ChangeDatabase receives a second argument of true here.
                database.ChangeDatabase(fileName, true);

                using (UnitOfWork unit = database.CreateUnitOfWork())
                {
                    var repo = new PropertiesRepository(unit);
                    repo.Init();
                }

                // Set only after Init has returned, so the title and subscribers see the path of a
                // file that is already prepared.
                CurrentData.Current.BookshelfPath = fileName;

                // With null properties the title comes from the file name alone, for example
                // "shelf.bcr - Book Cataloger".
                SetWindowTitle(null);
                SetBookshelfOperations(true);

                _eventAggregator.GetEvent<BookshelfChangedEvenet>().
                    Publish(new Bookshelf { Path = CurrentData.Current.BookshelfPath });

                SetLoadStatus(string.Empty);

                _log.Debug("Bookshelf created - async");
            }





            #endregion

            /// <summary>
            /// Toggles the edit and delete buttons. Dispatcher.Invoke is synchronous, so a worker
            /// thread waits until the change has been applied.
            /// </summary>
            private void SetSelectedItemOperations(bool enabled)
            {
                _log.DebugFormat("Setting bookshelf operation: {0}", enabled);
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal,
                                      new Action<bool>(SetSelectedItemOperations), enabled);
                }
                else
                {
                    HomeEditDocument.IsEnabled = enabled;
                    HomeDeleteDocument.IsEnabled = enabled;

                    _log.Debug("Bookshelf operation set");
                }
            }

            /// <summary>
            /// Toggles the four bookshelf buttons in the Home and Application menus and collapses
            /// the Dictionaries tab when disabled. Like the other helpers, it marshals itself to
            /// the UI thread synchronously.
            /// </summary>
            private void SetBookshelfOperations(bool enabled)
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal,
                                      new Action<bool>(SetBookshelfOperations), enabled);
                }
                else
                {
                    HomeNewBook.IsEnabled = enabled;
                    HomeCloseBookshelf.IsEnabled = enabled;
                    ApplicationNewBook.IsEnabled = enabled;
                    ApplicationCloseBookshelf.IsEnabled = enabled;
                    DictionariesTab.Visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            /// <summary>
            /// Picks one of three titles. The first uses the stored title with the file name, the
            /// second uses the file name alone when there is no stored title, and the third is the
            /// bare application name when no bookshelf path is set.
            /// </summary>
            private void SetWindowTitle(DataStore.Domain.Properties properties)
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal,
                                      new Action<DataStore.Domain.Properties>(SetWindowTitle), properties);
                }
                else
                {
                    string title;
                    // The assignment inside the condition runs only when properties is not null,
                    // so title is set whenever the first branch is taken.
                    if (properties != null && !string.IsNullOrEmpty(title = properties.Title))
                    {
                        // Note the argument order: {1} is the stored title and {0} is the file
                        // name, so the title appears first.
                        Title = string.Format("{1} ({0}) - Book Cataloger", System.IO.Path.GetFileName(CurrentData.Current.BookshelfPath), title);
                    }
                    else if (!string.IsNullOrEmpty(CurrentData.Current.BookshelfPath))
                    {
                        Title = string.Format("{0} - Book Cataloger", System.IO.Path.GetFileName(CurrentData.Current.BookshelfPath));
                    }
                    else
                    {
                        Title = "Book Cataloger";
                    }
                }
            }

            /// <summary>
            /// Keeps the model for edit and delete, and enables the item buttons exactly when a
            /// model is present.
            /// </summary>
            private void DocumentSelectedEventHandler(CatalogItemViewModel model)
            {
                _currentItem = model;
                if (model != null)
                {
                    SetSelectedItemOperations(true);
                }
                else
                {
                    SetSelectedItemOperations(false);
                }
            }

            private void AboutCommand_Executed(object sender, RoutedEventArgs e)
            {
                // Modal and owned by this window.
                var window = new About();
                window.Owner = this;
                window.ShowDialog();
            }

            private void EditDocumentCommand_Executed(object sender, RoutedEventArgs e)
            {
                // Only BookViewModel items can be edited here; any other item type does nothing.
                var book = _currentItem as BookViewModel;
                if (book != null)
                {
                    // The dialog edits a fresh copy of the stored book, so a cancelled edit leaves
                    // the list row as it was; a saved one replaces the row by Id.
                    using (var unit = CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork())
                    {
                        // The book is reloaded by Id through a new unit of work, which is disposed
                        // before the dialog opens.
                        book = new BookViewModel(_eventAggregator, new BookRepository(unit).Get(book.Id));
                    }
                    var window = new NewBook(book, DialogMode.Update);
                    window.Owner = this;
                    window.ShowDialog();
                }
            }

            private void DeleteDocumentCommand_Executed(object sender, RoutedEventArgs e)
            {
                // Builds a task dialog with custom Delete and Cancel buttons. Each button closes
                // the dialog with its own result, so only Delete yields Ok.
                var dialog = new TaskDialog() { Cancelable = true, Text = "You can remove the selected catalogue item from your bookshelf. Deleted catalogue items cannot be recovered.", InstructionText = "Do you really want to delete the selected item?", Caption = "Delete item" };
                WindowInteropHelper helper = new WindowInteropHelper(this);
                // The native handle of this window makes the task dialog modal to it.
                dialog.OwnerWindowHandle = helper.Handle;
                TaskDialogButton deleteButton = new TaskDialogButton("deleteButton", "Delete");
                deleteButton.Click += (o, args) => dialog.Close(TaskDialogResult.Ok);
                dialog.Controls.Add(deleteButton);

                TaskDialogButton cancelButton = new TaskDialogButton("cancelButton", "Cancel");
                cancelButton.Click += (o, args) => dialog.Close(TaskDialogResult.Cancel);
                // Cancel is the default button, so pressing Enter does not delete.
                cancelButton.Default = true;
                dialog.Controls.Add(cancelButton);

                // The dialog is shown only when an item is selected. A confirmed delete runs that
                // item's own DeleteCommand.
                if (_currentItem != null)
                {
                    if (dialog.Show() == TaskDialogResult.Ok)
                    {
                        _currentItem.DeleteCommand.Execute(null);
                    }
                }
            }

            /// <summary>
            /// A null or empty message hides the loading banner and clears the taskbar progress.
            /// Any other text is shown in the banner, with indeterminate taskbar progress. Off the
            /// UI thread it re-invokes itself synchronously.
            /// </summary>
            private void SetLoadStatus(string message)
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal,
                                      new Action<string>(SetLoadStatus), message);
                }
                else if (string.IsNullOrEmpty(message))
                {
                    LoadingStatus.Visibility = Visibility.Collapsed;
                    Windows7.SetProgressState(TaskbarProgressBarState.NoProgress);
                }
                else
                {
                    LoadMessage.Text = message;
                    LoadingStatus.Visibility = Visibility.Visible;
                    Windows7.SetProgressState(TaskbarProgressBarState.Indeterminate);
                }
            }

            private void SaveLayout_Executed(object sender, RoutedEventArgs e)
            {
                // Saves the current dock arrangement, then reuses Layout_Selected so the new
                // layout appears in the selector.
                LayoutManager.Save(dockManager);

                Layout_Selected(this, new RoutedEventArgs());
            }

            /// <summary>
            /// Rebuilds the layout combo box, wrapping each Layout in a ComboBoxItem so the
            /// selection handler can unwrap it from Content. When Layouts is null the box stays
            /// empty and no handler is attached. The window gallery is refreshed in either case.
            /// </summary>
            private void Layout_Selected(object sender, RoutedEventArgs e)
            {
                LayoutSelector.Items.Clear();
                var layouts = LayoutManager.Layouts;

                if (layouts != null)
                {
                    foreach (Layout layout in layouts)
                    {
                        LayoutSelector.Items.Add(new ComboBoxItem()
                        {
                            Content = layout
                        });
                    }
                    // Detached first, so one selection restores the layout once however often this runs.
                    LayoutSelector.SelectionChanged -= new SelectionChangedEventHandler(LayoutSelector_SelectionChanged);
                    LayoutSelector.SelectionChanged += new SelectionChangedEventHandler(LayoutSelector_SelectionChanged);
                }

                LoadWindowList();
            }



            /// <summary>
            /// Restores the dock arrangement from the chosen layout's path. Any sender, item or
            /// content of another type is ignored.
            /// </summary>
            private void LayoutSelector_SelectionChanged(object sender, RoutedEventArgs e)
            {
                var selector = sender as ComboBox;
                if (selector != null)
                {
                    var selectedItem = selector.SelectedItem as ComboBoxItem;
                    if (selectedItem != null)
                    {
                        var layout = selectedItem.Content as Layout;
                        if (layout != null)
                            LayoutManager.Restore(dockManager, layout.Path);
                    }
                }
            }


            private void WindowsGroupCommand_Executed(object sender, RoutedEventArgs e)
            {
                MessageBox.Show("pressed");
            }


            /// <summary>
            /// Maps the clicked ribbon button to a Dictionary value; an unknown sender returns
            /// without opening anything. The initial Publisher value is replaced in every branch
            /// that reaches the window. The manager opens modeless, with no owner set.
            /// </summary>
            private void ShowDictionary_Executed(object sender, RoutedEventArgs e)
            {
                Dictionary dictionary = Dictionary.Publisher;
                if (sender == ShowPublisherDictionary)
                {
                    dictionary = Dictionary.Publisher;
                }
                else if (sender == ShowBindingDictionary)
                {
                    dictionary = Dictionary.Binding;
                }
                else if (sender == ShowConditionDictionary)
                {
                    dictionary = Dictionary.Condition;
                }
                else
                {
                    return;
                }

                DictionaryManager window = new DictionaryManager(dictionary);
                window.Show();
            }


            #region mainwindow event handlers

            /// <summary>
            /// A Yes answer ends the whole process immediately with exit code 0. No, or closing the
            /// box, cancels the close. No is the default result.
            /// </summary>
            private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
            {
                if (MessageBox.Show(this, "Are you sure you wan't to quit?", "Application closing", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    Environment.Exit(0);
                }
                else
                {
                    e.Cancel = true;
                }
            }


            /// <summary>
            /// Adds a second subscription on load that only toggles the item buttons. _currentItem
            /// is kept current by the subscription made in the constructor.
            /// </summary>
            private void Window_Loaded(object sender, RoutedEventArgs e)
            {
                _eventAggregator.GetEvent<DocumentSelectedEvent>().Subscribe((model =>
                                                                        {
                                                                            if (model != null)
                                                                            {
                                                                                SetSelectedItemOperations(true);
                                                                            }
                                                                            else
                                                                            {
                                                                                SetSelectedItemOperations(false);
                                                                            }
                                                                        }), true);
            }

            #endregion

            private void RibbonCommand_Executed_1(object sender, RoutedEventArgs e)
            {
            }
        }

}
