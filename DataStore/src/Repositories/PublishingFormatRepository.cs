/*
 * PublishingFormat repository that forwards writes to the NHibernate session of the injected
 * UnitOfWork after a Code Contracts null check, and reads every row through a LINQ query. Nothing
 * here flushes or commits. Because PublishingFormat compares by Id, the instances returned by
 * separate calls to All still compare equal when their rows match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class PublishingFormatRepository : IRepository<PublishingFormat>
    {
        /// <summary>
        /// Each operation fetches the session through this field, so every repository method works
        /// against the same session the unit of work currently holds.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public PublishingFormatRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public PublishingFormat Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(PublishingFormat entity)
        {
            Contract.Requires(entity != null);

            // The row is deleted when the session flushes, not at this call.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(PublishingFormat entity)
        {
            Contract.Requires(entity != null);

            // Registers a new format with the session, and the insert may be deferred until flush.
            _unitOfWork.Session.Save(entity);
        }

        public PublishingFormat SaveOrUpdate(PublishingFormat entity)
        {
            Contract.Requires(entity != null);

            // The session decides between insert and update, and the instance passed in is
            // returned unchanged.
            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(PublishingFormat format)
        {
            Contract.Requires(format != null, "entity != null");

            // A detached format is reattached, and NHibernate throws if a different instance with
            // the same id is already loaded in the session.
            _unitOfWork.Session.Update(format);
        }

        public IEnumerable<PublishingFormat> All
        {
            // ToList executes the query now and returns a new list on each access.
            get { return _unitOfWork.Session.Query<PublishingFormat>().ToList(); }
        }

        public bool Exists(PublishingFormat entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(PublishingFormat entity)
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
