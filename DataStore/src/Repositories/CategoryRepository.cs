/*
 * Implements IRepository for Category entities on top of a UnitOfWork's NHibernate session. Each
 * member reads Session at call time and keeps no session of its own. Nothing here flushes or
 * commits, so persisting Save, Update and Delete is left to whoever controls that session.
 */
using System.Collections.Generic;
using System.Linq;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class CategoryRepository : IRepository<Category>
    {
        #region privates

        private readonly UnitOfWork _unitOfWork;

        #endregion

        #region Constructors
        public CategoryRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        #endregion

        #region IRepository implementation

        public void Delete(Category entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void Save(Category entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        /// <summary>
        /// NHibernate inserts a transient entity and updates a detached one. The same instance that
        /// was passed in is returned.
        /// </summary>
        public Category SaveOrUpdate(Category entity)
        {
            var session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Category category)
        {
            var session = _unitOfWork.Session;
            session.Update(category);
        }

        public IEnumerable<Category> All
        {
            get
            {
                var session = _unitOfWork.Session;
                // ToList runs the query at once and loads every Category into memory.
                return session.Query<Category>().ToList();
            }
        }

        public Category Get(object id)
        {
            return _unitOfWork.Session.Get<Category>(id);
        }

        public void DeleteAll()
        {
            // Runs as one bulk delete in the database without loading the entities, and takes
            // effect immediately rather than at flush.
            _unitOfWork.Session.Query<Category>().Delete();
        }

        public bool Exists(Category entity)
        {
            // Only the Id is compared, and a null argument makes the query fail.
            return _unitOfWork.Session.Query<Category>().Any(item => item.Id == entity.Id);
        }

        public bool IsEmpty
        {
            get { return !_unitOfWork.Session.Query<Category>().Any(); }
        }

        public int Count(Category entity)
        {
            return _unitOfWork.Session.Query<Category>().Count(item => item.Id == entity.Id);
        }

        public int CountAll()
        {
            return _unitOfWork.Session.Query<Category>().Count();
        }

        #endregion
    }
}
