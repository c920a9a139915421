/*
 * Add, remove and update operations for Classification objects; it declares no lookup or listing
 * member.
 */
namespace DataStore.Domain
{
    using System.Diagnostics.Contracts;

    public interface IClassificationRepository
    {
        void Add(Classification classification);

        void Remove(Classification classification);

        void Update(Classification classification);
    }
}
