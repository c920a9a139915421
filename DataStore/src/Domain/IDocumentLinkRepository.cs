/*
 * Declares add, remove and update operations for DocumentLink objects.
 */
namespace DataStore.Domain
{
    public interface IDocumentLinkRepository
    {
        void Add(DocumentLink documentLink);

        void Remove(DocumentLink documentLink);

        void Update(DocumentLink documentLink);
    }
}
