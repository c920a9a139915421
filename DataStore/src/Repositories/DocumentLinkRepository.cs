/*
 * Writes DocumentLink entities through the NHibernate session of the UnitOfWork passed to the only
 * constructor. Delete, Save, SaveOrUpdate and Update each fetch the session when called and hand
 * the entity directly to it, so the change lands in whichever session the unit of work exposes at
 * that moment.
 */
using DataStore.Domain;
using System;
using System.Collections.Generic;

namespace DataStore.Repositories
{
    public class DocumentLinkRepository : IRepository<DocumentLink>
    {
        /// <summary>
        /// Set once in the constructor; every write reads its Session.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public DocumentLinkRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public DocumentLink Get(object id)
        {
            throw new NotImplementedException();
        }

        public void Delete(DocumentLink entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(DocumentLink entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        public DocumentLink SaveOrUpdate(DocumentLink entity)
        {
            var session = _unitOfWork.Session;
            // NHibernate uses the identifier to choose insert or update. The instance passed in is
            // returned unchanged.
            session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(DocumentLink documentLink)
        {
            var session = _unitOfWork.Session;
            session.Update(documentLink);
        }

        public IEnumerable<DocumentLink> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(DocumentLink entity)
        {
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(DocumentLink entity)
        {
            throw new NotImplementedException();
        }

        public int CountAll()
        {
            throw new NotImplementedException();
        }
    }
}
