/*
 * Declares add, remove and update operations for Company objects.
 */
namespace DataStore.Domain
{
    public interface ICompanyRepository
    {
        void Add(Company company);

        void Remove(Company company);

        void Update(Company company);
    }
}
