namespace DataStore.Domain
{
    /// <summary>
    /// Company storage: add, remove and update only.
    /// </summary>
    public interface ICompanyRepository
    {
        void Add(Company comapny);

        void Remove(Company comapny);

        void Update(Company comapny);
    }
}
