/*
 * Writes DegreeType entities through the NHibernate session of the UnitOfWork given to the only
 * constructor. Delete, Save, SaveOrUpdate and Update each read the session at call time and pass
 * the entity straight to it, so the change is recorded by whichever session the unit of work
 * exposes at that moment.
 */
using DataStore.Domain;
using System;
using System.Collections.Generic;

namespace DataStore.Repositories
{
    public class DegreeTypeRepository : IRepository<DegreeType>
    {
        /// <summary>
        /// The sole source of the session; it is set once in the constructor.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public DegreeTypeRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public DegreeType Get(object id)
        {
            throw new NotImplementedException();
        }

        public void Delete(DegreeType entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(DegreeType entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        public DegreeType SaveOrUpdate(DegreeType entity)
        {
            var session = _unitOfWork.Session;
            // NHibernate decides between insert and update from the identifier. The same instance
            // is returned to the caller.
            session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(DegreeType degreeType)
        {
            var session = _unitOfWork.Session;
            session.Update(degreeType);
        }

        public IEnumerable<DegreeType> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(DegreeType entity)
        {
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(DegreeType entity)
        {
            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }
    }
}
