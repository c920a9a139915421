/*
 * Manages the Properties record through the UnitOfWork's NHibernate session. Init inserts a blank
 * record and flushes at once. Current then reads back the first record that a LINQ query finds. It
 * writes changes by attaching the given instance for update.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using DataStore.Domain;
using NHibernate.Linq;

namespace DataStore.Repositories
{
    using Properties = DataStore.Domain.Properties;

    public class PropertiesRepository : IRepository<Properties>
    {
        private readonly UnitOfWork _unitOfWork;

        public PropertiesRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void Init()
        {
            // The new record starts with a null Title.
            _unitOfWork.Session.Save(new Properties());
            // Flushing here sends the INSERT right away, so a later query through this session
            // finds the row.
            _unitOfWork.Flush();
        }

        public Properties Current
        {
            // FirstOrDefault gives null when no record exists, for example before Init has run;
            // with several records, which comes first is up to the database, because the query
            // sets no order.
            get { return _unitOfWork.Session.Query<Properties>().FirstOrDefault(); }
            // Attaches the given instance for update; its changes are written at the next flush,
            // not here.
            set { _unitOfWork.Session.Update(value); }
        }

        public Properties Get(object id)
        {
            Contract.Requires(id != null);
            return _unitOfWork.Session.Query<Properties>().FirstOrDefault();
        }

        public void Delete(Properties entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void Save(Properties entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public Properties SaveOrUpdate(Properties entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public void Update(Properties entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public IEnumerable<Properties> All
        {
            get { throw new NotImplementedException(); }
        }

        public bool Exists(Properties entity)
        {
            Contract.Requires(entity != null);
            throw new NotImplementedException();
        }

        public bool IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        public int Count(Properties entity)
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
