/*
 * Declares add, remove and update operations for PublishingFormat objects.
 */
namespace DataStore.Domain
{
    public interface IPublishingFormatRepository
    {
        void Add(PublishingFormat format);

        void Remove(PublishingFormat format);

        void Update(PublishingFormat format);
    }
}
