/*
 * Wraps one CatalogItem so views can bind to it. Each property reads the wrapped item directly,
 * and its setter writes back and raises PropertyChanged, most of them only when the value changes.
 * Authors, links and covers are exposed as lists of child view models that are built anew on each
 * read and unwrapped again on assignment. Save and Delete each open their own unit of work and
 * transaction against a catalog item repository, rolling back and rethrowing on failure.
 * Validation messages and the save permission come from the wrapped item's IDataErrorInfo and
 * IsValid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Input;
using DataStore;
using DataStore.Domain;
using Range = DataStore.Domain.Range;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
    public class CatalogItemViewModel : DataModelSingle<CatalogItem>, System.ComponentModel.IDataErrorInfo
    {
        #region Constructors

        public CatalogItemViewModel(CatalogItem catalogItem)
            : base(catalogItem)
        {
            Initialize();
        }

        public CatalogItemViewModel(IEventAggregator eventAggregator,
                                    CatalogItem catalogItem)
            : base(eventAggregator, catalogItem)
        {
            Initialize();
        }

        #endregion

        #region Private methods


        /// <summary>
        /// Both constructors end here, so a wrapper starts Active: the item is supplied up front
        /// and nothing has to be fetched.
        /// </summary>
        private void Initialize()
        {
            State = ModelState.Active;
        }

        #endregion

        #region CatalogItem Properties

        /// <summary>
        /// Setting Id also decides IsNewItem, since an empty Guid marks the item as not yet saved.
        /// </summary>
        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                if (Item.Id != value)
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public virtual DocumentType Type
        {
            get { return Item.Type; }
            set
            {
                // Most setters in this class follow this pattern: they write and notify only when
                // the new value differs by !=, so assigning the current value raises no
                // PropertyChanged.
                if (Item.Type != value)
                {
                    Item.Type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        public virtual IList<AuthorViewModel> Authors
        {
            get 
            {
                // Every read wraps each author in a new AuthorViewModel. Adding to or removing
                // from the returned list therefore leaves the item untouched; a whole list has to
                // be assigned through the setter.
                var res = new List<AuthorViewModel>();
                foreach (Author a in Item.Authors)
                {
                    res.Add(new AuthorViewModel(EventAggregator, a));
                }
                return res;
            }
            set 
            {
                // The setter unwraps each view model into a new list that replaces Item.Authors,
                // and it notifies every time, even when the authors are the same; a null value
                // throws in the foreach.
                var res = new List<Author>();
                foreach (AuthorViewModel a in value)
                {
                    res.Add(a.Author);
                }
                Item.Authors = res;
                OnPropertyChanged("Authors");
            }
        }

        public virtual ICollection<Editor> Editors
        {
            get { return Item.Editors; }
            set
            {
                // This setter has no equality check, so assigning the very same collection still
                // raises PropertyChanged.
                Item.Editors = value;
                OnPropertyChanged("Editors");
            }
        }

        public virtual string Chapter
        {
            get { return Item.Chapter; }
            set
            {
                if (Item.Chapter != value)
                {
                    Item.Chapter = value;
                    OnPropertyChanged("Chapter");
                }
            }
        }

        public virtual string Edition
        {
            get { return Item.Edition; }
            set
            {
                if (Item.Edition != value)
                {
                    Item.Edition = value;
                    OnPropertyChanged("Edition");
                }
            }
        }

        public virtual string HowPublished
        {
            get { return Item.HowPublished; }
            set
            {
                if (Item.HowPublished != value)
                {
                    Item.HowPublished = value;
                    OnPropertyChanged("HowPublished");
                }
            }
        }

        public virtual ICollection<Company> Sponsors
        {
            get { return Item.Sponsors; }
            set 
            {
                // Like Editors, the collection is stored as given and every assignment notifies.
                Item.Sponsors = value;
                OnPropertyChanged("Sponsors");
            }
        }

        /// <summary>
        /// Gets or sets when a literary work was prepared, where applicable in a format 
        /// appropriate to the citation type.
        /// </summary>
        public virtual DateTime? DateWritten
        {
            get { return Item.DateWritten; }
            set
            {
                // For nullable dates, != is lifted: null to null counts as unchanged, and null to
                // a date counts as a change.
                if (Item.DateWritten != value)
                {
                    Item.DateWritten = value;
                    OnPropertyChanged("DateWritten");
                }
            }
        }

        public virtual DateTime? DatePublished
        {
            get { return Item.DatePublished; }
            set
            {
                if (Item.DatePublished != value)
                {
                    Item.DatePublished = value;
                    OnPropertyChanged("DatePublished");
                }
            }
        }

        public virtual string Comment
        {
            get { return Item.Comment; }
            set
            {
                // String != compares by value, so an equal string raises nothing, but null and an
                // empty string differ: going from null to "" notifies.
                if (Item.Comment != value)
                {
                    Item.Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        public virtual ICollection<Range> Pages
        {
            get { return Item.Pages; }
            set
            {
                // No equality check here either; the page ranges are replaced and announced on
                // every assignment.
                Item.Pages = value;
                OnPropertyChanged("Pages");
            }
        }

        public virtual Company Publisher
        {
            get { return Item.Publisher; }
            set
            {
                // Compared with the != operator of Company, which is reference equality unless
                // that type overloads it.
                if (Item.Publisher != value)
                {
                    Item.Publisher = value;
                    OnPropertyChanged("Publisher");
                }
            }
        }

        public virtual string Series
        {
            get { return Item.Series; }
            set
            {
                if (Item.Series != value)
                {
                    Item.Series = value;
                    OnPropertyChanged("Series");
                }
            }
        }

        public virtual string Title
        {
            get { return Item.Title; }
            set
            {
                if (Item.Title != value)
                {
                    Item.Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public virtual string ReportType
        {
            get { return Item.ReportType; }
            set
            {
                if (Item.ReportType != value)
                {
                    Item.ReportType = value;
                    OnPropertyChanged("ReportType");
                }
            }
        }

        public virtual string Volume
        {
            get { return Item.Volume; }
            set
            {
                if (Item.Volume != value)
                {
                    Item.Volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        public virtual IList<LinkViewModel> Links
        {
            get 
            {
                // As with Authors, each read creates fresh LinkViewModel wrappers, so two reads
                // give the same links in different wrapper objects.
                var res = new List<LinkViewModel>();
                foreach (Link l in Item.Links)
                {
                    res.Add(new LinkViewModel(EventAggregator, l));
                }
                return res;
            }
            set 
            {
                var res = new List<Link>();
                foreach (LinkViewModel l in value)
                {
                    res.Add(l.Link);
                }
                // The unwrapped links replace Item.Links wholesale, and PropertyChanged is raised
                // whether or not anything differs.
                Item.Links = res;
                OnPropertyChanged("Links");
            }
        }


        public virtual Country Country
        {
            get { return Item.Country; }
            set
            {
                if (Item.Country != value)
                {
                    Item.Country = value;
                    OnPropertyChanged("Country");
                }
            }
        }

        public virtual Language Language
        {
            get { return Item.Language; }
            set
            {
                if (Item.Language != value)
                {
                    Item.Language = value;
                    OnPropertyChanged("Language");
                }
            }
        }

        public virtual float? Width
        {
            get { return Item.Width; }
            set
            {
                // For float?, the lifted != treats NaN as unequal to itself. Assigning NaN while
                // NaN is held still writes and notifies, whereas null to null does not.
                if (Item.Width != value)
                {
                    Item.Width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        public virtual float? Height
        {
            get { return Item.Height; }
            set
            {
                if (Item.Height != value)
                {
                    Item.Height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        public virtual IList<CoverViewModel> Cover
        {
            get 
            {
                // Rebuilt as new CoverViewModel objects on every read. FrontCovers, BackCovers and
                // both defaults read it again, so each of their calls wraps every cover anew.
                var res = new List<CoverViewModel>();
                foreach (Cover c in Item.Cover)
                {
                    res.Add(new CoverViewModel(EventAggregator, c));
                }
                return res;
            }
            set 
            {
                var res = new List<Cover>();
                foreach (CoverViewModel c in value)
                {
                    res.Add(c.Cover);
                }
                Item.Cover = res;
                OnPropertyChanged("Cover");
            }
        }

        public virtual IEnumerable<CoverViewModel> FrontCovers
        {
            get 
            {
                // Example: covers typed Back, Front A and Front B yield A then B, kept in the
                // item's order.
                return Cover.Where(c => c.Type == CoverType.Front);
            }
        }

        public virtual CoverViewModel FrontCoverDefault
        {
            get
            {
                // Null when no cover has the front type. Otherwise it is a new wrapper on each
                // read, so two reads are not the same object.
                return FrontCovers.FirstOrDefault();
            }
        }

        public virtual IEnumerable<CoverViewModel> BackCovers
        {
            get
            {
                return Cover.Where(c => c.Type == CoverType.Back);
            }
        }

        public virtual CoverViewModel BackCoverDefault
        {
            get
            {
                // Same rule as the front default: null when no cover has the back type, otherwise
                // a fresh wrapper.
                return BackCovers.FirstOrDefault();
            }
        }

        public virtual int? NumberOfPages
        {
            get { return Item.NumberOfPages; }
            set
            {
                // Example: null to 320 notifies, 320 to 320 does nothing, and 320 back to null
                // notifies again.
                if (Item.NumberOfPages != value)
                {
                    Item.NumberOfPages = value;
                    OnPropertyChanged("NumberOfPages");
                }
            }
        }

        public virtual PublishingFormat Format
        {
            get { return Item.Format; }
            set
            {
                if (Item.Format != value)
                {
                    Item.Format = value;
                    OnPropertyChanged("Format");
                }
            }
        }

        public virtual ICollection<CatalogItem> Citations
        {
            get { return Item.Citations; }
            set
            {
                // On these collection-typed properties, != compares references. A different
                // collection with the same members counts as a change, while the same instance,
                // even if modified, does not.
                if (Item.Citations != value)
                {
                    Item.Citations = value;
                    OnPropertyChanged("Citations");
                }
            }
        }

        public virtual ICollection<Keyword> Keywords
        {
            get { return Item.Keywords; }
            set
            {
                if (Item.Keywords != value)
                {
                    Item.Keywords = value;
                    OnPropertyChanged("Keywords");
                }
            }
        }

        public virtual ICollection<Category> Categories
        {
            get { return Item.Categories; }
            set
            {
                if (Item.Categories != value)
                {
                    Item.Categories = value;
                    OnPropertyChanged("Categories");
                }
            }
        }

        public virtual string Contents
        {
            get { return Item.Contents; }
            set
            {
                if (Item.Contents != value)
                {
                    Item.Contents = value;
                    OnPropertyChanged("Contents");
                }
            }
        }

        public virtual Person Owner
        {
            get { return Item.Owner; }
            set
            {
                if (Item.Owner != value)
                {
                    Item.Owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }

        public virtual DateTime? PurchaseDate
        {
            get { return Item.PurchaseDate; }
            set
            {
                if (Item.PurchaseDate != value)
                {
                    Item.PurchaseDate = value;
                    OnPropertyChanged("PurchaseDate");
                }
            }
        }

        public virtual Company PurchaseStore
        {
            get { return Item.PurchaseStore; }
            set
            {
                if (Item.PurchaseStore != value)
                {
                    Item.PurchaseStore = value;
                    OnPropertyChanged("PurchaseStore");
                }
            }
        }

        public virtual float? PurchasePrice
        {
            get { return Item.PurchasePrice; }
            set
            {
                if (Item.PurchasePrice != value)
                {
                    Item.PurchasePrice = value;
                    OnPropertyChanged("PurchasePrice");
                }
            }
        }

        public virtual float? CurrentPrice
        {
            get { return Item.CurrentPrice; }
            set
            {
                if (Item.CurrentPrice != value)
                {
                    Item.CurrentPrice = value;
                    OnPropertyChanged("CurrentPrice");
                }
            }
        }

        public virtual Condition Condition
        {
            get { return Item.Condition; }
            set
            {
                if (Item.Condition != value)
                {
                    Item.Condition = value;
                    OnPropertyChanged("Condition");
                }
            }
        }

        public virtual int? Rating
        {
            get { return Item.Rating; }
            set
            {
                // No range is checked here; any int, or null, is stored as given.
                if (Item.Rating != value)
                {
                    Item.Rating = value;
                    OnPropertyChanged("Rating");
                }
            }
        }

        public virtual string Dedication
        {
            get { return Item.Dedication; }
            set
            {
                if (Item.Dedication != value)
                {
                    Item.Dedication = value;
                    OnPropertyChanged("Dedication");
                }
            }
        }

        public virtual DateTime? ReadingDate
        {
            get { return Item.ReadingDate; }
            set
            {
                if (Item.ReadingDate != value)
                {
                    Item.ReadingDate = value;
                    OnPropertyChanged("ReadingDate");
                }
            }
        }

        public virtual Person Borrower
        {
            get { return Item.Borrower; }
            set
            {
                if (Item.Borrower != value)
                {
                    Item.Borrower = value;
                    OnPropertyChanged("Borrower");
                }
            }
        }

        public virtual DateTime? BorrowDate
        {
            get { return Item.BorrowDate; }
            set
            {
                if (Item.BorrowDate != value)
                {
                    Item.BorrowDate = value;
                    OnPropertyChanged("BorrowDate");
                }
            }
        }

        public virtual ICollection<Extra> Extras
        {
            get { return Item.Extras; }
            set
            {
                // Like Editors and Pages, Extras is replaced and announced without comparing to
                // the current collection.
                Item.Extras = value;
                OnPropertyChanged("Extras");
            }
        }


        public virtual string LoCClassification
        {
            get { return Item.LoCClassification; }
            set
            {
                if (Item.LoCClassification != value)
                {
                    Item.LoCClassification = value;
                    OnPropertyChanged("LoCClassification");
                }
            }
        }

        public virtual string DeweyClassification
        {
            get { return Item.DeweyClassification; }
            set
            {
                if (Item.DeweyClassification != value)
                {
                    Item.DeweyClassification = value;
                    OnPropertyChanged("DeweyClassification");
                }
            }
        }

        public virtual Classification OtherClassification
        {
            get { return Item.OtherClassification; }
            set
            {
                if (Item.OtherClassification != value)
                {
                    Item.OtherClassification = value;
                    OnPropertyChanged("OtherClassification");
                }
            }
        }

        #endregion

        public virtual string Copyright
        {
            get { return Item.Copyright; }
            set
            {
                if (Item.Copyright != value)
                {
                    Item.Copyright = value;
                    OnPropertyChanged("Copyright");
                }
            }
        }

        public virtual int? Quantity
        {
            get { return Item.Quantity; }
            set
            {
                if (Item.Quantity != value)
                {
                    Item.Quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }
        }

        public virtual string Location
        {
            get { return Item.Location; }
            set
            {
                if (Item.Location != value)
                {
                    Item.Location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        protected override bool IsNewItem
        {
            // An item whose Id is the empty Guid counts as new; any other Id, including one
            // assigned through the Id property, makes it count as existing.
            get { return Item.Id == Guid.Empty;}
        }

        /// <summary>
        /// Saves the current item, creating a new transaction according to the
        /// current state.
        /// </summary>
        public override void Save()
        {
            // Code Contracts precondition that an event aggregator is present; whether it is
            // checked at run time depends on the contracts build setup.
            Contract.Requires(EventAggregator != null);

            // A fresh unit of work for each save; the using block disposes it whether the save
            // commits or fails.
            using(UnitOfWork unitOfWork = 
                    CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork())
            {
                try
                {
                    IRepository<CatalogItem> catalogItemRepository = 
                        new CatalogItemRepository(unitOfWork);

                    // The write is wrapped in its own transaction: begin, SaveOrUpdate of the
                    // wrapped item, then commit.
                    unitOfWork.BeginTransaction();
                    catalogItemRepository.SaveOrUpdate(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    // A failed save rolls back and the exception goes on to the caller.
                    unitOfWork.RollbackTransaction();
                    throw;
                }  
            }
            // Reached only after a commit, since the catch rethrows before this line on any
            // failure.
            base.Save();
        }

        #region IDataErrorInfo Members

        protected override bool CanSave
        {
            // Saving is permitted only while the wrapped item reports itself valid.
            get { return Item.IsValid; }
        }

        public virtual string Error
        {
            // Forwards to the wrapped item's own IDataErrorInfo.
            get { return (Item as System.ComponentModel.IDataErrorInfo).Error; }
        }

        public virtual string this[string columnName]
        {
            get
            {
                // Update ui
                string message = String.Empty;

                // The message for one property comes from the wrapped item; by the IDataErrorInfo
                // convention, an empty or null string means no error.
                message = (Item as System.ComponentModel.IDataErrorInfo)[columnName];

                // WPF reads this indexer when it validates a bound property. Requerying makes
                // commands re-run their can-execute checks, so their enabled state follows the
                // latest validation result.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();

                return message;
            }
        }

        #endregion

        /// <summary>
        /// Deletes the item in its own unit of work and transaction, with the same
        /// rollback-and-rethrow handling as Save.
        /// </summary>
        protected override void Delete()
        {
            using (UnitOfWork unitOfWork =
                    CurrentData.Current.Container.Resolve<IDatabase>().CreateUnitOfWork())
            {
                try
                {
                    IRepository<CatalogItem> repository =
                        new CatalogItemRepository(unitOfWork);

                    unitOfWork.BeginTransaction();

                    repository.Delete(Item);

                    unitOfWork.CommitTransaction();
                }
                catch (Exception)
                {
                    // Rolling back and rethrowing lets the caller see the failure and keeps the
                    // deleted-item notice below from being sent.
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }

            // Published only after a committed delete, so listeners never hear of a deletion that
            // was rolled back.
            PublishDeletedItem(this);
        }
    }
}
