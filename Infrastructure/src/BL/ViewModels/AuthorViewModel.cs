/*
 * Adapts an Author domain object to the person view-model members. Each overridden property reads
 * or writes the wrapped Author and raises PropertyChanged for its own name only. Both constructors
 * store the same Author reference the base receives, and Item and Author both return it. Save
 * writes the author in one transaction, and IsNewItem treats an empty Guid Id as not yet stored.
 */
using System;
using Microsoft.Practices.Composite.Presentation.Commands;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using BL;
using System.ComponentModel;


namespace BL.ViewModels
{
    public class AuthorViewModel : PersonViewModel
    {
        private Author _author;

        public AuthorViewModel(Author author) : base(author)
        {
            Initialize(author);
        }

        public AuthorViewModel(IEventAggregator eventAggregator, Author author) :
            base(eventAggregator, author)
        {
            Initialize(author);
        }

        /// <summary>
        /// Shared by both constructors so each one keeps the same wrapped reference. Every property
        /// below dereferences it, so a null author surfaces on the first property access.
        /// </summary>
        private void Initialize(Author author)
        {
            _author = author;
        }

        public Author Item => _author;

        public override Guid Id
        {
            get { return _author.Id; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _author.Id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Joins Title, FirstName and LastName with single spaces and leaves MiddleName out. For
        /// example, Dr, Jane and Doe give "Dr Jane Doe", and a null Title gives " Jane Doe", since
        /// string.Format writes null as empty. The name-part setters do not raise PropertyChanged
        /// for Name.
        /// </summary>
        public override string Name { get { return string.Format("{0} {1} {2}", Title, FirstName, LastName); } }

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

        /// <summary>
        /// An Id of Guid.Empty counts as new. Saving does not change Id here unless the repository
        /// assigns one on the wrapped object.
        /// </summary>
        protected override bool IsNewItem { get { return _author.Id == Guid.Empty; } }

        /// <summary>
        /// The unit of work is disposed when the save ends. Updated is raised only after a successful
        /// commit; on failure the rollback runs and the exception propagates.
        /// </summary>
        public override void Save()
        {
            // The database is resolved from the container on each save, and a fresh unit of work
            // is opened for this one transaction.
            IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

            var uow = database.CreateUnitOfWork();
            var repository = new AuthorRepository(uow);
            try
            {
                uow.BeginTransaction();
                repository.SaveOrUpdate(_author);
                uow.CommitTransaction();
            }
            catch
            {
                uow.RollbackTransaction();
                throw;
            }
            finally
            {
                uow.Dispose();
            }
            OnUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Always true, so saving is never blocked by validation in this class.
        /// </summary>
        protected override bool CanSave { get { return true; } }

        public Author Author
        {
            get { return _author; }
        }
    }
}
