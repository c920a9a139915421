/*
 * Declares add, remove and update operations for Journal objects.
 */
namespace DataStore.Domain
{
    public interface IJournalRepository
    {
        void Add(Journal journal);

        void Remove(Journal journal);

        void Update(Journal journal);
    }
}
