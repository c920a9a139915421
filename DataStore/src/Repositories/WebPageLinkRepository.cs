/*
 * Persists WebPageLink entities through the NHibernate session held by a UnitOfWork. Get, Delete,
 * Save, SaveOrUpdate and Update each read that session at call time and pass the entity straight
 * to it. Nothing here flushes or commits, so their effects reach the database only through the
 * unit of work. Listing, counting, existence checks and DeleteAll throw NotImplementedException.
 */
namespace DataStore.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    using DataStore.Domain;

    public class WebPageLinkRepository : IRepository<WebPageLink>
    {
        #region Fields

        /// <summary>
        /// Only the unit of work is kept; its Session is read on each call rather than cached here.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        #endregion

        #region Constructors and Destructors

        public WebPageLinkRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        #endregion

        #region Properties

        public IEnumerable<WebPageLink> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region Public Methods

        public WebPageLink Get(object id)
        {
            Contract.Requires(id != null);

            var session = _unitOfWork.Session;
            // Get returns null when no row has this id, and that null goes back to the caller.
            var entity = session.Get<WebPageLink>(id);
            return entity;
        }

        public void Delete(WebPageLink entity)
        {
            Contract.Requires(entity != null);

            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(WebPageLink entity)
        {
            Contract.Requires(entity != null);

            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        public WebPageLink SaveOrUpdate(WebPageLink entity)
        {
            Contract.Requires(entity != null);

            var session = _unitOfWork.Session;
            // NHibernate chooses insert or update from the entity's identifier state; the same
            // instance is returned.
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(WebPageLink entity)
        {
            Contract.Requires(entity != null);

            var session = _unitOfWork.Session;
            // Update attaches a detached entity, and NHibernate throws if the session already
            // holds another instance with this id.
            session.Update(entity);
        }

        public bool Exists(WebPageLink entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public int Count(WebPageLink entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
