/*
 * Persists Language entities through the NHibernate session held by a shared UnitOfWork, and reads
 * them back sorted by name. Writes pass the entity straight to the session after a non-null check
 * and reach the database on flush. The All property runs a LINQ query through NHibernate.Linq on
 * the same session, so it sees rows already flushed by other repositories using that UnitOfWork.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using NHibernate.Linq;

namespace DataStore.Repositories {
    using Domain;

    public class LanguageRepository: IRepository<Language> {
        // The class field.
        private readonly UnitOfWork _unitOfWork;
        
        /// <summary>
        /// Class constructor.
        /// </summary>
        public LanguageRepository(UnitOfWork unitOfWork) {
            // Only the unit of work is stored, and each method fetches its current Session when it
            // runs.
            _unitOfWork = unitOfWork;
        }
        
        #region IRepository implementation

        public Language Get(object id) {
            Contract.Requires(id != null, "id != null");
            
            throw new NotImplementedException();
        }

        public void Delete(Language entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            session.Delete(entity);
        }

        public void DeleteAll() {
            throw new NotImplementedException();
        }

        public void Save(Language entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            // The id should be a persistent key. 
            session.Save(entity); //Persist.
        }

        public Language SaveOrUpdate(Language entity) {
            Contract.Requires(entity != null, "entity != null");

            var session = _unitOfWork.Session;
            
            session.SaveOrUpdate(entity);

            return entity;
        }

        /// <summary>
        /// Update reattaches a detached Language. NHibernate raises an error if the session already
        /// holds a different instance with the same identifier.
        /// </summary>
        public void Update(Language language) {
            Contract.Requires(language != null, "entity != null");

            var session = _unitOfWork.Session;
            
            session.Update(language);
        }

        public IEnumerable<Language> All {
            get {
                var session = _unitOfWork.Session;
                
                // NHibernate translates the query to SQL with an ORDER BY on Name, and ToList runs
                // it at once. Each read of All therefore queries the database and returns a
                // materialized list, which is empty when there are no rows.
                return session.Query<Language>().OrderBy(language => language.Name).ToList();
            }
        }

        public bool Exists(Language entity) {
            Contract.Requires(entity != null, "entity != null");
            
            throw new NotImplementedException();
        }

        public bool IsEmpty {
            get { throw new NotImplementedException(); }
        }

        public int Count(Language entity) {
            Contract.Requires(entity != null, "entity != null");
            
            throw new NotImplementedException();
        }

        public int CountAll() {
            throw new NotImplementedException();
        }

        #endregion
    } // class
} // ns
