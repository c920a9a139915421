/*
 * A dialog for adding or editing a book. It validates the book in the embedded control, saves it
 * through the view model and announces the save on the event aggregator. It can also fill the form
 * from a book chosen in UpdateSingleBook, replacing the authors and downloading the covers.
 * Services come from the static container in CurrentData, which must be set before the dialog is
 * created. The mode given to the three-argument constructor decides the title, the button text and
 * which event is published.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AmazonServices;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Infrastructure.Events;
using Infrastructure.Managers;
using Infrastructure.ViewModels;
using log4net;
using Microsoft.Practices.Composite.Events;
using NHibernate.Validator.Engine;

namespace UI {
    
    
    /// <summary>
    /// NewBook
    /// </summary>
    public partial class NewBook : Window {
        
        private IEventAggregator _eventAggregator;
        
        /// <summary>
        /// Set only by the three-argument constructor; the shorter constructors leave the enum's
        /// default value.
        /// </summary>
        private DialogMode _mode;
        
        public NewBook() {
            this.InitializeComponent();
            this._eventAggregator = CurrentData.Current.Container.Resolve<IEventAggregator>();
        }
        
        /// <summary>
        /// Chained to the parameterless constructor, so InitializeComponent has already created
        /// addBookControl before it is used here.
        /// </summary>
        public NewBook(BookViewModel bookVM) : 
                this() {
            this.addBookControl.BookVM = bookVM;
        }
        
        public NewBook(BookViewModel catalogItemVM, DialogMode mode) : 
                this(catalogItemVM) {
            this.addBookControl.BookVM = catalogItemVM;
            this._mode = mode;
            // A mode other than Create or Update keeps the title and button text from the XAML.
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
        
        private void cancelButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            this.Close();
        }
        
        private void addButton_Click(object sender, RoutedEventArgs e) {
            ValidatorEngine validator = CurrentData.Current.Container.Resolve<ValidatorEngine>();
            // Validation checks the control's Book, while the save below goes through BookVM. If
            // validation fails, nothing is saved and no event is published.
            bool isValid = validator.IsValid(this.addBookControl.Book);
            if (isValid) {
                try {
                    // The save runs before the event is published. If it throws, no event goes out
                    // and the dialog stays open for another try.
                    this.addBookControl.BookVM.SaveCommand.Execute(null);
                    if (this._mode == DialogMode.Create) {
                        DocumentSavedEvent evt = this._eventAggregator.GetEvent<DocumentSavedEvent>();
                        evt.Publish(this.addBookControl.BookVM);
                    }
                    else if (this._mode == DialogMode.Update) {
                        DocumentUpdatedEvent evt = this._eventAggregator.GetEvent<DocumentUpdatedEvent>();
                        evt.Publish(this.addBookControl.BookVM);
                    }
                    // Setting DialogResult makes the caller's ShowDialog return true.
                    this.DialogResult = true;
                    this.Close();
                }
                catch (Exception ex) {
                    // The exception is logged at Debug level and the user sees a message box.
                    // DialogResult stays unset, so the dialog does not close.
                    CurrentData.Current.Container.Resolve<ILog>().Debug("Failed to save new book.", ex);
                    MessageBox.Show("Failed to save this book. Please try again.", "Save book", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else {
                MessageBox.Show("There are book data fields with improper values. Book cannot be saved.");
            }
        }
        
        private void Button_Click(object sender, RoutedEventArgs e) {
            Dialogs.UpdateSingleBook dialog = new Dialogs.UpdateSingleBook();
            // The search dialog is seeded from the current form. Each author is appended as first
            // name, space, last name, space, so two authors give "F1 L1 F2 L2 " with a trailing
            // space.
            dialog.UpdateControl.Title.Text = this.addBookControl.BookVM.Title;
            dialog.UpdateControl.ISBN.Text = this.addBookControl.BookVM.ISBN;
            if (this.addBookControl.BookVM.Authors != null) {
                foreach (AuthorViewModel author in this.addBookControl.BookVM.Authors) {
                    dialog.UpdateControl.Author.Text += string.Format("{0} {1} ", author.FirstName, author.LastName);
                }
            }
            dialog.Owner = this;
            dialog.ShowInTaskbar = false;
            // Nothing changes unless the user confirms. A false or null result leaves the book as
            // it was.
            bool? result = dialog.ShowDialog();
            if (result == true) {
                AmazonBook amazonBook = dialog.UpdateControl.Selected;
                // Title, ISBN and page count are overwritten unconditionally with the fetched
                // values.
                this.addBookControl.BookVM.Title = amazonBook.Title;
                this.addBookControl.BookVM.ISBN = amazonBook.ISBN;
                this.addBookControl.BookVM.NumberOfPages = amazonBook.NumberOfPages;
                // Authors are replaced only when the fetched book has at least one; otherwise the
                // existing authors stay.
                if (amazonBook.Authors != null
                            && amazonBook.Authors.Count > 0) {
                    if (this.addBookControl.BookVM.Authors == null) {
                        this.addBookControl.BookVM.Authors = new List<AuthorViewModel>();
                    }
                    // The fetched authors replace the book's authors.
                    foreach (AuthorViewModel oldAuthor in this.addBookControl.BookVM.Authors.ToList()) {
                        // The loop walks a ToList copy, so removing items from Authors does not
                        // invalidate the enumeration.
                        this.addBookControl.BookVM.Authors.Remove(oldAuthor);
                    }
                    IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
                    // One unit of work serves every author lookup and is disposed once they are
                    // done.
                    using (UnitOfWork unitOfWork = database.CreateUnitOfWork()) {
                        AuthorRepository repo = new AuthorRepository(unitOfWork);
                        foreach (Author author in amazonBook.Authors) {
                            // A fetched author that is already stored is replaced by the first
                            // stored match, so the book links to that record instead of a
                            // duplicate. An unknown author is added as fetched.
                            if (repo.Exists(author)) {
                                Author storedAuthor = repo.GetAuthors(author).FirstOrDefault();
                                this.addBookControl.BookVM.Authors.Add(new AuthorViewModel(storedAuthor));
                            }
                            else {
                                this.addBookControl.BookVM.Authors.Add(new AuthorViewModel(author));
                            }
                        }
                    }
                }
                if (amazonBook.Cover != null
                            && amazonBook.Cover.Count > 0) {
                    if (this.addBookControl.BookVM.Cover == null) {
                        this.addBookControl.BookVM.Cover = new List<CoverViewModel>();
                    }
                    // The downloads run in parallel, and ForEach returns only after every one has
                    // finished. Each download points its cover's Uri at the local path that
                    // CoverManager returns.
                    Parallel.ForEach(amazonBook.Cover, (Cover cover) => 
                            {
                                CoverManager coverManager = new CoverManager();
                                string path = coverManager.Download(cover.Path.Uri);
                                cover.Path.Uri = new Uri(path);
                            });
                    // The covers are added here, on the UI thread, once every download is done:
                    // adding one rebinds BookControl's cover grids.
                    foreach (Cover cover in amazonBook.Cover) {
                        // Fetched covers are appended to the existing ones, unlike authors, which
                        // are replaced.
                        this.addBookControl.BookVM.Cover.Add(new CoverViewModel(cover));
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
