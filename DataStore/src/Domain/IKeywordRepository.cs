/*
 * Add, remove and update operations for Keyword objects, plus All for reading the stored keywords.
 */
namespace DataStore.Domain
{
    using System.Collections.Generic;

    public interface IKeywordRepository
    {
        void Add(Keyword keyword);

        void Remove(Keyword keyword);

        void Update(Keyword keyword);

        ICollection<Keyword> All { get; }
    }
}
