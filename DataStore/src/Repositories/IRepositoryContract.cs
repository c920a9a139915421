/*
 * Code Contracts uses this class as the contract class for IRepository<T> and reads the contract
 * calls placed in it for every implementation. The tools read such a class instead of running it,
 * so the bodies only return defaults or throw to let the class compile. Explicit interface
 * implementation keeps these members off the class's own public surface.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace DataStore.Repositories
{
    [ContractClassFor(typeof(IRepository<>))]
    sealed class IRepositoryContract<T> : IRepository<T> where T : class
    {
        T IRepository<T>.Get(object id)
        {
            // A default value is returned only so the method compiles, and no caller receives it.
            return default(T);
        }

        void IRepository<T>.Delete(T entity)
        {
            
        }

        void IRepository<T>.DeleteAll()
        {
            throw new NotImplementedException();
        }

        void IRepository<T>.Save(T entity)
        {
            
        }

        T IRepository<T>.SaveOrUpdate(T entity)
        {
            return default(T);
        }

        void IRepository<T>.Update(T entity)
        {
            
        }

        IEnumerable<T> IRepository<T>.All
        {
            get { throw new NotImplementedException(); }
        }

        bool IRepository<T>.Exists(T entity)
        {
            return false;
        }

        bool IRepository<T>.IsEmpty
        {
            get { throw new NotImplementedException(); }
        }

        int IRepository<T>.Count(T entity)
        {
            return default(int);
        }

        int IRepository<T>.CountAll()
        {
            throw new NotImplementedException();
        }
    }
}
