/*
 * Declares add, remove and update operations for ImageLink objects.
 */
namespace DataStore.Domain
{
    public interface IImageLinkRepository
    {
        void Add(ImageLink imageLink);

        void Remove(ImageLink imageLink);

        void Update(ImageLink imageLink);
    }
}
