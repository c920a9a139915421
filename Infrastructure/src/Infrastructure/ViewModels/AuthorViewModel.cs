/*
 * A person view model for an Author that keeps its own typed reference in _author. It overrides
 * the person properties to read and write that entity. Unlike AddressViewModel, each setter raises
 * PropertyChanged on every assignment, even when the value is unchanged. Save writes the author in
 * a unit-of-work transaction, then raises Updated and publishes AuthorSavedEvent with the saved
 * entity.
 */
using System;
using System.Diagnostics.Contracts;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Infrastructure.Events;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
    public class AuthorViewModel : PersonViewModel
    {
        Author _author;
        public AuthorViewModel(Author author) : base(author)
        {
            Initialize(author);
        }

        public AuthorViewModel(IEventAggregator eventAggregator, Author author) : base(eventAggregator, author)
        {
            Initialize(author);
        }

        private void Initialize(Author author)
        {
            _author = author;
        }

        /// <summary>
        /// Hides the base Item with the typed Author. Code that holds a PersonViewModel reference
        /// gets the base member instead.
        /// </summary>
        public new Author Item
        {
            get { return _author; }
        }

        #region Author properties


        public override Guid Id
        {
            get { return _author.Id; }
            set { _author.Id = value; OnPropertyChanged("Id"); }
        }

        public override string Name
        {
            get
            {
                // MiddleName is left out. For example, Title "Dr", FirstName "Jo" and LastName
                // "Lee" give "Dr Jo Lee". A null Title formats as empty and leaves a leading
                // space, as in " Jo Lee".
                return string.Format("{0} {1} {2}", this.Title, this.FirstName, this.LastName);
            }
        }

        public override string FirstName
        {
            get { return _author.FirstName; }
            set { _author.FirstName = value; OnPropertyChanged("FirstName"); }
        }

        public override string MiddleName
        {
            get { return _author.MiddleName; }
            set { _author.MiddleName = value; OnPropertyChanged("MiddleName"); }
        }

        public override string LastName
        {
            get { return _author.LastName; }
            set { _author.LastName = value; OnPropertyChanged("LastName"); }
        }

        public override string Position
        {
            get { return _author.Position; }
            set { _author.Position = value; OnPropertyChanged("Position"); }
        }

        public override string Title
        {
            get { return _author.Title; }
            set { _author.Title = value; OnPropertyChanged("Title"); }
        }

        protected override bool IsNewItem
        {
            // An author counts as new while its Id is still Guid.Empty.
            get { return _author.Id == Guid.Empty; }
        }

        public override void Save()
        {
            // The publish at the end needs the event aggregator, so an instance built with the
            // single-argument constructor must have one before Save is called.
            Contract.Requires(EventAggregator != null);
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();
            using (UnitOfWork unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    IRepository<Author> repository = new AuthorRepository(unitOfWork);
                    unitOfWork.BeginTransaction();
                    repository.SaveOrUpdate(_author);
                    // The commit comes before the notifications, so listeners see an author that
                    // is already stored. Any exception rolls back, is rethrown, and the using
                    // block then disposes the unit of work.
                    unitOfWork.CommitTransaction();
                    OnUpdated(this, EventArgs.Empty);
                    this.EventAggregator.GetEvent<AuthorSavedEvent>().Publish(Item);
                }
                catch
                {
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }
        }

        #endregion


        /// <summary>
        /// Returns the same instance as Item.
        /// </summary>
        public Author Author
        {
            get
            {
                return _author;
            }
        }
    }
}
