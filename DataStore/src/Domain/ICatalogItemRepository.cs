/*
 * Add, remove and update operations for CatalogItem objects, plus All for reading the stored
 * items.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;
    using System.Collections.Generic;

    public interface ICatalogItemRepository
    {
        void Add(CatalogItem catalogItem);

        void Remove(CatalogItem catalogItem);

        void Update(CatalogItem catalogItem);

        ICollection<CatalogItem> All { get; }
    }
}
