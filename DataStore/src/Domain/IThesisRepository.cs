/*
 * Declares add, remove and update operations for Thesis objects.
 */
namespace DataStore.Domain
{
    public interface IThesisRepository
    {
        void Add(Thesis thesis);

        void Remove(Thesis thesis);

        void Update(Thesis thesis);
    }
}
