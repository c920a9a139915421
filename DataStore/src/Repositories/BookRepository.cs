/*
 * Stores, loads and queries Book entities through the NHibernate session taken from a UnitOfWork
 * on each call. Both constructors first ask the Unity container in UnityHelper to resolve
 * IDatabase and ignore the result. Building a repository therefore depends on that resolution
 * succeeding. Reads use NHibernate LINQ and run at once through ToList.
 */
using DataStore.Domain;
using Unity;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataStore.Repositories
{
    public class BookRepository : IRepository<Book>
    {
        private readonly UnitOfWork _unitOfWork;

        public BookRepository()
        {
            UnityHelper.Container.Resolve<IDatabase>();
        }

        /// <summary>
        /// Because of this(), the IDatabase lookup happens before the unit of work is stored.
        /// </summary>
        public BookRepository(UnitOfWork unitOfWork)
            : this()
        {
            _unitOfWork = unitOfWork;
        }

        public Book Get(object id)
        {
            var session = _unitOfWork.Session;
            return session.Get<Book>(id);
        }

        public void Delete(Book entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Book entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        public Book SaveOrUpdate(Book entity)
        {
            var session = _unitOfWork.Session;
            // The insert or update choice follows the entity's identifier. The same instance is
            // returned.
            session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(Book book)
        {
            var session = _unitOfWork.Session;
            session.Update(book);
        }

        public IEnumerable<Book> All
        {
            get
            {
                var session = _unitOfWork.Session;
                // Loads every Book into memory each time the property is read.
                return session.Query<Book>().ToList();
            }
        }

        public bool Exists(Book entity)
        {
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Book entity)
        {
            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }

        public ICollection<Book> GetByTitle(string title)
        {
            var session = _unitOfWork.Session;
            // Exact equality on Title, run as a database query. It returns an empty list when no
            // book matches.
            return session.Query<Book>().Where(book => book.Title == title).ToList();
        }

        public ICollection<Book> GetByAuthor(Person author)
        {
            throw new NotImplementedException();
        }
    }
}
