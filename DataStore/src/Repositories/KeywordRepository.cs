/*
 * Saves, updates and deletes keywords through the NHibernate session of the UnitOfWork given at
 * construction. All lists every stored keyword. Writes stay queued in the session until it flushes
 * or the unit of work commits. Arguments carry non-null Code Contracts preconditions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class KeywordRepository : IRepository<Keyword>
    {
        /// <summary>
        /// This repository never closes the unit of work, so its lifetime belongs to the caller.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public KeywordRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Keyword Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(Keyword entity)
        {
            Contract.Requires(entity != null);

            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Keyword entity)
        {
            Contract.Requires(entity != null);

            // Save queues an insert and gives the keyword its identifier, while SaveOrUpdate below
            // also accepts keywords that are already stored.
            _unitOfWork.Session.Save(entity);
        }

        public Keyword SaveOrUpdate(Keyword entity)
        {
            Contract.Requires(entity != null);

            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(Keyword keyword)
        {
            Contract.Requires(keyword != null);

            // The keyword is attached to this session, and its state is written when the session
            // flushes.
            _unitOfWork.Session.Update(keyword);
        }

        public IEnumerable<Keyword> All
        {
            // The whole table is read into a list here, so a large table is loaded at once.
            get { return _unitOfWork.Session.Query<Keyword>().ToList(); }
        }

        public bool Exists(Keyword entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Keyword entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }
    }
}
