/*
 * Creates a new bookshelf file, then drops the database factories and reopens that file to check
 * its seeded data. The data checked is a properties record, the Fiction and Technical categories,
 * the book and favorite keywords, the Hardcover and Paperback formats, more than two hundred
 * countries with Poland under code PL, and English among the languages.
 */
using System.IO;
using System.Linq;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Xunit;

namespace BookCataloger.Tests
{
    public class BookshelfTests
    {
        [Fact]
        public void NewBookshelfHasDefaultDataAndOpensAgainWithItsProperties()
        {
            string fileName = Bookshelf.CreateNew();
            Assert.True(File.Exists(fileName));

            // Opened again as MainWindow.OpenBookshelf does, after the factories are dropped.
            Bookshelf.Database.Reset();
            Bookshelf.Database.ChangeDatabase(fileName);
            using (UnitOfWork unit = Bookshelf.Database.CreateUnitOfWork())
            {
                Assert.NotNull(new PropertiesRepository(unit).Current);
                Assert.Equal(new[] { "Fiction", "Technical" }, new CategoryRepository(unit).All.Select(c => c.Text).OrderBy(t => t));
                // Keywords and formats are fetched with ToList before OrderBy, so the sorting runs
                // in memory over the fetched texts and the comparison with the expected arrays
                // does not depend on the order the query returns.
                Assert.Equal(new[] { "book", "favorite" }, unit.Session.Query<Keyword>().Select(k => k.Text).ToList().OrderBy(t => t));
                Assert.Equal(new[] { "Hardcover", "Paperback" }, unit.Session.Query<PublishingFormat>().Select(f => f.Text).ToList().OrderBy(t => t));
                var countries = unit.Session.Query<Country>().ToList();
                Assert.True(countries.Count > 200);
                var poland = countries.Single(c => c.Code == "PL");
                Assert.Equal("Poland", poland.Name);
                Assert.Contains("English", new LanguageRepository(unit).All.Select(l => l.Name));
            }
        }
    }
}
