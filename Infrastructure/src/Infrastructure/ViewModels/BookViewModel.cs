/*
 * Wraps one Book domain record as a bindable view model. Scalar properties read and write straight
 * through to the record, and most setters raise a change notification only when the value actually
 * differs. Authors, links and covers are held as observable collections of child view models. Each
 * collection is filled from the record once, and then a CollectionChanged handler copies every
 * later single add or remove back into the record's own list, creating that list on the first add
 * if it was null. Validation comes from the record, and Save and Delete each make one repository
 * call inside one unit-of-work transaction, rolling back and rethrowing on failure.
 */
namespace Infrastructure.ViewModels
{
    using System;
    using System.Collections.Generic;
    using DataStore.Domain;
    using Range = DataStore.Domain.Range;
    using DataStore.Repositories;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Windows.Input;
    using Microsoft.Practices.Composite.Events;
    using Unity;

    using DataStore;
    using Infrastructure;

    /// <summary>
    /// Scalar getters read the wrapped record on every call, so they always show its current state.
    /// A change made on the record directly, for example through the Book property, raises no
    /// notification.
    /// </summary>
    public class BookViewModel : CatalogItemViewModel
    {
        /// <summary>
        /// The wrapped record. It is assigned in Initialize and read by every property and by the
        /// collection handlers at the moment they run.
        /// </summary>
        private Book _book;

        /// <summary>
        /// These three collections mirror the record's Authors, Links and Cover lists. After
        /// construction, adding or removing items here is how those lists change, because each has
        /// a handler that copies the change across to the record.
        /// </summary>
        private readonly ObservableCollection<AuthorViewModel> _authors = new ObservableCollection<AuthorViewModel>();
        private readonly ObservableCollection<LinkViewModel> _links = new ObservableCollection<LinkViewModel>();
        private readonly ObservableCollection<CoverViewModel> _covers = new ObservableCollection<CoverViewModel>();
        /// <summary>
        /// Builds a view model without an aggregator argument. The child view models created in
        /// Initialize receive whatever EventAggregator the base constructor leaves in place.
        /// </summary>
        public BookViewModel(Book book)
            : base(book)
        {
            Initialize(book);
        }

        /// <summary>
        /// Passes the given aggregator to the base before Initialize runs. Save states as a
        /// precondition that EventAggregator is not null.
        /// </summary>
        public BookViewModel(IEventAggregator eventAggregator, Book book)
            : base(eventAggregator, book)
        {
            Initialize(book);
        }

        /// <summary>
        /// Shared setup for both constructors. It runs after the base constructor, so
        /// EventAggregator is already set when the child view models are created.
        /// </summary>
        private void Initialize(Book book)
        {
            // Stored first because the handlers attached below read _book when they fire, not the
            // book parameter.
            _book = book;

            State = ModelState.Active;

            // Each of the three steps works on its own list and attaches its own handler, so their
            // order does not change the result.
            InitAuthors(book);
            InitCovers(book);
            InitLinks(book);
        }

        /// <summary>
        /// Fills _links from the record, then keeps the record's Links list in step with later
        /// changes to _links.
        /// </summary>
        private void InitLinks(Book book)
        {
            // A null Links list leaves _links empty; the record's list is created later, on the
            // first add.
            if (book.Links != null)
            {
                foreach (Link l in book.Links)
                {
                    _links.Add(new LinkViewModel(EventAggregator, l));
                }
            }

            // The handler is attached only after the initial fill. Attached earlier, each initial
            // Add would append the same Link again to the very list being read.
            _links.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // One Add event can carry several items. Each item's Link is appended in
                        // order, and Links is announced once per item.
                        foreach (LinkViewModel l in e.NewItems)
                        {
                            // Created lazily, so adding a link works even for a record that
                            // started with no list at all.
                            if (_book.Links == null)
                            {
                                _book.Links = new List<Link>();
                            }
                            _book.Links.Add(l.Link);
                            OnPropertyChanged("Links");
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (LinkViewModel l in e.OldItems)
                        {
                            // Skips a record whose list is null or empty. When the guard passes,
                            // Links is announced even if Remove finds no matching Link.
                            if (_book.Links != null && _book.Links.Count > 0)
                            {
                                _book.Links.Remove(l.Link);
                                OnPropertyChanged("Links");
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // Only single adds and removes are copied across. Index assignment raises
                        // Replace and the Move method raises Move; both throw here after the
                        // observable collection has already changed, and the record's list stays
                        // as it was.
                        throw new NotSupportedException("Replace operation not supported");
                    case NotifyCollectionChangedAction.Move:
                        throw new NotSupportedException("Move operation not supported");
                    // Clear raises Reset and throws here, so links have to be removed one at a
                    // time.
                    case NotifyCollectionChangedAction.Reset:
                        throw new NotSupportedException("Reset operation not supported");
                    default:
                        throw new InvalidOperationException();
                }
            };
        }

        /// <summary>
        /// Same pattern as InitLinks, applied to the record's Cover list and its CoverViewModel
        /// children.
        /// </summary>
        private void InitCovers(Book book)
        {
            if (book.Cover != null)
            {
                foreach (Cover c in book.Cover)
                {
                    _covers.Add(new CoverViewModel(EventAggregator, c));
                }
            }

            // Attached after the initial fill for the same reason as the links handler: covers
            // already on the record must not be appended again.
            _covers.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (CoverViewModel c in e.NewItems)
                        {
                            if (_book.Cover == null)
                            {
                                _book.Cover = new List<Cover>();
                            }
                            _book.Cover.Add(c.Cover);
                            // FrontCovers and BackCovers are filters over _covers, so any added
                            // cover may change either one. Both are announced together with Cover.
                            OnPropertyChanged("Cover");
                            OnPropertyChanged("FrontCovers");
                            OnPropertyChanged("BackCovers");
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (CoverViewModel c in e.OldItems)
                        {
                            // Same guard as for links. All three cover notifications follow each
                            // removal that passes it.
                            if (_book.Cover != null && _book.Cover.Count > 0)
                            {
                                _book.Cover.Remove(c.Cover);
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
        /// Same pattern for authors: the record's Authors list is created on the first add if it
        /// was null.
        /// </summary>
        private void InitAuthors(Book book)
        {
            if (book.Authors != null)
            {
                foreach (Author a in book.Authors)
                {
                    _authors.Add(new AuthorViewModel(EventAggregator, a));
                }
            }

            // Like the other two handlers, this one rejects Replace, Move and Reset, so authors
            // can only change through single Add and Remove calls.
            _authors.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (AuthorViewModel a in e.NewItems)
                        {
                            if (_book.Authors == null)
                            {
                                _book.Authors = new List<Author>();
                            }
                            _book.Authors.Add(a.Author);
                            OnPropertyChanged("Authors");
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (AuthorViewModel a in e.OldItems)
                        {
                            if (_book.Authors != null && _book.Authors.Count > 0)
                            {
                                _book.Authors.Remove(a.Author);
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

        #region "Properties"

        /// <summary>
        /// Returns the live record, not a copy. Setting values on it directly bypasses the change
        /// checks and notifications in this class.
        /// </summary>
        public DataStore.Domain.Book Book
        {
            get
            {
                return _book;
            }
        }

        /// <summary>
        /// Changing Id also changes IsNewItem. Setting it to Guid.Empty makes the item count as
        /// new, and any other value makes it count as existing.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return _book.Id;
            }
            set
            {
                // The comparison stops an assignment of the current value from raising a
                // notification; most setters below use the same check.
                if (_book.Id != value)
                {
                    _book.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public override  DocumentType Type
        {
            get
            {
                return _book.Type;
            }
            set
            {
                if (_book.Type != value)
                {
                    _book.Type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        public virtual string ISBN
        {
            get
            {
                return _book.ISBN;
            }
            set
            {
                if (_book.ISBN != value)
                {
                    _book.ISBN = value;
                    OnPropertyChanged("ISBN");
                }
            }
        }

        /// <summary>
        /// Returns the observable collection itself, so adds and removes through this list reach
        /// the handler and are copied into the record.
        /// </summary>
        public override IList<AuthorViewModel> Authors
        {
            get
            {
                return _authors;
            }
        }

        /// <summary>
        /// Unlike the mirrored collections, Editors is the record's own collection, so changes made
        /// inside it raise no notification here.
        /// </summary>
        public override ICollection<Editor> Editors
        {
            get
            {
                // The cast throws InvalidCastException if the record's object does not implement
                // ICollection<Editor>; a null value passes through as null.
                return (ICollection<Editor>)_book.Editors;
            }
            set
            {
                // There is no equality check, so assigning the same collection still raises
                // Editors. Sponsors, Pages, Citations, Keywords and Categories behave the same
                // way.
                _book.Editors = value;
                OnPropertyChanged("Editors");
            }
        }

        public override string Chapter
        {
            get
            {
                return _book.Chapter;
            }
            set
            {
                if (_book.Chapter != value)
                {
                    _book.Chapter = value;
                    OnPropertyChanged("Chapter");
                }
            }
        }

        public override string Edition
        {
            get
            {
                return _book.Edition;
            }
            set
            {
                if (_book.Edition != value)
                {
                    _book.Edition = value;
                    OnPropertyChanged("Edition");
                }
            }
        }

        public override string HowPublished
        {
            get
            {
                return _book.HowPublished;
            }
            set
            {
                if (_book.HowPublished != value)
                {
                    _book.HowPublished = value;
                    OnPropertyChanged("HowPublished");
                }
            }
        }

        public override ICollection<Company> Sponsors
        {
            get
            {
                return (ICollection<Company>)_book.Sponsors;
            }
            set
            {
                _book.Sponsors = value;
                OnPropertyChanged("Sponsors");
            }
        }

        public override DateTime? DateWritten
        {
            get
            {
                return _book.DateWritten;
            }
            set
            {
                // The nullable comparison is lifted: null compared with a date counts as different
                // and raises DateWritten, while null compared with null does not.
                if (_book.DateWritten != value)
                {
                    _book.DateWritten = value;
                    OnPropertyChanged("DateWritten");
                }
            }
        }

        public override DateTime? DatePublished
        {
            get
            {
                return _book.DatePublished;
            }
            set
            {
                if (_book.DatePublished != value)
                {
                    _book.DatePublished = value;
                    OnPropertyChanged("DatePublished");
                }
            }
        }

        public override string Comment
        {
            get
            {
                return _book.Comment;
            }
            set
            {
                if (_book.Comment != value)
                {
                    _book.Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        /// <summary>
        /// Cast the same way as Editors: reading throws if the record's value is non-null but not
        /// an ICollection&lt;Range&gt;.
        /// </summary>
        public override ICollection<Range> Pages
        {
            get
            {
                return (ICollection<Range>)_book.Pages;
            }
            set
            {
                _book.Pages = value;
                OnPropertyChanged("Pages");
            }
        }

        public override Company Publisher
        {
            get
            {
                return _book.Publisher;
            }
            set
            {
                if (_book.Publisher != value)
                {
                    _book.Publisher = value;
                    OnPropertyChanged("Publisher");
                }
            }
        }

        public override string Series
        {
            get
            {
                return _book.Series;
            }
            set
            {
                if (_book.Series != value)
                {
                    _book.Series = value;
                    OnPropertyChanged("Series");
                }
            }
        }

        public override string Title
        {
            get
            {
                return _book.Title;
            }
            set
            {
                if (_book.Title != value)
                {
                    _book.Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public override string ReportType
        {
            get
            {
                return _book.ReportType;
            }
            set
            {
                if (_book.ReportType != value)
                {
                    _book.ReportType = value;
                    OnPropertyChanged("ReportType");
                }
            }
        }

        public override string Volume
        {
            get
            {
                return _book.Volume;
            }
            set
            {
                if (_book.Volume != value)
                {
                    _book.Volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        /// <summary>
        /// Live collection of link view models; InitLinks sets which kinds of change it accepts.
        /// </summary>
        public override IList<LinkViewModel> Links
        {
            get
            {
                return _links;
            }
        }

        public override Country Country
        {
            get
            {
                return _book.Country;
            }
            set
            {
                if (_book.Country != value)
                {
                    _book.Country = value;
                    OnPropertyChanged("Country");
                }
            }
        }

        public override Language Language
        {
            get
            {
                return _book.Language;
            }
            set
            {
                if (_book.Language != value)
                {
                    _book.Language = value;
                    OnPropertyChanged("Language");
                }
            }
        }

        public override float? Width
        {
            get { return _book.Width; }
            set
            {
                // Example: going from null to 12.5, the values differ, so Width is stored and
                // announced; setting 12.5 again raises nothing.
                if (_book.Width != value)
                {
                    _book.Width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        public override float? Height
        {
            get { return _book.Height; }
            set
            {
                if (_book.Height != value)
                {
                    _book.Height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        /// <summary>
        /// Holds covers of every type. A cover whose Type is neither Front nor Back appears here
        /// but in neither filtered view.
        /// </summary>
        public override IList<CoverViewModel> Cover
        {
            get { return _covers; }
        }

        /// <summary>
        /// The filter is lazy and runs over _covers each time the result is enumerated, so it never
        /// holds an outdated list.
        /// </summary>
        public override IEnumerable<CoverViewModel> FrontCovers
        {
            get { return _covers.Where(c => c.Type == CoverType.Front); }
        }

        /// <summary>
        /// Evaluated the same way as FrontCovers. Consumers learn of changes through the BackCovers
        /// notification raised by the cover handler.
        /// </summary>
        public override IEnumerable<CoverViewModel> BackCovers
        {
            get { return _covers.Where(c => c.Type == CoverType.Back); }
        }

        public override int? NumberOfPages
        {
            get { return _book.NumberOfPages; }
            set
            {
                if (_book.NumberOfPages != value)
                {
                    _book.NumberOfPages = value;
                    OnPropertyChanged("NumberOfPages");
                }
            }
        }

        public override PublishingFormat Format
        {
            get { return _book.Format; }
            set
            {
                if (_book.Format != value)
                {
                    _book.Format = value;
                    OnPropertyChanged("Format");
                }
            }
        }
        
        /// <summary>
        /// Returns the record's own collection; only replacing the whole collection raises
        /// Citations.
        /// </summary>
        public override ICollection<CatalogItem> Citations
        {
            get { return _book.Citations; }
            set
            {
                _book.Citations = value;
                OnPropertyChanged("Citations");
            }
        }
        
        public override ICollection<Keyword> Keywords
        {
            get { return _book.Keywords; }
            set
            {
                _book.Keywords = value;
                OnPropertyChanged("Keywords");
            }
        }
        
        public override ICollection<Category> Categories
        {
            get { return _book.Categories; }
            set
            {
                _book.Categories = value;
                OnPropertyChanged("Categories");
            }
        }
        
        public override string Contents
        {
            get { return _book.Contents; }
            set
            {
                if (_book.Contents != value)
                {
                    _book.Contents = value;
                    OnPropertyChanged("Contents");
                }
            }
        }
        
        public override Person Owner
        {
            get { return _book.Owner; }
            set
            {
                if (_book.Owner != value)
                {
                    _book.Owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }
        
        public override DateTime? PurchaseDate
        {
            get { return _book.PurchaseDate; }
            set
            {
                if (_book.PurchaseDate != value)
                {
                    _book.PurchaseDate = value;
                    OnPropertyChanged("PurchaseDate");
                }
            }
        }
        
        public override Company PurchaseStore
        {
            get { return _book.PurchaseStore; }
            set
            {
                if (_book.PurchaseStore != value)
                {
                    _book.PurchaseStore = value;
                    OnPropertyChanged("PurchaseStore");
                }
            }
        }
        
        public override float? PurchasePrice
        {
            get { return _book.PurchasePrice; }
            set
            {
                if (_book.PurchasePrice != value)
                {
                    _book.PurchasePrice = value;
                    OnPropertyChanged("PurchasePrice");
                }
            }
        }
        
        public override float? CurrentPrice
        {
            get { return _book.CurrentPrice; }
            set
            {
                if (_book.CurrentPrice != value)
                {
                    _book.CurrentPrice = value;
                    OnPropertyChanged("CurrentPrice");
                }
            }
        }
        
        public override Condition Condition
        {
            get { return _book.Condition; }
            set
            {
                if (_book.Condition != value)
                {
                    _book.Condition = value;
                    OnPropertyChanged("Condition");
                }
            }
        }
        
        public override int? Rating
        {
            get { return _book.Rating; }
            set
            {
                if (_book.Rating != value)
                {
                    _book.Rating = value;
                    OnPropertyChanged("Rating");
                }
            }
        }
        
        public override string Dedication
        {
            get { return _book.Dedication; }
            set
            {
                if (_book.Dedication != value)
                {
                    _book.Dedication = value;
                    OnPropertyChanged("Dedication");
                }
            }
        }
        
        public override DateTime? ReadingDate
        {
            get { return _book.ReadingDate; }
            set
            {
                if (_book.ReadingDate != value)
                {
                    _book.ReadingDate = value;
                    OnPropertyChanged("ReadingDate");
                }
            }
        }

        
        public override Person Borrower
        {
            get
            {
                return _book.Borrower;
            }
            set
            {
                if (_book.Borrower != value)
                {
                    _book.Borrower = value;
                    OnPropertyChanged("Borrower");
                }
            }
        }
        
        public override DateTime? BorrowDate
        {
            get { return _book.BorrowDate; }
            set
            {
                if (_book.BorrowDate != value)
                {
                    _book.BorrowDate = value;
                    OnPropertyChanged("BorrowDate");
                }
            }
        }
        
        public override ICollection<Extra> Extras
        {
            get { return _book.Extras; }
            set
            {
                // The comparison is by reference because the type is an interface. So, unlike the
                // other collection setters, assigning the same instance is skipped without a
                // notification.
                if (_book.Extras != value)
                {
                    _book.Extras = value;
                    OnPropertyChanged("Extras");
                }
            }
        }
        
        public override string LoCClassification
        {
            get { return _book.LoCClassification; }
            set
            {
                if (_book.LoCClassification != value)
                {
                    _book.LoCClassification = value;
                    OnPropertyChanged("LoCClassification");
                }
            }
        }
        
        public override string DeweyClassification
        {
            get { return _book.DeweyClassification; }
            set
            {
                if (_book.DeweyClassification != value)
                {
                    _book.DeweyClassification = value;
                    OnPropertyChanged("DeweyClassification");
                }
            }
        }
        
        public override Classification OtherClassification
        {
            get { return _book.OtherClassification; }
            set
            {
                if (_book.OtherClassification != value)
                {
                    _book.OtherClassification = value;
                    OnPropertyChanged("OtherClassification");
                }
            }
        }
        
        public override string Copyright
        {
            get { return _book.Copyright; }
            set
            {
                if (_book.Copyright != value)
                {
                    _book.Copyright = value;
                    OnPropertyChanged("Copyright");
                }
            }
        }
        
        public override int? Quantity
        {
            get { return _book.Quantity; }
            set
            {
                // Null and zero count as different values, so setting 0 after null is stored and
                // announced.
                if (_book.Quantity != value)
                {
                    _book.Quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }
        }
        
        public override string Location
        {
            get { return _book.Location; }
            set
            {
                if (_book.Location != value)
                {
                    _book.Location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Depends only on the record's Id, so it changes as soon as Id is assigned.
        /// </summary>
        protected override bool IsNewItem
        {
            get { return _book.Id == Guid.Empty; }
        }

        /// <summary>
        /// Saves or updates the record in one transaction; unlike Delete, it publishes nothing
        /// after the commit.
        /// </summary>
        public override void Save()
        {
            // Code Contracts precondition: an aggregator must be present before saving.
            Contract.Requires(EventAggregator != null);

            // The database is resolved from the shared container on each call. Each call gets its
            // own unit of work, which the using block disposes after the commit or rollback.
            var currentData = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var uow = currentData.CreateUnitOfWork())
            {
                // The repository is built over this unit of work, so its call runs inside the
                // transaction opened on the next line.
                IRepository<Book> bookRepository = new BookRepository(uow);
                uow.BeginTransaction();
                try
                {
                    // Passes the same record this view model edits, carrying every change already
                    // pushed in by the setters and the collection handlers.
                    bookRepository.SaveOrUpdate(_book);
                    uow.CommitTransaction();
                }
                catch
                {
                    // Any exception rolls the transaction back. The bare throw then rethrows it
                    // with its original stack, so callers still see the failure.
                    uow.RollbackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Validity comes from the record as it stands now, including changes already made through
        /// the setters.
        /// </summary>
        protected override bool CanSave
        {
            get
            {
                return _book.IsValid;
            }
        }

        /// <summary>
        /// The record's overall error text, passed through unchanged.
        /// </summary>
        public override string Error
        {
            get
            {
                return _book.Error;
            }
        }

        /// <summary>
        /// Per-property validation: the record supplies the message for columnName, or whatever it
        /// returns when that property is valid.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string error = string.Empty;
                error = _book[columnName];
                // Asks WPF's CommandManager to re-evaluate CanExecute on commands, so command
                // state that depends on validity can refresh each time a property is validated.
                CommandManager.InvalidateRequerySuggested();
                return error;
            }
        }

        /// <summary>
        /// Deletes the record in one transaction, then announces the deletion.
        /// </summary>
        protected override void Delete()
        {
            // Same unit-of-work pattern as Save: a fresh unit of work, one repository call, then a
            // commit, or a rollback and rethrow.
            var currentData = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var uow = currentData.CreateUnitOfWork())
            {
                IRepository<Book> bookRepository = new BookRepository(uow);
                uow.BeginTransaction();
                try
                {
                    bookRepository.Delete(_book);
                    uow.CommitTransaction();
                }
                catch
                {
                    uow.RollbackTransaction();
                    // When the delete fails, the exception leaves the method here, so the publish
                    // call after the using block is never reached.
                    throw;
                }
            }
            // Published only after the commit, so listeners never drop a book that is still stored.
            PublishDeletedItem(this);
        }

        #endregion
    }
}
