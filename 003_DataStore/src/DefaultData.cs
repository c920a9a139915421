using DataStore.Domain;
using DataStore.Repositories;

namespace DataStore
{
    /// <summary>
    /// Seeds starter lookup rows; nothing checks for existing entries, so running it twice on the
    /// same database adds every entry again.
    /// </summary>
    public static class DefaultData
    {
        /// <summary>
        /// Each step builds its own repository on path; a failure in one step stops the later ones
        /// but leaves earlier rows saved.
        /// </summary>
        public static void Write(string path)
        {
            WriteCategories(path);
            WriteKeywords(path);
            WritePublishingFormat(path);
        }

        public static void WriteCategories(string path)
        {
            Category[] categories = {
                new Category() { Text = "Fiction" },
                new Category() { Text = "Technical" }
            };

            var repo = new CategoryRepository(path);

            // Entries are added one at a time, in array order.
            foreach (var cat in categories)
                repo.Add(cat);
        }
        public static void WriteKeywords(string path)
        {
            Keyword[] words = {
                new Keyword() { Text = "book" },
                new Keyword() { Text = "favorite" }
            };

            var repo = new KeywordRepository(path);

            foreach (var w in words)
                repo.Add(w);
        }
        public static void WritePublishingFormat(string path)
        {
            PublishingFormat[] formats = {
                new PublishingFormat() { Text = "Paperback" },
                new PublishingFormat() { Text = "Hardcover" }
            };

            var repo = new PublishingFormatRepository(path);

            foreach (var f in formats)
                repo.Add(f);
        }
    }
}
