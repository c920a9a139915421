/*
 * Declares add, remove and update operations for Condition objects.
 */
namespace DataStore.Domain
{
    public interface IConditionRepository
    {
        void Add(Condition condition);

        void Remove(Condition condition);

        void Update(Condition condition);
    }
}
