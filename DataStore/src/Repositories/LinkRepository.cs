/*
 * Link repository over the NHibernate session of the injected UnitOfWork. The write methods
 * validate their argument with Code Contracts and then delegate to the session, and All
 * materialises a LINQ query over Link. Nothing here flushes or commits, so pending work reaches
 * the database when the owner of the session flushes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;

using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    public class LinkRepository : IRepository<Link>
    {
        /// <summary>
        /// The session is taken from this unit of work on each call.
        /// </summary>
        private readonly UnitOfWork _unitOfWork;

        public LinkRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Link Get(object id)
        {
            Contract.Requires(id != null);

            throw new NotImplementedException();
        }

        public void Delete(Link entity)
        {
            Contract.Requires(entity != null);

            // The delete is recorded in the session and executed at flush.
            _unitOfWork.Session.Delete(entity);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Link entity)
        {
            Contract.Requires(entity != null);

            // The entity becomes persistent now, and its INSERT can wait until flush.
            _unitOfWork.Session.Save(entity);
        }

        public Link SaveOrUpdate(Link entity)
        {
            Contract.Requires(entity != null);

            // Chooses insert or update for the entity, and the same reference is returned.
            _unitOfWork.Session.SaveOrUpdate(entity);

            return entity;
        }

        public void Update(Link link)
        {
            Contract.Requires(link != null, "entity != null");

            // Reattaches a detached link, and NHibernate throws when the session already tracks
            // another instance with that id.
            _unitOfWork.Session.Update(link);
        }

        public IEnumerable<Link> All
        {
            // NHibernate LINQ queries are polymorphic, so mapped subtypes such as WebPageLink come
            // back as well; ToList executes the query immediately.
            get { return _unitOfWork.Session.Query<Link>().ToList(); }
        }

        public bool Exists(Link entity)
        {
            Contract.Requires(entity != null);

            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Link entity)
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
