/*
 * Stores and queries Editor entities by passing each call to the session that the shared
 * UnitOfWork exposes. Each method reads Session afresh instead of caching it, so the repository
 * always uses whatever session the unit of work holds at call time. Save, Update and Delete only
 * hand entities to that session, while the query members run against the database when they are
 * called.
 */
using System.Collections.Generic;
using System.Linq;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    /// <summary>
    /// Delegates to the unit of work's session; no flushing, transaction or validation happens
    /// here.
    /// </summary>
    public class EditorRepository : IRepository<Editor>
    {
        #region privates

        private readonly UnitOfWork _unitOfWork;

        #endregion

        #region Constructors
        public EditorRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        #endregion

        #region IRepository implementation

        public void Delete(Editor entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void Save(Editor entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        /// <summary>
        /// Returns its argument unchanged, so callers can chain on it after insert or update.
        /// </summary>
        public Editor SaveOrUpdate(Editor entity)
        {
            var session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Editor editor)
        {
            var session = _unitOfWork.Session;
            session.Update(editor);
        }

        public IEnumerable<Editor> All
        {
            // ToList runs the query at once, inside the current session, instead of returning a
            // deferred query that might run after the session is gone.
            get { return _unitOfWork.Session.Query<Editor>().ToList(); }
        }

        public Editor Get(object id)
        {
            return _unitOfWork.Session.Get<Editor>(id);
        }

        public void DeleteAll()
        {
            // Runs as a bulk delete through NHibernate LINQ rather than loading each editor and
            // deleting it.
            _unitOfWork.Session.Query<Editor>().Delete();
        }

        public bool Exists(Editor entity)
        {
            // Matches on Id alone, so the other fields of the passed editor play no part.
            return _unitOfWork.Session.Query<Editor>().Any(item => item.Id == entity.Id);
        }

        public bool IsEmpty
        {
            get { return !_unitOfWork.Session.Query<Editor>().Any(); }
        }

        public int Count(Editor entity)
        {
            return _unitOfWork.Session.Query<Editor>().Count(item => item.Id == entity.Id);
        }

        public int CountAll()
        {
            return _unitOfWork.Session.Query<Editor>().Count();
        }

        #endregion
    }
}
