/*
 * Stores and queries Person entities through the session of the UnitOfWork passed to the
 * constructor, in the same way CoverRepository does for covers. The write methods hand the entity
 * to that session without starting or committing a transaction, so the caller's unit of work
 * decides when changes are written. Reads go through NHibernate LINQ on the same session.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using DataStore.Domain;
using NHibernate;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class PersonRepository : IRepository<Person>
    {
        /// <summary>
        /// The unit of work is kept rather than its session, so each call reads Session at that
        /// moment.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public PersonRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Person Get(object id)
        {
            Contract.Requires(id != null);

            throw new System.NotImplementedException();
        }
        
        public void Delete(Person entity)
        {
            Contract.Requires(entity != null);

            ISession session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new System.NotImplementedException();
        }

        public void Save( Person entity )
        {
            Contract.Requires(entity != null);

            ISession session = _unitOfWork.Session;
            session.Save( entity );
        }

        /// <summary>
        /// Returns the instance it was given; whether it is inserted or updated is decided by the
        /// session.
        /// </summary>
        public Person SaveOrUpdate(Person entity)
        {
            Contract.Requires(entity != null);

            ISession session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Person person)
        {
            Contract.Requires(person != null);

            ISession session = _unitOfWork.Session;
            session.Update( person );
        }

        public IEnumerable<Person> All
        {
            get {
                ISession session = _unitOfWork.Session;
                // Every Person is loaded into a list at the moment of the read, and each access
                // runs the query again.
                return session.Query<Person>().ToList();
            }
        }

        public bool Exists(Person entity)
        {
            Contract.Requires(entity != null);

            throw new System.NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new System.NotImplementedException(); }
        }

        public int Count(Person entity)
        {
            Contract.Requires(entity != null);

            throw new System.NotImplementedException();
        }

        public int CountAll()
        {
            throw new System.NotImplementedException();
        }

    }
}
