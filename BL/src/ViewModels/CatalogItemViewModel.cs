namespace BL.ViewModels
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DataStore;
    using DataStore.Domain;
    using DataStore.Domain.PropertyExtensions;
    using DataStore.Repositories;

    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Presentation.Events;

    using BL.DataModels;
    using BL.Events;


    /// <summary>
    /// View model over a CatalogItem. It starts in the Active state, passes validation through to
    /// the model for WPF bindings, and announces deletions.
    /// </summary>
    public class CatalogItemViewModel : DataModelSingle<CatalogItem>, IDataErrorInfo
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="catalogItem">CatalogItem to use as the model</param>
        public CatalogItemViewModel(CatalogItem catalogItem) : base(catalogItem) 
        {
            Initialize();
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventAggregator">Prism event aggregator</param>
        /// <param name="catalogItem">catalogItem to use as the model</param>
        public CatalogItemViewModel(IEventAggregator eventAggregator, CatalogItem catalogItem)
            : base(eventAggregator, catalogItem)
        {
            Initialize();
        }


        private void Initialize()
        {
            State = ModelState.Active;
        }

        #endregion



        #region Properties

        #region Common Fields

        /// <summary>
        /// Returns the document's unique ID number.
        /// </summary>
        public virtual Guid Id
        {
            get { return Item.Id; }
            set 
            {
                // Notify only on a real change so bindings are not refreshed for nothing.
                if (Item.Id != value)
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }


        /// <summary>
        /// Type of document this is (book, magazine, manuscript, etc.)
        /// </summary>
        public virtual DocumentType Type 
        {
            get { return Item.Type; }
            set
            {
                if (Item.Type != value)
                {
                    Item.Type = value; 
                    OnPropertyChanged("Type");
                }
            }
        }


        /// <summary>
        /// Gets or sets the authors.
        /// </summary>
        /// <value>The authors.</value>
        public virtual IList<AuthorViewModel> Authors
        {
            // A fresh list of fresh wrappers on every read. Adding to the returned list does not
            // change Item, and each read yields new wrapper objects, so reference comparisons
            // between reads fail.
            get
            {
                var list = new List<AuthorViewModel>();
                foreach (var author in Item.Authors)
                {
                    list.Add(new AuthorViewModel(EventAggregator, author));
                }
                return (list);
            }
            // Replaces the model's whole author list with the wrapped models; the wrappers
            // themselves are not kept.
            set
            {
                var list = new List<Author>();
                foreach (var author in value)
                {
                    list.Add(author.Author);
                }
                Item.Authors = list;
                OnPropertyChanged("Authors");
            }
        }


        /// <summary>
        /// Gets or sets the editors.
        /// </summary>
        /// <value>The editors.</value>
        public virtual ICollection<Editor> Editors { 
            // Unlike most setters, the collection setters here raise PropertyChanged even when the
            // same reference is assigned.
            get { return Item.Editors; }
            set { Item.Editors = value; OnPropertyChanged("Editors"); }
        }


        /// <summary>
        /// Gets or sets the chapter.
        /// </summary>
        /// <value>The chapter.</value>
        public virtual string Chapter {
            get { return Item.Chapter; }
            set { if (Item.Chapter != value) { Item.Chapter = value; OnPropertyChanged("Chapter"); } }
        }


        /// <summary>
        /// Gets or sets the edition.
        /// </summary>
        /// <value>The edition.</value>
        public virtual string Edition {
            get { return Item.Edition; }
            set { if (Item.Edition != value) {  Item.Edition = value; OnPropertyChanged("Edition"); } }
        }


        /// <summary>
        /// Gets or sets the state of how the document was published.
        /// </summary>
        /// <value>The way the document was published (ex: "self published", 
        /// "managed by Amazon Publishing").</value>
        public virtual string HowPublished {
            get { return Item.HowPublished; }
            set { if (Item.HowPublished != value) { Item.HowPublished = value; OnPropertyChanged("HowPublished"); } }
        }


        /// <summary>
        /// Gets or sets the sponsors.
        /// </summary>
        /// <value>The sponsors.</value>
        public virtual ICollection<Company> Sponsors {
            get { return Item.Sponsors; }
            set { Item.Sponsors = value; OnPropertyChanged("Sponsors"); }
        }


        /// <summary>
        /// Gets or sets the date written.
        /// </summary>
        /// <value>The date written.</value>
        public virtual DateTime? DateWritten {
            get { return Item.DateWritten; }
            set { if (Item.DateWritten != value) { Item.DateWritten = value; OnPropertyChanged("DateWritten"); } }
        }


        /// <summary>
        /// Gets or sets the date published.
        /// </summary>
        /// <value>The date published.</value>
        public virtual DateTime? DatePublished {
            get { return Item.DatePublished; }
            set { if (Item.DatePublished != value) { Item.DatePublished = value; OnPropertyChanged("DatePublished"); } }
        }


        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public virtual string Comment {
            get { return Item.Comment; }
            set { if (Item.Comment != value) { Item.Comment = value; OnPropertyChanged("Comment"); } }
        }


        /// <summary>
        /// Gets the pages.
        /// </summary>
        /// <value>The pages.</value>
        public virtual ICollection<Range> Pages {
            get { return Item.Pages; }
            set { Item.Pages = value; OnPropertyChanged("Pages"); }
        }


        /// <summary>
        /// Gets or sets the publisher.
        /// </summary>
        /// <value>The publisher.</value>
        public virtual Company Publisher {
            get { return Item.Publisher; }
            set { if (Item.Publisher != value) { Item.Publisher = value; OnPropertyChanged("Publisher"); } }
        }


        /// <summary>
        /// Gets or sets the series.
        /// </summary>
        /// <value>The series.</value>
        public virtual string Series {
            get { return Item.Series; }
            set { if (Item.Series != value) { Item.Series = value; OnPropertyChanged("Series"); } }
        }


        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public virtual string Title {
            get { return Item.Title; }
            set { if (Item.Title != value) { Item.Title = value; OnPropertyChanged("Title"); } }
        }


        /// <summary>
        /// Gets or sets the type of the report.
        /// </summary>
        /// <value>The type of the report.</value>
        public virtual string ReportType {
            get { return Item.ReportType; }
            set { if (Item.ReportType != value) { Item.ReportType = value; OnPropertyChanged("ReportType"); } }
        }


        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        public virtual string Volume {
            get { return Item.Volume; }
            set { if (Item.Volume != value) { Item.Volume = value; OnPropertyChanged("Volume"); } }
        }


        /// <summary>
        /// Gets or sets the links.
        /// </summary>
        /// <value>The links.</value>
        public virtual IList<LinkViewModel> Links {
            // Same copy-on-read pattern as Authors: edits to the returned list are lost unless the
            // list is assigned back.
            get
            {
                var list = new List<LinkViewModel>();
                foreach (var link in Item.Links)
                {
                    list.Add(new LinkViewModel(EventAggregator, link));
                }
                return (list);
            }
            set
            {
                var list = new List<Link>();
                foreach (var link in value)
                {
                    list.Add(link.Link);
                }
                Item.Links = list;
                OnPropertyChanged("Links");
            }
        }


        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public virtual Country Country {
            get { return Item.Country; }
            set { if (Item.Country != value) { Item.Country = value; OnPropertyChanged("Country"); } }
        }


        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public virtual Language Language {
            get { return Item.Language; }
            set { if (Item.Language != value) { Item.Language = value; OnPropertyChanged("Language"); } }
        }

        #endregion



        #region Physical Description Properties

        /// <summary>
        /// The width of the book, in inches
        /// </summary>
        public virtual float? Width
        {
            get { return Item.Width; }
            set { if (Item.Width != value) { Item.Width = value; OnPropertyChanged("Width"); } }
        }


        /// <summary>
        /// The height of the book, in inches
        /// </summary>
        public virtual float? Height
        {
            get { return Item.Height; }
            set { if (Item.Height != value) { Item.Height = value;  OnPropertyChanged("Height"); } }
        }


        /// <summary>
        /// Gets or sets the cover.
        /// </summary>
        /// <value>The cover.</value>
        public virtual IList<CoverViewModel> Cover { 
            // Built anew on each read, so FrontCovers and BackCovers wrap every cover again each
            // time they are evaluated.
            get
            {
                var list = new List<CoverViewModel>();
                foreach (var cover in Item.Cover)
                {
                    list.Add(new CoverViewModel(EventAggregator, cover));
                }
                return (list);
            }
            set
            {
                var list = new List<Cover>();
                foreach (var cover in value)
                {
                    list.Add(cover.Cover);
                }
                Item.Cover = list;
                OnPropertyChanged("Cover");
            }
        }


        /// <summary>
        /// Gets a collection of the front covers for the current item.
        /// </summary>
        public virtual IEnumerable<CoverViewModel> FrontCovers
        {
            get
            {
                // Deferred query: it reads Cover, and so rebuilds the wrappers, every time it is
                // enumerated.
                var covers = from c in Cover where c.Type == CoverType.Front select c;
                return (covers);
            }
        }

        public virtual CoverViewModel FrontCoverDefault
        {
            // Null when the item has no front cover; the first match in list order counts as the
            // default.
            get { return FrontCovers.FirstOrDefault(); }
        }

        /// <summary>
        /// Gets a collection of the back covers for the current item.
        /// </summary>
        public virtual IEnumerable<CoverViewModel> BackCovers
        {
            get
            {
                var covers = from c in Cover where c.Type == CoverType.Back select c;
                return (covers);
            }
        }

        public virtual CoverViewModel BackCoverDefault
        {
            // Null when the item has no back cover.
            get { return BackCovers.FirstOrDefault(); }
        }

        /// <summary>
        /// The number of pages in the book
        /// </summary>
        public virtual int? NumberOfPages
        {
            get { return Item.NumberOfPages; }
            set { if (Item.NumberOfPages != value) { Item.NumberOfPages = value; OnPropertyChanged("NumberOfPages"); } }
        }


        /// <summary>
        /// The format of the book -- hardcover, paper, spiral, etc.
        /// </summary>
        public virtual PublishingFormat Format
        {
            get { return Item.Format; }
            set { if (Item.Format != value) { Item.Format = value; OnPropertyChanged("Format"); } }
        }

        #endregion



        #region Context Properties

        /// <summary>
        /// CatalogItems that this document references
        /// </summary>
        public virtual ICollection<CatalogItem> Citations
        {
            get { return Item.Citations; }
            set { if (Item.Citations != value) {  Item.Citations = value; OnPropertyChanged("Citations"); } }
        }


        /// <summary>
        /// The document's subject keyword(s)
        /// </summary>
        public virtual ICollection<Keyword> Keywords
        {
            get { return Item.Keywords; }
            set { if (Item.Keywords != value) { Item.Keywords = value; OnPropertyChanged("Keywords"); } }
        }


        /// <summary>
        /// The document's categories
        /// </summary>
        public virtual ICollection<Category> Categories
        {
            get { return Item.Categories; }
            set { if (Item.Categories != value) { Item.Categories = value; OnPropertyChanged("Categories"); } }
        }


        /// <summary>
        /// Contents of the book -- chapter names, poem names, short story names, etc.
        /// </summary>
        /// <remarks>
        /// This could be stored in a list but will simply be a long string to make it easier
        /// to enter via the GUI.
        /// </remarks>
        public virtual string Contents
        {
            get { return Item.Contents; }
            set { if (Item.Contents != value) { Item.Contents = value; OnPropertyChanged("Contents"); } }
        }

        #endregion



        #region Addition Properties

        /// <summary>
        /// The owner of the book
        /// </summary>
        public virtual Person Owner
        {
            get { return Item.Owner; }
            set { if (Item.Owner != value) { Item.Owner = value; OnPropertyChanged("Owner"); } }
        }


        /// <summary>
        /// The date the item was purchased
        /// </summary>
        public virtual DateTime? PurchaseDate
        {
            get { return Item.PurchaseDate; }
            set { if (Item.PurchaseDate != value) { Item.PurchaseDate = value; OnPropertyChanged("PurchaseDate"); } }
        }


        /// <summary>
        /// The book store where the item was purchased
        /// </summary>
        public virtual Company PurchaseStore
        {
            get { return Item.PurchaseStore; }
            set { if (Item.PurchaseStore != value) { Item.PurchaseStore = value;  OnPropertyChanged("PurchaseStore"); } }
        }


        /// <summary>
        /// The purchase price of the item
        /// </summary>
        public virtual float? PurchasePrice
        {
            get { return Item.PurchasePrice; }
            set { if (Item.PurchasePrice != value) {  Item.PurchasePrice = value;  OnPropertyChanged("PurchasePrice"); } }
        }

        
        /// <summary>
        /// The current/list amazon price of the item
        /// </summary>
        public virtual float? CurrentPrice
        {
            get { return Item.CurrentPrice; }
            set { if (Item.CurrentPrice != value) {  Item.CurrentPrice = value;  OnPropertyChanged("CurrentPrice"); } }
        }


        /// <summary>
        /// The condition of the item when it was purchased
        /// </summary>
        public virtual Condition Condition
        {
            get { return Item.Condition; }
            set { if (Item.Condition != value) { Item.Condition = value; OnPropertyChanged("Condition"); } }
        }


        /// <summary>
        /// The owner's rating of the item
        /// </summary>
        public virtual int? Rating
        {
            get { return Item.Rating; }
            set { if (Item.Rating != value) { Item.Rating = value; OnPropertyChanged("Rating"); } }
        }


        /// <summary>
        /// The dedication written by the author to the owner
        /// </summary>
        public virtual string Dedication
        {
            get { return Item.Dedication; }
            set { if (Item.Dedication != value) { Item.Dedication = value; OnPropertyChanged("Dedication"); } }
        }


        /// <summary>
        /// The date the owner read the item
        /// </summary>
        public virtual DateTime? ReadingDate
        {
            get { return Item.ReadingDate; }
            set { if (Item.ReadingDate != value) { Item.ReadingDate = value; OnPropertyChanged("ReadingDate"); } }
        }


        /// <summary>
        /// The person who has possession of the document, if different
        /// from the owner
        /// </summary>
        public virtual Person Borrower
        {
            get { return Item.Borrower; }
            set { if (Item.Borrower != value) { Item.Borrower = value; OnPropertyChanged("Borrower"); } }
        }


        /// <summary>
        /// The date the document was borrowed
        /// </summary>
        public virtual DateTime? BorrowDate
        {
            get { return Item.BorrowDate; }
            set { if (Item.BorrowDate != value) { Item.BorrowDate = value; OnPropertyChanged("BorrowDate"); } }
        }


        /// <summary>
        /// Gets or sets the extras that come with the catalog item.
        /// </summary>
        /// <value>The extras.</value>
        public virtual ICollection<Extra> Extras { 
            get { return Item.Extras; }
            set { Item.Extras = value; OnPropertyChanged("Extras"); }
        }

        #endregion



        #region Classification Properties

        /// <summary>
        /// Library of Congress catalog number
        /// </summary>
        public virtual string LoCClassification
        {
            get { return Item.LoCClassification; }
            set { if (Item.LoCClassification != value) { Item.LoCClassification = value; OnPropertyChanged("LoCClassification"); } }
        }


        /// <summary>
        /// Dewey decimal classification number
        /// </summary>
        public virtual string DeweyClassification
        {
            get { return Item.DeweyClassification; }
            set { if (Item.DeweyClassification != value) { Item.DeweyClassification = value; OnPropertyChanged("DeweyClassification"); } }
        }


        /// <summary>
        /// Custom library classification
        /// </summary>
        public virtual Classification OtherClassification
        {
            get { return Item.OtherClassification; }
            set { if (Item.OtherClassification != value) {  Item.OtherClassification = value; OnPropertyChanged("OtherClassification"); } }
        }

        #endregion



        #region Copyright Properties

        /// <summary>
        /// The copyright that applies to the document
        /// </summary>
        public virtual string Copyright
        {
            get { return Item.Copyright; }
            set { if (Item.Copyright != value) { Item.Copyright = value; OnPropertyChanged("Copyright"); } }
        }

        #endregion



        #region Inventory Properties

        /// <summary>
        /// The quantity remaining of the document
        /// </summary>
        public virtual int? Quantity
        {
            get { return Item.Quantity; }
            set { if (Item.Quantity != value) { Item.Quantity = value; OnPropertyChanged("Quantity"); } }
        }


        /// <summary>
        /// The library section where the document is placed
        /// </summary>
        public virtual string Location
        {
            get { return Item.Location; }
            set { if (Item.Location != value) { Item.Location = value; OnPropertyChanged("Location"); } }
        }

        #endregion



        /// <summary>
        /// Determines whether the document object is a new object or represents an existing
        /// database image.
        /// </summary>
        /// <value>The item type.</value>
        protected override bool IsNewItem {
            // An empty Guid means the item has not been stored yet, so Save adds it instead of
            // updating it.
            get { return Item.Id == Guid.Empty; }
        }

        #endregion



        #region Methods

        /// <summary>
        /// Saves the catalog item to the database.
        /// </summary>
        public override void Save()
        {
            // As in PersonViewModel.Save, a failure is rolled back and goes on to the caller, and
            // base.Save is not reached.
            var db = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var uow = db.CreateUnitOfWork())
            {
                try
                {
                    var repository = new CatalogItemRepository(uow);
                    uow.BeginTransaction();
                    if (IsNewItem)
                        repository.Add(Item);
                    else
                        repository.Update(Item);
                    uow.CommitTransaction();
                }
                catch
                {
                    uow.RollbackTransaction();
                    throw;
                }
            }
            // Runs only when the commit succeeded.
            base.Save();
        }


        /// <summary>
        /// Checks the document information to determine if it is sufficient to 
        /// allow for saving the item to the database.
        /// </summary>
        protected override bool CanSave
        {
            get {
                // The model's own IsValid decides whether saving is allowed.
                return Item.IsValid;
            }
        }


        #endregion



        #region IDataErrorInfo Members

        public virtual string Error
        {
            // Delegates to the model. The cast gives null if CatalogItem does not implement
            // IDataErrorInfo, and the member access then throws.
            get { return (Item as IDataErrorInfo).Error; }
        }


        public virtual string this[string columnName]
        {
            get {
                var result = String.Empty;

                result = (Item as IDataErrorInfo)[columnName];
                // WPF asks for each property's error while validating, so commands re-query
                // CanExecute as soon as validity may have changed, for example to enable Save.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();

                return (result); 
            }
        }


        #endregion



        #region Deleting

        /// <summary>
        /// Removes the item in its own transaction. The deletion is published only after a commit;
        /// failures roll back and rethrow, so nothing is announced.
        /// </summary>
        protected override void Delete()
        {
            var db = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var uow = db.CreateUnitOfWork())
            {
                try
                {
                    var repository = new CatalogItemRepository(uow);
                    uow.BeginTransaction();

                    repository.Remove(Item);

                    uow.CommitTransaction();
                }
                catch (Exception)
                {
                    uow.RollbackTransaction();
                    throw;
                }

            }

            // Listeners are told after the unit of work is disposed, so they never hear of a
            // deletion that was rolled back.
            PublishDeletedItem(this);
        }

        #endregion
    }
}



namespace BL.Events
{
    using System;
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Prism event carrying the deleted item's view model, so subscribers can drop it from their
    /// lists.
    /// </summary>
    public class DocumentDeletedEvent : CompositePresentationEvent<BL.ViewModels.CatalogItemViewModel>
    {
    }
}
