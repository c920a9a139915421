namespace DataStore.Repositories
{
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Generic Repository interface
    /// </summary>
    /// <typeparam name="T">Entity type</typeparam>
    [ContractClass(typeof(IRepositoryContract<>))]
    public interface IRepository<T>
        where T : class
    {
        /// <summary>
        /// Gets the element that has the specified id
        /// </summary>
        /// <param name="id">The entity unique identifier</param>
        /// <returns>The <see cref="T"/> with this <param name="id"></param></returns>
        T Get(object id);

        /// <summary>
        /// Delete the entity
        /// </summary>
        /// <param name="entity">The entity</param>
        void Delete(T entity);

        /// <summary>
        /// Deletes all entities
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Save the entity in the database
        /// </summary>
        /// <param name="entity">The entity</param>
        void Save(T entity);
        
        /// <summary>
        /// Save or update the entity
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <returns>Update or stored entity depending on if the entity existed in the database or not</returns>
        T SaveOrUpdate(T entity);

        /// <summary>
        /// Update the entity with the same unique identifier
        /// </summary>
        /// <param name="entity">The entity</param>
        void Update(T entity);

        /// <summary>
        /// Gets all the entities
        /// </summary>
        IEnumerable<T> All { get; }

        /// <summary>
        /// Returns true if the entity exists, false otherwise
        /// </summary>
        /// <param name="entity">The Entity</param>
        /// <returns>True if the entity is exists, false otherwise</returns>
        bool Exists(T entity);

        /// <summary>
        /// Gets true if the is empty, false otherwise
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets the projection of the number of rows in bounds.
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <returns>The number of entities</returns>
        int Count(T entity);

        /// <summary>
        /// Gets the projection of the number of all rows. 
        /// </summary>
        int CountAll();
    }
}
