/*
 * Wraps one domain Book so a data-bound view can edit it, and writes the result back through a
 * repository. Almost every property reads and writes the wrapped Book directly and raises a change
 * notice only when the value really changes. Authors, covers and links are mirrored as observable
 * collections of child view models. Handlers attached at construction copy each add or remove from
 * those collections into the Book's own lists. Validation comes from the Book's IDataErrorInfo,
 * and Save and Delete each open their own unit of work and transaction, so a caller edits
 * properties and then calls one of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Composite.Events;

namespace BL.ViewModels
{
    /// <summary>
    /// The Book passed to a constructor is held by reference and edited in place, so changes show
    /// on that object at once, before any Save.
    /// </summary>
    public class BookViewModel : CatalogItemViewModel
    {
        /// <summary>
        /// Set once in Initialize and never replaced; the properties, the collection handlers, Save
        /// and Delete all act on this same instance.
        /// </summary>
        private DataStore.Domain.Book _book;
        /// <summary>
        /// These three collections are the view side of Book.Authors, Book.Cover and Book.Links;
        /// they stay in step with the domain lists only through the CollectionChanged handlers
        /// added in the Init methods.
        /// </summary>
        private readonly ObservableCollection<AuthorViewModel> _authors = new ObservableCollection<AuthorViewModel>();
        private readonly ObservableCollection<LinkViewModel> _links = new ObservableCollection<LinkViewModel>();
        private readonly ObservableCollection<CoverViewModel> _covers = new ObservableCollection<CoverViewModel>();

        #region Constructors
        /// <summary>
        /// Hands the book to the base first, then builds the child collections; the child view
        /// models are created with the EventAggregator the base holds once its constructor has run.
        /// </summary>
        public BookViewModel(DataStore.Domain.Book book)
            : base(book)
        {
            Initialize(book);
        }

        /// <summary>
        /// Same setup as the other constructor, except that the event aggregator is passed to the
        /// base together with the book before Initialize runs.
        /// </summary>
        public BookViewModel(IEventAggregator eventAggregator, DataStore.Domain.Book book)
            : base(eventAggregator, book)
        {
            Initialize(book);
        }

        /// <summary>
        /// Stores the book before the Init methods run, because their loops and handlers read
        /// _book.
        /// </summary>
        private void Initialize(DataStore.Domain.Book book)
        {
            this._book = book;
            // Every wrapped book starts in the Active state, whichever constructor is used.
            this.State = DataModels.ModelState.Active;

            InitAuthors(book);
            InitCovers(book);
            InitLinks(book);
        }

        /// <summary>
        /// Fills _links from the Book's links and only then subscribes, so the initial items are
        /// not added to Book.Links a second time; if the subscription came first, each existing
        /// link would be appended again.
        /// </summary>
        private void InitLinks(DataStore.Domain.Book book)
        {
            // A null Links list is treated as empty here; the list is created later, on the first
            // add.
            if (book.Links != null)
            {
                foreach (var link in book.Links)
                {
                    _links.Add(new LinkViewModel(this.EventAggregator, link));
                }
            }
            // Only single adds and removes are carried over to the domain list. Clear raises Reset
            // and setting an item by index raises Replace, so both throw; remove items one by one
            // and add replacements instead.
            _links.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (LinkViewModel linkVm in e.NewItems)
                        {
                            // Creates the domain list on demand so a book loaded with no links can
                            // still take its first one; adding one LinkViewModel to a book whose
                            // Links is null leaves Links holding exactly that one link.
                            if (_book.Links == null)
                            {
                                _book.Links = new List<DataStore.Domain.Link>();
                            }
                            _book.Links.Add(linkVm.Link);
                            // Raised once per added item, so a change carrying several new items
                            // would notify once for each of them.
                            OnPropertyChanged("Links");
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (LinkViewModel linkVm in e.OldItems)
                        {
                            // With a null or empty domain list there is nothing to remove, so the
                            // item leaves only the view collection and no notice is raised.
                            if (_book.Links != null && _book.Links.Count > 0)
                            {
                                _book.Links.Remove(linkVm.Link);
                                OnPropertyChanged("Links");
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        throw new NotSupportedException("Replace operation not supported");
                    case NotifyCollectionChangedAction.Move:
                        throw new NotSupportedException("Move operation not supported");
                    case NotifyCollectionChangedAction.Reset:
                        throw new NotSupportedException("Reset operation not supported");
                    default:
                        throw new InvalidOperationException();
                }

            };
        }

        /// <summary>
        /// Follows the same pattern as InitLinks for covers, filling first and subscribing after
        /// for the same reason.
        /// </summary>
        private void InitCovers(DataStore.Domain.Book book)
        {
            if (book.Cover != null)
            {
                foreach (var cover in book.Cover)
                {
                    _covers.Add(new CoverViewModel(this.EventAggregator, cover));
                }
            }
            // Cover changes also raise FrontCovers and BackCovers, because those two properties
            // are queries over _covers and have no change events of their own.
            _covers.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (CoverViewModel coverVm in e.NewItems)
                        {
                            if (_book.Cover == null)
                            {
                                // Same on-demand creation as for links: a null Cover list is made
                                // on the first add.
                                _book.Cover = new List<DataStore.Domain.Cover>();
                            }
                            _book.Cover.Add(coverVm.Cover);
                            OnPropertyChanged("Cover");
                            OnPropertyChanged("FrontCovers");
                            OnPropertyChanged("BackCovers");
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (CoverViewModel coverVm in e.OldItems)
                        {
                            if (_book.Cover != null && _book.Cover.Count > 0)
                            {
                                // Removal goes by the domain Cover object that the CoverViewModel
                                // wraps, so the entry removed is whichever one the domain list's
                                // equality matches first.
                                _book.Cover.Remove(coverVm.Cover);
                                OnPropertyChanged("Cover");
                                OnPropertyChanged("FrontCovers");
                                OnPropertyChanged("BackCovers");
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        throw new NotSupportedException("Replace operation not supported");
                    case NotifyCollectionChangedAction.Move:
                        throw new NotSupportedException("Move operation not supported");
                    case NotifyCollectionChangedAction.Reset:
                        throw new NotSupportedException("Reset operation not supported");
                    default:
                        throw new InvalidOperationException();
                }
            };
        }

        /// <summary>
        /// Same pattern for authors: existing authors become AuthorViewModels before the handler is
        /// attached.
        /// </summary>
        private void InitAuthors(DataStore.Domain.Book book)
        {
            if (book.Authors != null)
            {
                foreach (var author in book.Authors)
                {
                    _authors.Add(new AuthorViewModel(this.EventAggregator, author));
                }
            }
            // Adds and removes keep Book.Authors following the edits made to _authors; Replace,
            // Move and Reset throw, so authors cannot be reordered or cleared in one step through
            // the view collection.
            this._authors.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (AuthorViewModel authorVM in e.NewItems)
                        {
                            if (_book.Authors == null)
                            {
                                _book.Authors = new List<DataStore.Domain.Author>();
                            }
                            _book.Authors.Add(authorVM.Author);
                            OnPropertyChanged("Authors");
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (AuthorViewModel authorVM in e.OldItems)
                        {
                            if (_book.Authors != null && _book.Authors.Count > 0)
                            {
                                _book.Authors.Remove(authorVM.Author);
                                OnPropertyChanged("Authors");
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        throw new NotSupportedException("Replace operation not supported");
                    case NotifyCollectionChangedAction.Move:
                        throw new NotSupportedException("Move operation not supported");
                    case NotifyCollectionChangedAction.Reset:
                        throw new NotSupportedException("Reset operation not supported");
                    default:
                        throw new InvalidOperationException();
                }
            };
        }
        #endregion Constructors

        /// <summary>
        /// Exposes the wrapped instance itself, so edits made through it bypass the change notices
        /// that the view model properties raise.
        /// </summary>
        public DataStore.Domain.Book Book
        {
            get
            {
                return this._book;
            }
        }

        #region Public Properties

        /// <summary>
        /// The scalar properties below share one pattern: the getter reads the Book field, and the
        /// setter writes it and raises a notice named after the property only when the new value
        /// differs, so setting the same value twice notifies once.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return this._book.Id;
            }
            set
            {
                // IsNewItem reads this Id, so changing it decides whether the next Save adds or
                // updates the book.
                if (this._book.Id != value)
                {
                    this._book.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public override DataStore.Domain.DocumentType Type
        {
            get
            {
                return this._book.Type;
            }
            set
            {
                if (this._book.Type != value)
                {
                    this._book.Type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Returns the live observable collection, so callers edit authors by adding to or removing
        /// from this list and the handler copies each change to Book.Authors; there is no setter.
        /// </summary>
        public override IList<AuthorViewModel> Authors
        {
            get
            {
                return this._authors;
            }
        }

        /// <summary>
        /// Collection setters like this one assign the new reference and always raise the notice,
        /// with no equality check, so assigning the same collection again still notifies; changes
        /// to items inside the collection raise nothing here.
        /// </summary>
        public override ICollection<DataStore.Domain.Editor> Editors
        {
            get
            {
                return this._book.Editors;
            }
            set
            {
                this._book.Editors = value;
                OnPropertyChanged("Editors");
            }
        }

        /// <summary>
        /// Reads through the Book property, which returns the same _book, so it behaves like the
        /// other getters.
        /// </summary>
        public override string Chapter
        {
            get
            {
                return Book.Chapter;
            }
            set
            {
                if (this._book.Chapter != value)
                {
                    this._book.Chapter = value;
                    OnPropertyChanged("Chapter");
                }
            }
        }

        public override string Edition
        {
            get
            {
                return this._book.Edition;
            }
            set
            {
                if (this._book.Edition != value)
                {
                    this._book.Edition = value;
                    OnPropertyChanged("Edition");
                }
            }
        }

        public override string HowPublished
        {
            get
            {
                return this._book.HowPublished;
            }
            set
            {
                if (this._book.HowPublished != value)
                {
                    this._book.HowPublished = value;
                    OnPropertyChanged("HowPublished");
                }
            }
        }

        public override ICollection<DataStore.Domain.Company> Sponsors
        {
            get
            {
                return this._book.Sponsors;
            }
            set
            {
                this._book.Sponsors = value;
                OnPropertyChanged("Sponsors");
            }
        }

        /// <summary>
        /// Nullable comparisons count null and a value as different, so clearing a date that was
        /// set, or setting one that was null, raises the notice.
        /// </summary>
        public override DateTime? DateWritten
        {
            get
            {
                return this._book.DateWritten;
            }
            set
            {
                if (this._book.DateWritten != value)
                {
                    this._book.DateWritten = value;
                    OnPropertyChanged("DateWritten");
                }
            }
        }

        public override DateTime? DatePublished
        {
            get
            {
                return this._book.DatePublished;
            }
            set
            {
                if (this._book.DatePublished != value)
                {
                    this._book.DatePublished = value;
                    OnPropertyChanged("DatePublished");
                }
            }
        }

        public override string Comment
        {
            get
            {
                return this._book.Comment;
            }
            set
            {
                if (this._book.Comment != value)
                {
                    this._book.Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        public override ICollection<DataStore.Domain.Range> Pages
        {
            get
            {
                return this._book.Pages;
            }
            set
            {
                this._book.Pages = value;
                OnPropertyChanged("Pages");
            }
        }

        public override DataStore.Domain.Company Publisher
        {
            get
            {
                return this._book.Publisher;
            }
            set
            {
                if (this._book.Publisher != value)
                {
                    this._book.Publisher = value;
                    OnPropertyChanged("Publisher");
                }
            }
        }

        public override string Series
        {
            get
            {
                return this._book.Series;
            }
            set
            {
                if (this._book.Series != value)
                {
                    this._book.Series = value;
                    OnPropertyChanged("Series");
                }
            }
        }

        public override string Title
        {
            get
            {
                return this._book.Title;
            }
            set
            {
                if (this._book.Title != value)
                {
                    this._book.Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public override string ReportType
        {
            get
            {
                return this._book.ReportType;
            }
            set
            {
                if (this._book.ReportType != value)
                {
                    this._book.ReportType = value;
                    OnPropertyChanged("ReportType");
                }
            }
        }

        public override string Volume
        {
            get
            {
                return this._book.Volume;
            }
            set
            {
                if (this._book.Volume != value)
                {
                    this._book.Volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        /// <summary>
        /// Like Authors, this is the live link collection; edits flow to Book.Links through the
        /// handler in InitLinks.
        /// </summary>
        public override IList<LinkViewModel> Links
        {
            get { return _links; }
        }

        public override DataStore.Domain.Country Country
        {
            get
            {
                return this._book.Country;
            }
            set
            {
                if (this._book.Country != value)
                {
                    this._book.Country = value;
                    OnPropertyChanged("Country");
                }
            }
        }

        public override DataStore.Domain.Language Language
        {
            get
            {
                return this._book.Language;
            }
            set
            {
                if (this._book.Language != value)
                {
                    this._book.Language = value;
                    OnPropertyChanged("Language");
                }
            }
        }

        public override float? Width
        {
            get
            {
                return this._book.Width;
            }
            set
            {
                if (this._book.Width != value)
                {
                    this._book.Width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        public override float? Height
        {
            get
            {
                return this._book.Height;
            }
            set
            {
                if (this._book.Height != value)
                {
                    this._book.Height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        /// <summary>
        /// The live cover collection; adding or removing here updates Book.Cover and refreshes
        /// FrontCovers and BackCovers.
        /// </summary>
        public override IList<CoverViewModel> Cover
        {
            get
            {
                return this._covers;
            }
        }

        /// <summary>
        /// A deferred LINQ query, run again on each enumeration, so it reflects _covers at the time
        /// it is read; with covers of types Front, Back, Front it yields the first and the third.
        /// </summary>
        public override IEnumerable<CoverViewModel> FrontCovers
        {
            get
            {
                return from c in this._covers
                       where c.Type == DataStore.Domain.CoverType.Front
                       select c;
            }
        }

        /// <summary>
        /// Same query for Back covers; a cover of any other type appears in neither list but stays
        /// in Cover.
        /// </summary>
        public override IEnumerable<CoverViewModel> BackCovers
        {
            get
            {
                return from c in this._covers
                       where c.Type == DataStore.Domain.CoverType.Back
                       select c;
            }
        }

        public override int? NumberOfPages
        {
            get
            {
                return this._book.NumberOfPages;
            }
            set
            {
                if (this._book.NumberOfPages != value)
                {
                    this._book.NumberOfPages = value;
                    OnPropertyChanged("NumberOfPages");
                }
            }
        }

        public override DataStore.Domain.PublishingFormat Format
        {
            get
            {
                return this._book.Format;
            }
            set
            {
                if (this._book.Format != value)
                {
                    this._book.Format = value;
                    OnPropertyChanged("Format");
                }
            }
        }

        public override ICollection<DataStore.Domain.CatalogItem> Citations
        {
            get
            {
                return this._book.Citations;
            }
            set
            {
                this._book.Citations = value;
                OnPropertyChanged("Citations");
            }
        }

        public override ICollection<DataStore.Domain.Keyword> Keywords
        {
            get
            {
                return this._book.Keywords;
            }
            set
            {
                this._book.Keywords = value;
                OnPropertyChanged("Keywords");
            }
        }

        public override ICollection<DataStore.Domain.Category> Categories
        {
            get
            {
                return this._book.Categories;
            }
            set
            {
                this._book.Categories = value;
                OnPropertyChanged("Categories");
            }
        }

        public override string Contents
        {
            get
            {
                return this._book.Contents;
            }
            set
            {
                if (this._book.Contents != value)
                {
                    this._book.Contents = value;
                    OnPropertyChanged("Contents");
                }
            }
        }

        public override DataStore.Domain.Person Owner
        {
            get
            {
                return this._book.Owner;
            }
            set
            {
                if (this._book.Owner != value)
                {
                    this._book.Owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }

        public override DateTime? PurchaseDate
        {
            get
            {
                return this._book.PurchaseDate;
            }
            set
            {
                if (this._book.PurchaseDate != value)
                {
                    this._book.PurchaseDate = value;
                    OnPropertyChanged("PurchaseDate");
                }
            }
        }

        public override DataStore.Domain.Company PurchaseStore
        {
            get
            {
                return this._book.PurchaseStore;
            }
            set
            {
                if (this._book.PurchaseStore != value)
                {
                    this._book.PurchaseStore = value;
                    OnPropertyChanged("PurchaseStore");
                }
            }
        }

        public override float? PurchasePrice
        {
            get
            {
                return this._book.PurchasePrice;
            }
            set
            {
                if (this._book.PurchasePrice != value)
                {
                    this._book.PurchasePrice = value;
                    OnPropertyChanged("PurchasePrice");
                }
            }
        }

        public override float? CurrentPrice
        {
            get
            {
                return this._book.CurrentPrice;
            }
            set
            {
                if (this._book.CurrentPrice != value)
                {
                    this._book.CurrentPrice = value;
                    OnPropertyChanged("CurrentPrice");
                }
            }
        }

        public override DataStore.Domain.Condition Condition
        {
            get
            {
                return this._book.Condition;
            }
            set
            {
                if (this._book.Condition != value)
                {
                    this._book.Condition = value;
                    OnPropertyChanged("Condition");
                }
            }
        }

        public override int? Rating
        {
            get
            {
                return this._book.Rating;
            }
            set
            {
                if (this._book.Rating != value)
                {
                    this._book.Rating = value;
                    OnPropertyChanged("Rating");
                }
            }
        }

        public override string Dedication
        {
            get
            {
                return this._book.Dedication;
            }
            set
            {
                if (this._book.Dedication != value)
                {
                    this._book.Dedication = value;
                    OnPropertyChanged("Dedication");
                }
            }
        }

        public override DateTime? ReadingDate
        {
            get
            {
                return this._book.ReadingDate;
            }
            set
            {
                if (this._book.ReadingDate != value)
                {
                    this._book.ReadingDate = value;
                    OnPropertyChanged("ReadingDate");
                }
            }
        }

        public override DataStore.Domain.Person Borrower
        {
            get
            {
                return this._book.Borrower;
            }
            set
            {
                if (this._book.Borrower != value)
                {
                    this._book.Borrower = value;
                    OnPropertyChanged("Borrower");
                }
            }
        }

        public override DateTime? BorrowDate
        {
            get
            {
                return this._book.BorrowDate;
            }
            set
            {
                if (this._book.BorrowDate != value)
                {
                    this._book.BorrowDate = value;
                    OnPropertyChanged("BorrowDate");
                }
            }
        }

        /// <summary>
        /// Unlike the other collection setters, this one compares first, so assigning the same
        /// Extras reference again raises nothing.
        /// </summary>
        public override ICollection<DataStore.Domain.Extra> Extras
        {
            get
            {
                return this._book.Extras;
            }
            set
            {
                if (this._book.Extras != value)
                {
                    this._book.Extras = value;
                    OnPropertyChanged("Extras");
                }
            }
        }

        public override string LoCClassification
        {
            get
            {
                return this._book.LoCClassification;
            }
            set
            {
                if (this._book.LoCClassification != value)
                {
                    this._book.LoCClassification = value;
                    OnPropertyChanged("LoCClassification");
                }
            }
        }

        public override string DeweyClassification
        {
            get
            {
                return this._book.DeweyClassification;
            }
            set
            {
                if (this._book.DeweyClassification != value)
                {
                    this._book.DeweyClassification = value;
                    OnPropertyChanged("DeweyClassification");
                }
            }
        }

        public override DataStore.Domain.Classification OtherClassification
        {
            get
            {
                return this._book.OtherClassification;
            }
            set
            {
                if (this._book.OtherClassification != value)
                {
                    this._book.OtherClassification = value;
                    OnPropertyChanged("OtherClassification");
                }
            }
        }

        public override string Copyright
        {
            get
            {
                return this._book.Copyright;
            }
            set
            {
                if (this._book.Copyright != value)
                {
                    this._book.Copyright = value;
                    OnPropertyChanged("Copyright");
                }
            }
        }

        public override int? Quantity
        {
            get
            {
                return this._book.Quantity;
            }
            set
            {
                if (this._book.Quantity != value)
                {
                    this._book.Quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }
        }

        public override string Location
        {
            get
            {
                return this._book.Location;
            }
            set
            {
                if (this._book.Location != value)
                {
                    this._book.Location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        /// <summary>
        /// Declared virtual rather than override, so this property is introduced by the book view
        /// model itself rather than taken over from the base.
        /// </summary>
        public virtual string ISBN
        {
            get
            {
                return this._book.ISBN;
            }
            set
            {
                if (this._book.ISBN != value)
                {
                    this._book.ISBN = value;
                    OnPropertyChanged("ISBN");
                }
            }
        }

        #endregion Public Properties


        #region Public Methods

        /// <summary>
        /// Save uses this to choose between add and update: an Id equal to Guid.Empty means the
        /// book is treated as not yet stored.
        /// </summary>
        protected override bool IsNewItem
        {
            get
            {
                return _book.Id == Guid.Empty;
            }
        }

        /// <summary>
        /// Saves the book in its own unit of work and transaction. It adds the book when it has no
        /// Id yet and updates it otherwise. If the repository call or the commit throws, the
        /// transaction is rolled back and the exception goes on to the caller.
        /// </summary>
        public override void Save()
        {
            // The database is resolved from the shared container on each call, so every Save gets
            // a fresh unit of work that the using block disposes on exit.
            DataStore.IDatabase db = CurrentData.Current.Container.Resolve<DataStore.IDatabase>();
            using (var unitOfWork = db.CreateUnitOfWork())
            {
                // The repository is built over this unit of work only, so its Add or Update runs
                // inside the transaction begun next.
                DataStore.Domain.IBookRepository bookRepository = new DataStore.Repositories.BookRepository(unitOfWork);
                // The transaction begins before the try, so the rollback in the catch only runs
                // for a transaction that actually started.
                unitOfWork.BeginTransaction();
                try
                {
                    if (this.IsNewItem)
                    {
                        bookRepository.Add(_book);
                    }
                    else
                    {
                        bookRepository.Update(_book);
                    }
                    // Commit is the last step inside the try; if Add or Update throws, the commit
                    // is skipped and the catch rolls back.
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    // The bare throw rethrows the same exception with its stack trace, after the
                    // rollback has run and before the unit of work is disposed.
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Saving is allowed only while the Book reports itself valid; the indexer below prompts
        /// command bindings to ask again after each field is validated.
        /// </summary>
        protected override bool CanSave
        {
            get { return _book.IsValid; }
        }

        /// <summary>
        /// Needs Book to implement IDataErrorInfo, since the cast throws InvalidCastException
        /// otherwise; casting also reaches an explicit interface implementation.
        /// </summary>
        public override string Error
        {
            get { return ((System.ComponentModel.IDataErrorInfo)_book).Error; }
        }

        /// <summary>
        /// WPF binding validation calls this for each bound property name; it returns the Book's
        /// error text for that name.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                result = ((System.ComponentModel.IDataErrorInfo)_book)[columnName];
                // Asks WPF to re-query every command's CanExecute, so a button tied to CanSave can
                // turn on or off as soon as a field becomes valid or invalid.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                return result;
            }
        }

        /// <summary>
        /// Removes the book inside one transaction, then publishes the deletion notice. A failure
        /// is rolled back and goes on to the caller, as in Save.
        /// </summary>
        protected override void Delete()
        {
            // Uses the same resolve, unit-of-work and transaction steps as Save, with Remove as
            // the only repository call.
            DataStore.IDatabase db = CurrentData.Current.Container.Resolve<DataStore.IDatabase>();
            using (var unitOfWork = db.CreateUnitOfWork())
            {
                DataStore.Domain.IBookRepository bookRepository = new DataStore.Repositories.BookRepository(unitOfWork);
                unitOfWork.BeginTransaction();
                try
                {
                    // If Remove or the commit throws, the rollback runs and the exception leaves
                    // the method before the deletion notice is published.
                    bookRepository.Remove(_book);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }
            // Published only after the commit, so listeners never drop a book that is still stored.
            this.PublishDeletedItem(this);
        }
        #endregion Public Methods
    }
}
