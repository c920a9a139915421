/*
 * Persists CompanyType entities through the NHibernate session that a shared UnitOfWork exposes.
 * Each writing method checks its argument with Contract.Requires, reads the session and hands the
 * entity to it. The repository owns no session of its own, so inserts, updates and deletes reach
 * the database only when that session flushes. Work done through other repositories on the same
 * UnitOfWork goes into the same session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace DataStore.Repositories {
    using Domain;

    public class CompanyTypeRepository: IRepository<CompanyType> {
        // The class field.
        private readonly UnitOfWork _unitOfWork;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public CompanyTypeRepository(UnitOfWork unitOfWork) {
            // The unit of work is kept rather than its session, so each call reads the Session
            // property as it stands at the time of that call.
            _unitOfWork = unitOfWork;
        }
        
        #region IRepository interface implementation

        public CompanyType Get(object id) {
            Contract.Requires(id != null, "id != null");
            
            throw new NotImplementedException();
        }

        public void Delete(CompanyType entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            session.Delete(entity);
        }

        public void DeleteAll() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Save treats the entity as new: NHibernate assigns or takes its identifier and schedules
        /// an INSERT.
        /// </summary>
        public void Save(CompanyType entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            // The id should be a persistent key. 
            session.Save(entity); //Persist.
        }

        public CompanyType SaveOrUpdate(CompanyType entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            // SaveOrUpdate lets NHibernate choose between insert and update from the entity's
            // identifier. The same instance is returned so callers can keep using it.
            session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(CompanyType companyType) {
            Contract.Requires(companyType != null, "entity != null");

            var session = _unitOfWork.Session;
            
            session.Update(companyType);
        }

        public IEnumerable<CompanyType> All {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(CompanyType entity) {
            Contract.Requires(entity != null, "entity != null");
            
            throw new NotImplementedException();
        }

        public bool IsEmpty {
            get { throw new NotImplementedException(); }
        }

        public int Count(CompanyType entity) {
            Contract.Requires(entity != null, "entity != null");
            
            throw new NotImplementedException();
        }

        public int CountAll() {
            throw new NotImplementedException();
        }

        #endregion
    } // class
} // ns
