/*
 * Declares add, remove and update operations for Editor objects.
 */
namespace DataStore.Domain
{
    public interface IEditorRepository
    {
        void Add(Editor editor);

        void Remove(Editor editor);

        void Update(Editor editor);
    }
}
