/*
 * Main ribbon window that opens, creates and closes bookshelf files. The chosen path is kept in
 * CurrentData.Current.BookshelfPath, which other windows read. After a bookshelf opens, LoadBooks
 * builds a BookModel over that path. The data grid is then filled from the model's change
 * notifications, and the add-book commands are switched on.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BL.DataModels;
using BL;
using DataStore.Repositories;
using System.IO;
using DataStore.Domain;
using Microsoft.Win32;

namespace UI
{
    public partial class MainWindow : Window
    {
        private BookModel bookModel;

        public MainWindow()
        {
            InitializeComponent();
            // The add-book commands stay disabled until a bookshelf is opened or created, so the
            // NewBook dialog always has a path to save into.
            this.SetBookshelfOperations(false);
        }

        private void RibbonCommand_Close(object sender, ExecutedRoutedEventArgs e)
        {
            // Clearing the shared path first lets SetWindowTitle(null) fall through to the plain
            // application title.
            CurrentData.Current.BookshelfPath = String.Empty;
            this.SetWindowTitle(null);
            this.SetBookshelfOperations(false);

            this.booksDataGrid.ItemsSource = null;
        }

        private void SetBookshelfOperations(bool enabled)
        {
            HomeNewBook.IsEnabled = enabled;
            ApplicationNewBook.IsEnabled = enabled;
        }

        private void RibbonCommand_NewBook(object sender, ExecutedRoutedEventArgs e)
        {
            NewBook newBook = new NewBook();
            newBook.Owner = this;
            bool? dialogResult = newBook.ShowDialog();

            // Only an explicit true result, which NewBook sets after a successful save, refreshes
            // the list; cancel or closing the window leaves it unchanged.
            if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
            {
                this.bookModel.RefreshBooks();
                this.SetBookshelfOperations(true);
            }
        }

        private void RibbonCommand_ExitApplication(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void RibbonCommand_Options(object sender, ExecutedRoutedEventArgs e)
        {
            Options option = new Options();
            option.Owner = this;
            option.ShowDialog();
        }

        private void OpenBookshelf_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Open bookshelf";
            dialog.DefaultExt = ".bcr";
            dialog.Filter = "Book cataloger (.bcr) | *.bcr";

            bool? result = dialog.ShowDialog(this);

            // The filename is only used when the user confirms; a false or null result leaves the
            // current bookshelf untouched.
            if (result.GetValueOrDefault() && result != null)
            {
                CurrentData.Current.BookshelfPath = dialog.FileName;

                PropertiesRepository propRepos = new PropertiesRepository();
                propRepos.Path = CurrentData.Current.BookshelfPath;
                // The stored Properties supply the window title, with the file name as the
                // fallback.
                DataStore.Domain.Properties properties = propRepos.Current;

                this.SetWindowTitle(properties);

                this.SetBookshelfOperations(true);

                this.LoadBooks();
            }
        }

        private void SetWindowTitle(DataStore.Domain.Properties properties)
        {
            string windowTitle;
            // The title is assigned inside the condition so it is read once; a null or empty title
            // falls through to the file-name branch.
            if (properties != null && !string.IsNullOrEmpty(windowTitle = properties.Title))
            {
                this.Title = string.Format("{0} - Book Cataloger", windowTitle);
            }
            else if (!string.IsNullOrEmpty(CurrentData.Current.BookshelfPath))
            {
                // For example, the path C:\Shelves\home.bcr gives "home.bcr - Book Cataloger".
                this.Title = string.Format("{0} - Book Cataloger", Path.GetFileName(CurrentData.Current.BookshelfPath));
            }
            else
            {
                this.Title = "Book Cataloger";
            }
        }

        private void NewBookshelf_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "New bookshelf";
            dialog.DefaultExt = ".bcr";
            dialog.Filter = "Book cataloger (.bcr) | *.bcr";
            // The file need not exist, so the user can type a new name; only its folder must
            // exist.
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;

            bool? result = dialog.ShowDialog(this);

            if (result.GetValueOrDefault() && result != null)
            {
                PropertiesRepository propRepos = new PropertiesRepository();
                propRepos.Path = dialog.FileName;
                // Init is run on the chosen file before it becomes the shared path, so the
                // repository is set up before any books are loaded from it.
                propRepos.Init();

                CurrentData.Current.BookshelfPath = dialog.FileName;

                this.SetWindowTitle(null);

                this.SetBookshelfOperations(true);

                LoadBooks();
            }
        }

        private void LoadBooks()
        {
            // Every open or create builds a fresh model and repository over the current shared
            // path.
            bookModel = new BookModel(new BookRepository(CurrentData.Current.BookshelfPath));
            bookModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(bookModel_PropertyChanged);
        }

        void bookModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The grid is rebound to the model's Books for any property change the model reports,
            // whatever the property's name.
            this.booksDataGrid.ItemsSource = bookModel.Books;
        }
    }
}
