/*
 * Code Contracts class linked to IPropertiesRepository. Each explicit member only returns a
 * default value or does nothing, and none makes Contract calls, so it adds no conditions to the
 * interface.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;

    [ContractClassFor(typeof(IPropertiesRepository))]
    sealed class IPropertiesRepositoryContract : IPropertiesRepository
    {
        string IPropertiesRepository.Path
        {
            get
            {
                return default(string);
            }
            set
            {
            }
        }

        void IPropertiesRepository.Init()
        {
        }

        Properties IPropertiesRepository.Current
        {
            get
            {
                return default(Properties);
            }
            set
            {
            }
        }
    }
}
