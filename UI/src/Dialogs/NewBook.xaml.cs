#pragma warning disable 1591

using System.Linq;

namespace UI {
    
    
    /// <summary>
    /// NewBook
    /// </summary>
    public partial class NewBook : System.Windows.Window {
        
        private Microsoft.Practices.Composite.Events.IEventAggregator _eventAggregator;
        
        private DialogMode _mode;
        
        public NewBook() {
            this.InitializeComponent();
            this._eventAggregator = Infrastructure.CurrentData.Current.Container.Resolve<Microsoft.Practices.Composite.Events.IEventAggregator>();
        }
        
        public NewBook(Infrastructure.ViewModels.BookViewModel bookVM) : 
                this() {
            this.addBookControl.BookVM = bookVM;
        }
        
        public NewBook(Infrastructure.ViewModels.BookViewModel catalogItemVM, DialogMode mode) : 
                this(catalogItemVM) {
            this.addBookControl.BookVM = catalogItemVM;
            this._mode = mode;
            switch (mode)
            {
                case DialogMode.Create : 
                    this.Title = "Add book";
                    this.addCancel.AddButton.Content = "Add";
                    break;
                case DialogMode.Update : 
                    this.Title = "Edit book";
                    this.addCancel.AddButton.Content = "Update";
                    break;
            }
        }
        
        private void cancelButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.DialogResult = false;
            this.Close();
        }
        
        private void addButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            NHibernate.Validator.Engine.ValidatorEngine validator = Infrastructure.CurrentData.Current.Container.Resolve<NHibernate.Validator.Engine.ValidatorEngine>();
            bool isValid = validator.IsValid(this.addBookControl.Book);
            if (isValid) {
                try {
                    this.addBookControl.BookVM.SaveCommand.Execute(null);
                    if (this._mode == DialogMode.Create) {
                        Infrastructure.Events.DocumentSavedEvent evt = this._eventAggregator.GetEvent<Infrastructure.Events.DocumentSavedEvent>();
                        evt.Publish(((Infrastructure.ViewModels.CatalogItemViewModel)(this.addBookControl.BookVM)));
                    }
                    else if (this._mode == DialogMode.Update) {
                        Infrastructure.Events.DocumentUpdatedEvent evt = this._eventAggregator.GetEvent<Infrastructure.Events.DocumentUpdatedEvent>();
                        evt.Publish(((Infrastructure.ViewModels.CatalogItemViewModel)(this.addBookControl.BookVM)));
                    }
                    this.DialogResult = true;
                    this.Close();
                }
                catch (System.Exception ex) {
                    Infrastructure.CurrentData.Current.Container.Resolve<log4net.ILog>().Debug("Failed to save new book.", ex);
                    System.Windows.MessageBox.Show("Failed to save this book. Please try again.", "Save book", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
            }
            else {
                System.Windows.MessageBox.Show("There are book data fields with improper values. Book cannot be saved.");
            }
        }
        
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            Dialogs.UpdateSingleBook dialog = new Dialogs.UpdateSingleBook();
            dialog.UpdateControl.Title.Text = this.addBookControl.BookVM.Title;
            dialog.UpdateControl.ISBN.Text = this.addBookControl.BookVM.ISBN;
            if ((this.addBookControl.BookVM.Authors != null)) {
                foreach (Infrastructure.ViewModels.AuthorViewModel author in this.addBookControl.BookVM.Authors) {
                    dialog.UpdateControl.Author.Text += string.Format("{0} {1} ", author.FirstName, author.LastName);
                }
            }
            dialog.Owner = this;
            dialog.ShowInTaskbar = false;
            bool? result = dialog.ShowDialog();
            if ((result == true)) {
                AmazonServices.AmazonBook amazonBook = dialog.UpdateControl.Selected;
                this.addBookControl.BookVM.Title = amazonBook.Title;
                this.addBookControl.BookVM.ISBN = amazonBook.ISBN;
                this.addBookControl.BookVM.NumberOfPages = amazonBook.NumberOfPages;
                if ((amazonBook.Authors != null)
                            && (amazonBook.Authors.Count > 0)) {
                    if ((this.addBookControl.BookVM.Authors == null)) {
                        this.addBookControl.BookVM.Authors = new System.Collections.Generic.List<Infrastructure.ViewModels.AuthorViewModel>();
                    }
                    // The fetched authors replace the book's authors.
                    foreach (Infrastructure.ViewModels.AuthorViewModel oldAuthor in this.addBookControl.BookVM.Authors.ToList()) {
                        this.addBookControl.BookVM.Authors.Remove(oldAuthor);
                    }
                    DataStore.IDatabase database = Infrastructure.CurrentData.Current.Container.Resolve<DataStore.IDatabase>();
                    using (DataStore.UnitOfWork unitOfWork = database.CreateUnitOfWork()) {
                        DataStore.Repositories.AuthorRepository repo = new DataStore.Repositories.AuthorRepository(unitOfWork);
                        foreach (DataStore.Domain.Author author in amazonBook.Authors) {
                            if (repo.Exists(author)) {
                                DataStore.Domain.Author result_author = repo.GetAuthors(author).FirstOrDefault();
                                this.addBookControl.BookVM.Authors.Add(new Infrastructure.ViewModels.AuthorViewModel(result_author));
                            }
                            else {
                                this.addBookControl.BookVM.Authors.Add(new Infrastructure.ViewModels.AuthorViewModel(author));
                            }
                        }
                    }
                }
                if ((amazonBook.Cover != null)
                            && (amazonBook.Cover.Count > 0)) {
                    if ((this.addBookControl.BookVM.Cover == null)) {
                        this.addBookControl.BookVM.Cover = new System.Collections.Generic.List<Infrastructure.ViewModels.CoverViewModel>();
                    }
                    System.Threading.Tasks.Parallel.ForEach(amazonBook.Cover, (DataStore.Domain.Cover cover) => 
                            {
                                Infrastructure.Managers.CoverManager cm = new Infrastructure.Managers.CoverManager();
                                string path = cm.Download(cover.Path.Uri);
                                cover.Path.Uri = new System.Uri(path);
                            });
                    // The covers are added here, on the UI thread, once every download is done:
                    // adding one rebinds BookControl's cover grids.
                    foreach (DataStore.Domain.Cover cover in amazonBook.Cover) {
                        this.addBookControl.BookVM.Cover.Add(new Infrastructure.ViewModels.CoverViewModel(cover));
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
