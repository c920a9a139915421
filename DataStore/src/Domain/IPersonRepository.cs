/*
 * Add, remove and update operations for Person objects, plus All for reading them.
 */
namespace DataStore.Domain
{
    using System.Collections.Generic;

    public interface IPersonRepository
    {
        void Add(Person person);

        void Remove(Person person);

        void Update(Person person);

        ICollection<Person> All { get; }
    }
}
