/*
 * Stores and queries Cover entities through the session of the UnitOfWork given to the
 * constructor. Writes are only handed to that session; this class starts and commits no
 * transaction, so the caller's unit of work decides when changes reach the database. Default
 * covers are tracked per item and per cover type through the IsDefault flag, which SetAsDefault
 * moves and GetDefault reads.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using DataStore.Domain;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class CoverRepository : IRepository<Cover>
    {
        /// <summary>
        /// The unit of work is kept rather than its session, so each call uses whatever Session it
        /// holds at that moment.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public CoverRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Cover Get( object id )
        {
            Contract.Requires(id != null);

            throw new System.NotImplementedException();
        }
        
        public void Delete(Cover entity)
        {
            Contract.Requires(entity != null);

            ISession session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new System.NotImplementedException();
        }

        public void Save(Cover entity)
        {
            Contract.Requires(entity != null);

            ISession session = _unitOfWork.Session;
            session.Save(entity);
        }

        public Cover SaveOrUpdate(Cover entity)
        {
            Contract.Requires(entity != null);

            ISession session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Cover cover)
        {
            Contract.Requires(cover != null);

            ISession session = _unitOfWork.Session;
            session.Update(cover);
        }

        public IEnumerable<Cover> All
        {
            get
            {
                ISession session = _unitOfWork.Session;
                // ToList runs the query immediately instead of deferring it until the result is
                // enumerated; each read of All runs a new query.
                return session.Query<Cover>().ToList();
            }
        }

        public bool Exists(Cover entity)
        {
            Contract.Requires(entity != null);

            throw new System.NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new System.NotImplementedException(); }
        }

        public int Count(Cover entity)
        {
            Contract.Requires(entity != null);

            throw new System.NotImplementedException();
        }

        public int CountAll()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Only the Type of cover is used: the result is the first default cover of that type among
        /// item's covers, or null when there is none.
        /// </summary>
        public Cover GetDefault(CatalogItem item, Cover cover)
        {
            ISession session = _unitOfWork.Session;
            return (from def in session.Query<Cover>()
                    where def.IsDefault
                          && item.Cover.Contains( def )
                          && def.Type == cover.Type
                    select def ).FirstOrDefault();
        }

        /// <summary>
        /// Every current default of the same type among item's covers is cleared before cover is
        /// flagged, so those other covers lose the flag. If cover was already the default, it is
        /// cleared in the loop and then set again.
        /// </summary>
        public void SetAsDefault(CatalogItem item, Cover cover)
        {
            ISession session = _unitOfWork.Session;
            var defaults = from def in session.Query<Cover>()
                        where def.IsDefault
                              && item.Cover.Contains(def)
                              && def.Type == cover.Type
                        select def;
            foreach (Cover defaultCover in defaults) {
                defaultCover.IsDefault = false;
                session.Update(defaultCover);
            }

            cover.IsDefault = true;
            session.Update(cover);
        }
    }
}
