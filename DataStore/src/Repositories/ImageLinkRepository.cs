/*
 * ImageLink repository that persists through the NHibernate session held by the injected
 * UnitOfWork. Each write method checks its argument with Code Contracts and hands the entity to
 * the matching session call. Nothing here flushes or commits, so the changes become SQL only when
 * the owner of the session flushes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class ImageLinkRepository : IRepository<ImageLink>
    {
        /// <summary>
        /// Every call reads the session through this field instead of keeping its own copy.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public ImageLinkRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ImageLink Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(ImageLink entity)
        {
            Contract.Requires(entity != null);

            // The removal is queued in the session and is carried out at the next flush.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(ImageLink entity)
        {
            Contract.Requires(entity != null);

            // Save attaches a new ImageLink to the session, and the insert may be deferred until
            // flush.
            _unitOfWork.Session.Save(entity);
        }

        public ImageLink SaveOrUpdate(ImageLink entity)
        {
            Contract.Requires(entity != null);

            // The session inserts a transient instance or updates a detached one, and the argument
            // itself is returned.
            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(ImageLink imageLink)
        {
            Contract.Requires(imageLink != null, "entity != null");

            // A detached ImageLink is reattached, and if the session already has another instance
            // with this id, NHibernate raises an error.
            _unitOfWork.Session.Update(imageLink);
        }

        public IEnumerable<ImageLink> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(ImageLink entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(ImageLink entity)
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
