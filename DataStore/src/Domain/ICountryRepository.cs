/*
 * Declares add, remove and update operations for Country objects.
 */
namespace DataStore.Domain
{
    public interface ICountryRepository
    {
        void Add(Country country);

        void Remove(Country country);

        void Update(Country country);
    }
}
