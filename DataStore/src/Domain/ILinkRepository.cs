/*
 * Declares add, remove and update operations for Link objects.
 */
namespace DataStore.Domain
{
    public interface ILinkRepository
    {
        void Add(Link link);

        void Remove(Link link);

        void Update(Link link);
    }
}
