/*
 * Hands Save, Update, SaveOrUpdate and Delete for classifications to the NHibernate session of the
 * UnitOfWork it was built with. None of these calls writes to the database by itself. The work
 * takes effect when the session flushes or the unit of work commits. Members that take an entity
 * or an id state a non-null precondition through Code Contracts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using DataStore.Domain;

namespace DataStore.Repositories
{
    public class ClassificationRepository : IRepository<Classification>
    {
        /// <summary>
        /// Owned by the caller, because this class never closes or disposes the unit of work.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public ClassificationRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Classification Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(Classification entity)
        {
            Contract.Requires(entity != null);

            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Classification entity)
        {
            Contract.Requires(entity != null);

            // NHibernate assigns the identifier and queues an insert, while Update below attaches
            // an instance that already has a stored row.
            _unitOfWork.Session.Save(entity);
        }

        public Classification SaveOrUpdate(Classification entity)
        {
            Contract.Requires(entity != null);

            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(Classification classification)
        {
            Contract.Requires(classification != null);

            // The instance is attached to this session, and its changed state is written when the
            // session flushes.
            _unitOfWork.Session.Update(classification);
        }

        public IEnumerable<Classification> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(Classification entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Classification entity)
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
