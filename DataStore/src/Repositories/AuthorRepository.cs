/*
 * Stores, loads and queries Author entities by handing each call to the NHibernate session exposed
 * by a shared UnitOfWork. Each method reads _unitOfWork.Session at the moment it runs, so the
 * repository has to be built with the UnitOfWork constructor before any call. Queries go through
 * NHibernate's LINQ provider and run at once through ToList or Count. Name lookups compare first,
 * middle and last name together.
 */
using NHibernate.Linq;
using DataStore.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataStore.Repositories
{
    public class AuthorRepository : IRepository<Author>
    {
        /// <summary>
        /// Supplies the session for every operation; it stays null when only the parameterless
        /// constructor is used.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public AuthorRepository()
        {

        }

        /// <summary>
        /// Chains to the empty parameterless constructor, then keeps the caller's unit of work.
        /// </summary>
        public AuthorRepository(UnitOfWork unitOfWork)
            : this()
        {
            _unitOfWork = unitOfWork;
        }

        public Author Get(object id)
        {
            var session = _unitOfWork.Session;
            return session.Get<Author>(id);
        }

        public void Delete(Author entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Author entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        public Author SaveOrUpdate(Author entity)
        {
            var session = _unitOfWork.Session;
            // NHibernate chooses between insert and update from the entity's identifier. The same
            // instance is handed back so callers can keep using it.
            session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(Author entity)
        {
            var session = _unitOfWork.Session;
            session.Update(entity);
        }

        public IEnumerable<Author> All
        {
            get
            {
                var session = _unitOfWork.Session;
                // ToList runs the query each time the property is read, so every access queries
                // the database again.
                return session.Query<Author>().ToList();
            }
        }

        public ICollection<Author> GetAuthors(Author author)
        {
            // All three name parts must match exactly. Different authors who share a full name are
            // all returned, so the list can hold several entries, or none.
            var collection =
                _unitOfWork.Session.Query<Author>()
                    .Where(a => a.FirstName == author.FirstName &&
                             a.MiddleName == author.MiddleName &&
                             a.LastName == author.LastName)
                    .ToList();

            return collection;
        }

        /// <summary>
        /// Checks whether the specified author exists by the first, middle &amp; last name.
        /// </summary>
        /// <param name="author">The author</param>
        /// <returns><c>true</c> if it exists; <c>false</c> otherwise.</returns>
        public bool Exists(Author author)
        {
            var session = _unitOfWork.Session;
            // Uses the same three-part name match as GetAuthors. Count becomes a database count,
            // so no Author rows are loaded just to test existence.
            var count =
                session.Query<Author>()
                    .Count(a => a.FirstName == author.FirstName &&
                                a.MiddleName == author.MiddleName &&
                                a.LastName == author.LastName);
            var exists = count > 0;

            return exists;
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Author entity)
        {
            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }
    }
}
