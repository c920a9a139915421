/*
 * Add, remove and update operations for Language objects, without any lookup member.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;

    public interface ILanguageRepository
    {
        void Add(Language language);

        void Remove(Language language);

        void Update(Language language);
    }
}
