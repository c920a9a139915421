/*
 * Editor is a Person subtype that adds nothing; its constructor is empty.
 */
namespace DataStore.Domain
{
    public class Editor : Person
    {
        public Editor()
        {
            
        }
    }
}
