/*
 * Keeps Thesis entities in the database through the session of a shared UnitOfWork. Every write is
 * a single session call behind a Code Contracts null precondition, and nothing is flushed here.
 * Because the session is shared, a thesis saved here sits among the same pending changes as other
 * repositories on that unit of work.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using DataStore.Domain;

namespace DataStore.Repositories
{
    public class ThesisRepository : IRepository<Thesis>
    {
        private readonly UnitOfWork _unitOfWork;

        public ThesisRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
       
        public Thesis Get(object id)
        {
            Contract.Requires(id != null);
            throw new NotImplementedException();
        }

        public void Delete(Thesis entity)
        {
            Contract.Requires(entity != null);
            // Deletion takes effect in the database at the next flush.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Thesis entity)
        {
            Contract.Requires(entity != null);
            // Save makes the thesis persistent and assigns its identifier.
            _unitOfWork.Session.Save(entity);
        }

        public Thesis SaveOrUpdate(Thesis entity)
        {
            Contract.Requires(entity != null);
            // An entity without an identifier is inserted, one with an identifier is reattached;
            // the same instance is returned.
            _unitOfWork.Session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Thesis thesis)
        {
            Contract.Requires(thesis != null);
            // Update attaches a detached thesis to this session; another instance with the same
            // identifier already in the session makes NHibernate throw.
            _unitOfWork.Session.Update(thesis);
        }

        public IEnumerable<Thesis> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(Thesis entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Thesis entity)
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
