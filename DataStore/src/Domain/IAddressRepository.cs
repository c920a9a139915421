/*
 * Declares add, remove and update operations for Address objects.
 */
namespace DataStore.Domain
{
    public interface IAddressRepository
    {
        void Add(Address address);

        void Remove(Address address);

        void Update(Address address);
    }
}
