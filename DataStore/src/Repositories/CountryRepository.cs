/*
 * Country repository built on the NHibernate session of the UnitOfWork passed in. Delete, Save,
 * SaveOrUpdate and Update check their argument with Code Contracts and then forward it to the
 * matching session call, and All runs a LINQ query and copies the result into a list. No method
 * here flushes or commits, so the changes reach the database only when whoever owns the session
 * flushes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics.Contracts;

using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class CountryRepository : IRepository<Country>
    {
        /// <summary>
        /// The session is read through this field on every call, so each call uses whatever session
        /// the unit of work exposes at that moment.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public CountryRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Country Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(Country entity)
        {
            Contract.Requires(entity != null);

            // The session schedules the delete, and the SQL runs at flush.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Country entity)
        {
            Contract.Requires(entity != null);

            // Makes a transient entity persistent, and the INSERT may wait until flush.
            _unitOfWork.Session.Save(entity);
        }

        public Country SaveOrUpdate(Country entity)
        {
            Contract.Requires(entity != null);

            // NHibernate inserts a transient entity or reattaches a detached one, and the same
            // instance is returned so calls can be chained.
            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(Country country)
        {
            Contract.Requires(country != null, "entity != null");

            // Reattaches a detached instance, and NHibernate throws if the session already holds a
            // different instance with the same id.
            _unitOfWork.Session.Update(country);
        }

        public IEnumerable<Country> All
        {
            // ToList runs the query at once, so enumerating the result later does not need the
            // session.
            get { return _unitOfWork.Session.Query<Country>().ToList(); }
        }

        public bool Exists(Country entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Country entity)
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
