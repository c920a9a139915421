/*
 * Declares add, remove and update operations for Cover objects.
 */
namespace DataStore.Domain
{
    public interface ICoverRepository
    {
        void Add(Cover cover);

        void Remove(Cover cover);

        void Update(Cover cover);
    }
}
