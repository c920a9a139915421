/*
 * Gives Company entities the IRepository operations by forwarding each call to the NHibernate
 * session held by the injected UnitOfWork, which is read fresh on every call. Writes are only
 * handed to that session; nothing here flushes or commits them.
 */
using System.Collections.Generic;
using System.Linq;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class CompanyRepository : IRepository<Company>
    {
        #region privates

        private readonly UnitOfWork _unitOfWork;

        #endregion

        #region Constructors
        public CompanyRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        #endregion

        #region IRepository implementation

        public void Delete(Company entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void Save(Company entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        /// <summary>
        /// Returns its argument after NHibernate picks an insert for a transient entity or an
        /// update for a detached one.
        /// </summary>
        public Company SaveOrUpdate(Company entity)
        {
            var session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Company company)
        {
            var session = _unitOfWork.Session;
            session.Update(company);
        }

        public IEnumerable<Company> All
        {
            get
            {
                var session = _unitOfWork.Session;
                return session.Query<Company>().ToList();
            }
        }

        public Company Get(object id)
        {
            // Get returns null when no row has that id.
            return _unitOfWork.Session.Get<Company>(id);
        }

        public void DeleteAll()
        {
            // Executes as a bulk delete straight in the database, without loading each Company
            // first.
            _unitOfWork.Session.Query<Company>().Delete();
        }

        public bool Exists(Company entity)
        {
            return _unitOfWork.Session.Query<Company>().Any(item => item.Id == entity.Id);
        }

        public bool IsEmpty
        {
            get { return !_unitOfWork.Session.Query<Company>().Any(); }
        }

        public int Count(Company entity)
        {
            // Counts rows by Id only; the argument's other property values play no part.
            return _unitOfWork.Session.Query<Company>().Count(item => item.Id == entity.Id);
        }

        public int CountAll()
        {
            return _unitOfWork.Session.Query<Company>().Count();
        }

        #endregion
    }
}
