/*
 * Add, remove and update operations for Category objects, plus All for reading the stored
 * categories.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;
    using System.Collections.Generic;

    public interface ICategoryRepository
    {
        void Add(Category category);

        void Remove(Category category);

        void Update(Category category);

        ICollection<Category> All { get; }
    }
}
