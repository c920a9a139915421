/*
 * Seeds three lookup sets, categories, keywords and publishing formats, with two fixed text
 * entries each. Each method builds its own repository on the caller's unit of work and saves its
 * entries in array order. The methods share no state and need no set order between them.
 */
using DataStore.Domain;
using DataStore.Repositories;

namespace DataStore
{
    public partial class Database
    {
    public static partial class DefaultData
    {
        public static void WriteCategories(UnitOfWork unitOfWork)
        {
            Category[] categories = {
                new Category() { Text = "Fiction" },
                new Category() { Text = "Technical" }
            };

            // The repository is built on the passed unit of work, not a new one, so these saves
            // share it with the caller.
            var repo = new CategoryRepository(unitOfWork);

            // Saves run in array order, Fiction before Technical.
            foreach (var cat in categories)
                repo.Save(cat);
        }
        public static void WriteKeywords(UnitOfWork unitOfWork)
        {
            Keyword[] words = {
                new Keyword() { Text = "book" },
                new Keyword() { Text = "favorite" }
            };

            var repo = new KeywordRepository(unitOfWork);

            foreach (var w in words)
                repo.Save(w);
        }
        public static void WritePublishingFormat(UnitOfWork unitOfWork)
        {
            PublishingFormat[] formats = {
                new PublishingFormat() { Text = "Paperback" },
                new PublishingFormat() { Text = "Hardcover" }
            };

            var repo = new PublishingFormatRepository(unitOfWork);

            foreach (var f in formats)
                repo.Save(f);
        }
    }
}
}
