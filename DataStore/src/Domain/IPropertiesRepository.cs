/*
 * Declares a Path string, an Init operation and a read-write Current Properties object.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;

    [ContractClass(typeof(IPropertiesRepositoryContract))]
    public interface IPropertiesRepository
    {
        string Path { get; set; }

        void Init();

        Properties Current { get; set; }
    }
}
