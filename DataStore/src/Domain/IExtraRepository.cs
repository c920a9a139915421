/*
 * Declares add, remove and update operations for Extra objects.
 */
namespace DataStore.Domain
{
    public interface IExtraRepository
    {
        void Add(Extra extra);

        void Remove(Extra extra);

        void Update(Extra extra);
    }
}
