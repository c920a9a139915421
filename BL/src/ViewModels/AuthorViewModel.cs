/*
 * Adapts an Author entity to the PersonViewModel interface: each property reads from and writes to
 * the wrapped Author, and raises PropertyChanged after every set, even when the value is
 * unchanged. Save writes the author through an AuthorRepository in one transaction, adding it when
 * its Id is still empty and updating it otherwise; a failure rolls back and rethrows, and only a
 * successful save raises Updated.
 */
using System;
using Microsoft.Practices.Composite.Events;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace BL.ViewModels
{
    /// <summary>
    /// An object that contains the presentation data
    /// for a given author.
    /// </summary>
    public class AuthorViewModel : PersonViewModel
    {
        /// <summary>
        /// Set by Initialize after the base constructor has run; Item and Author both return it.
        /// </summary>
        private Author _author;
        
        #region Construction

        public AuthorViewModel(Author author)
            : base(author)
        {
            Initialize(author);
        }

        public AuthorViewModel(IEventAggregator eventAggregator, Author author)
            : base(eventAggregator, author)
        {
            Initialize(author);
        }

        private void Initialize(Author author)
        {
            _author = author; // we want strongly-typed access to keep track of both
        }

        #endregion

        #region Properties

        public Author Item { get { return _author; } }

        public override Guid Id
        {
            get { return _author.Id; }
            set
            {
                _author.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public override string Name
        {
            // Joins Title, FirstName and LastName with single spaces and leaves out MiddleName;
            // for example "Dr", "Ann", "Lee" gives "Dr Ann Lee", while a null Title gives " Ann
            // Lee". Setting one of the parts raises only that part's name, not "Name".
            get { return String.Format("{0} {1} {2}", Title, FirstName, LastName); }
        }

        public override string FirstName
        {
            get { return _author.FirstName; }
            set
            {
                _author.FirstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        public override string MiddleName
        {
            get { return _author.MiddleName; }
            set
            {
                _author.MiddleName = value;
                OnPropertyChanged("MiddleName");
            }
        }

        public override string LastName
        {
            get { return _author.LastName; }
            set
            {
                _author.LastName = value;
                OnPropertyChanged("LastName");
            }
        }

        public override string Position
        {
            get { return _author.Position; }
            set
            {
                _author.Position = value;
                OnPropertyChanged("Position");
            }
        }

        public override string Title
        {
            get { return _author.Title; }
            set
            {
                _author.Title = value;
                OnPropertyChanged("Title");
            }
        }

        #endregion

        #region DataModel

        protected override bool IsNewItem
        {
            // An empty Id marks an author not yet stored, and this decides between Add and Update
            // in Save.
            get { return _author.Id == Guid.Empty; }
        }

        public override void Save()
        {
            // The unit of work is disposed when the save ends, on either path.
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            UnitOfWork unitOfWork = database.CreateUnitOfWork();
            try
            {
                IAuthorRepository authorRepository = new AuthorRepository(unitOfWork);
                unitOfWork.BeginTransaction();
                if (IsNewItem)
                {
                    authorRepository.Add(_author);
                }
                else
                {
                    authorRepository.Update(_author);
                }
                unitOfWork.CommitTransaction();
            }
            catch
            {
                // Rolls back before the rethrow; the finally block still disposes the unit of work
                // afterwards.
                unitOfWork.RollbackTransaction();
                throw;
            }
            finally
            {
                unitOfWork.Dispose();
            }

            // Skipped when the save throws, so Updated means the commit succeeded.
            OnUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// No validation is done: an author can always be saved.
        /// </summary>
        protected override bool CanSave { get { return true; } }

        #endregion

        public Author Author { get { return _author; } }
    }
}
