/*
 * Declares add, remove and update operations for WebPageLink objects.
 */
namespace DataStore.Domain
{
    public interface IWebPageLinkRepository
    {
        void Add(WebPageLink webPageLink);

        void Remove(WebPageLink webPageLink);

        void Update(WebPageLink webPageLink);
    }
}
