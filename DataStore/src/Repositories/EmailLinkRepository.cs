/*
 * Persists EmailLink entities by passing each call to the NHibernate session of the UnitOfWork
 * given to the constructor. The repository keeps no state of its own, so repositories built on one
 * UnitOfWork share that session and its pending changes. No method here flushes or commits; that
 * belongs to the unit of work.
 */
using System;
using System.Collections.Generic;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class EmailLinkRepository: IRepository<EmailLink>
    {
        private readonly UnitOfWork _unitOfWork;

        public EmailLinkRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public EmailLink Get(object id)
        {
            System.Diagnostics.Contracts.Contract.Requires(id != null);
            throw new NotImplementedException();
        }

        public void Delete(EmailLink entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            // Schedules the row's removal; the SQL DELETE runs when the session flushes.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(EmailLink entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            // Makes the new instance persistent in this session and gives it an identifier; the
            // insert may wait until a flush.
            _unitOfWork.Session.Save(entity);
        }

        public EmailLink SaveOrUpdate(EmailLink entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            // NHibernate chooses insert or reattach from the entity's identifier, and the same
            // instance is handed back so the caller's reference stays the tracked one.
            _unitOfWork.Session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(EmailLink emailLink)
        {
            System.Diagnostics.Contracts.Contract.Requires(emailLink != null);
            _unitOfWork.Session.Update(emailLink);
        }

        public IEnumerable<EmailLink> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(EmailLink entity)
        {
            System.Diagnostics.Contracts.Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(EmailLink entity)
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
