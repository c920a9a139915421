/*
 * Persists SoundLink entities by forwarding them to the NHibernate session exposed by a shared
 * UnitOfWork. Each writing method rejects a null entity through Contract.Requires, then calls the
 * matching session operation. The statements are issued when that session flushes, together with
 * changes made by other repositories on the same UnitOfWork.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace DataStore.Repositories {
    using Domain;
    
    public class SoundLinkRepository: IRepository<SoundLink> {
        // The class field.
        private readonly UnitOfWork _unitOfWork;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public SoundLinkRepository(UnitOfWork unitOfWork) {
            _unitOfWork = unitOfWork;
        }

        #region IRepository interface implementation

        public SoundLink Get(object id) {
            Contract.Requires(id != null, "id != null");
            
            throw new NotImplementedException();
        }

        public void Delete(SoundLink entity) {
            Contract.Requires(entity != null, "entity != null");
            
            var session = _unitOfWork.Session;
            
            // Delete schedules removal of the row. The entity must be in the session or attachable
            // to it, and the DELETE runs on flush.
            session.Delete(entity);
        }

        public void DeleteAll() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Save marks the link as new, so NHibernate assigns its identifier and queues an INSERT.
        /// </summary>
        public void Save(SoundLink entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            // The id should be a persistent key. 
            session.Save(entity); //Persist.
        }

        public SoundLink SaveOrUpdate(SoundLink entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(SoundLink entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            // Update attaches a detached link for an UPDATE on flush. It fails if the session
            // already tracks another instance with the same identifier.
            session.Update(entity);
        }

        public IEnumerable<SoundLink> All {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(SoundLink entity) {
            Contract.Requires(entity != null, "entity != null");
            
            throw new NotImplementedException();
        }

        public bool IsEmpty {
            get { throw new NotImplementedException(); }
        }

        public int Count(SoundLink entity) {
            Contract.Requires(entity != null, "entity != null");
            
            throw new NotImplementedException();
        }

        public int CountAll() {
            throw new NotImplementedException();
        }

        #endregion
    } // class
} // ns
