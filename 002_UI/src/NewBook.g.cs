#pragma warning disable 1591

using System.Linq;

namespace UI {
    
    
    /// <summary>
    /// NewBook
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class NewBook : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        private Microsoft.Practices.Composite.Events.IEventAggregator _eventAggregator;
        
        private DialogMode _mode;
        
        internal System.Windows.Controls.DockPanel contentDockPanel;
        
        internal global::UI.Controls.AddCancel addCancel;
        
        internal global::UI.BookControl addBookControl;
        
        private bool _contentLoaded;
        
        public NewBook() {
            this.InitializeComponent();
            this._eventAggregator = Infrastructure.CurrentData.Current.Container.Resolve<Microsoft.Practices.Composite.Events.IEventAggregator>();
            this.addCancel.AddButton.Command = this.addBookControl.BookVM.SaveCommand;
        }
        
        public NewBook(Infrastructure.ViewModels.BookViewModel bookVM) : 
                this() {
            this.addBookControl.BookVM = bookVM;
            this.addCancel.AddButton.Command = this.addBookControl.BookVM.SaveCommand;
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
            bool isValid = validator.IsValid(this.addBookControl.BookVM.Book);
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
                                System.Collections.Generic.IList<Infrastructure.ViewModels.CoverViewModel> covers = this.addBookControl.BookVM.Cover;
                                lock (covers) {
                                    covers.Add(new Infrastructure.ViewModels.CoverViewModel(cover));
                                }
                            });
                }
            }
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/BookCataloger;component/dialogs/newbook.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\dialogs\newbook.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.contentDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 2:
            this.addCancel = ((global::UI.Controls.AddCancel)(target));
            return;
            case 3:
            
            #line 29 "..\..\..\dialogs\newbook.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Button_Click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.addBookControl = ((global::UI.BookControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
