/*
 * Stores and removes Journal entities through the session that belongs to the constructor's
 * UnitOfWork. Each writing method first states a non-null precondition on its argument and then
 * makes one session call. Flushing and transactions stay with the unit of work, so every
 * repository sharing it adds to the same set of pending changes.
 */
using System;
using System.Collections.Generic;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class JournalRepository : IRepository<Journal>
    {
        private readonly UnitOfWork _unitOfWork;

        public JournalRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        
        public Journal Get(object id)
        {
            System.Diagnostics.Contracts.Contract.Requires(id != null);
            throw new NotImplementedException();
        }

        public void Delete(Journal entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            // The row is removed only when the session flushes.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Journal entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            // The journal becomes persistent and gets its identifier; the INSERT may be sent only
            // on flush.
            _unitOfWork.Session.Save(entity);
        }

        public Journal SaveOrUpdate(Journal entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            _unitOfWork.Session.SaveOrUpdate(entity);
            // Returns the argument itself, not a copy, after the session decided between insert
            // and update.
            return entity;
        }

        public void Update(Journal journal)
        {
            System.Diagnostics.Contracts.Contract.Requires(journal != null);
            // Reattaches a detached journal so its changes are written at the next flush;
            // NHibernate throws if the session already tracks another instance with the same
            // identifier.
            _unitOfWork.Session.Update(journal);
        }

        public IEnumerable<Journal> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(Journal entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Journal entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }
    }
}
