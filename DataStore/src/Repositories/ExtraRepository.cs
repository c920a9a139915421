/*
 * Provides the IRepository operations for Extra items through the session of a shared UnitOfWork,
 * which every member fetches when it runs. No member flushes or commits, so the caller that owns
 * the session decides when writes land.
 */
using System.Collections.Generic;
using System.Linq;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class ExtraRepository : IRepository<Extra>
    {
        #region privates

        private readonly UnitOfWork _unitOfWork;

        #endregion

        #region Constructors
        public ExtraRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        #endregion

        #region IRepository implementation

        public void Delete(Extra entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void Save(Extra entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        /// <summary>
        /// Inserts when the entity is transient and updates otherwise, then returns the same
        /// instance so a caller can use it in an expression.
        /// </summary>
        public Extra SaveOrUpdate(Extra entity)
        {
            var session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Extra extra)
        {
            var session = _unitOfWork.Session;
            session.Update(extra);
        }

        public IEnumerable<Extra> All
        {
            // ToList executes immediately and loads the full table.
            get { return _unitOfWork.Session.Query<Extra>().ToList(); }
        }

        public Extra Get(object id)
        {
            return _unitOfWork.Session.Get<Extra>(id);
        }

        public void DeleteAll()
        {
            // Deletes in bulk in the database without loading the entities.
            _unitOfWork.Session.Query<Extra>().Delete();
        }

        public bool Exists(Extra entity)
        {
            // Existence is judged by Id alone, so an unsaved Extra with an empty Id matches only a
            // stored row whose Id is also empty.
            return _unitOfWork.Session.Query<Extra>().Any(item => item.Id == entity.Id);
        }

        public bool IsEmpty
        {
            get { return !_unitOfWork.Session.Query<Extra>().Any(); }
        }

        public int Count(Extra entity)
        {
            return _unitOfWork.Session.Query<Extra>().Count(item => item.Id == entity.Id);
        }

        public int CountAll()
        {
            return _unitOfWork.Session.Query<Extra>().Count();
        }

        #endregion
    }
}
