/*
 * Persists catalog items through the NHibernate session of the UnitOfWork passed to the
 * constructor. Save, Update, SaveOrUpdate and Delete only register work with that session, so rows
 * change when the session flushes or the unit of work commits its transaction. Every member that
 * takes an entity or id states a non-null precondition through Code Contracts. Repositories built
 * on the same UnitOfWork put their writes into one session and one transaction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using DataStore.Domain;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class CatalogItemRepository : IRepository<CatalogItem>
    {
        /// <summary>
        /// The caller keeps ownership of the unit of work, since this class never closes or
        /// disposes it.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public CatalogItemRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public CatalogItem Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(CatalogItem entity)
        {
            Contract.Requires(entity != null);

            // The row is removed when the session flushes, not at this call.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(CatalogItem entity)
        {
            Contract.Requires(entity != null);

            _unitOfWork.Session.Save(entity);
        }

        /// <summary>
        /// NHibernate chooses insert or update from the entity's identifier, and the argument
        /// itself is returned rather than a copy.
        /// </summary>
        public CatalogItem SaveOrUpdate(CatalogItem entity)
        {
            Contract.Requires(entity != null);

            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(CatalogItem catalogItem)
        {
            Contract.Requires(catalogItem != null);

            _unitOfWork.Session.Update(catalogItem);
        }

        public IEnumerable<CatalogItem> All
        {
            get
            {
                // ToList runs the query here, so the caller gets a filled list and not a query
                // that waits until it is enumerated.
                return _unitOfWork.Session.Query<CatalogItem>()
                    .ToList();
            }
        }

        public bool Exists(CatalogItem entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(CatalogItem entity)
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
