/*
 * Add, remove and update operations for CompanyType objects, without any lookup member.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;

    public interface ICompanyTypeRepository
    {
        void Add(CompanyType companyType);

        void Remove(CompanyType companyType);

        void Update(CompanyType companyType);
    }
}
