/*
 * Declares add, remove and update operations for EmailLink objects.
 */
namespace DataStore.Domain
{
    public interface IEmailLinkRepository
    {
        void Add(EmailLink emailLink);

        void Remove(EmailLink emailLink);

        void Update(EmailLink emailLink);
    }
}
