/*
 * Runs the repositories against a bookshelf that the constructor creates before every test. Writes
 * go through InTransaction, which opens a unit of work, begins a transaction, runs the action and
 * commits. Reads go through Read, which returns what a separate unit of work produced. Entities
 * therefore pass from one unit of work into the next after the first is disposed. The tests cover
 * a whole book life cycle, editing publishers, formats and conditions, equality of entities loaded
 * in different units, author lookup by full name and the order of languages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Xunit;

namespace BookCataloger.Tests
{
    /// <summary>Saves, edits and deletes as the view models do: each step in its own unit of work and transaction.</summary>
    public class RepositoryTests
    {
        /// <summary>
        /// xUnit runs this constructor before each test, so the lookups by text below (Paperback,
        /// Fiction, favorite and so on) rely on the default data of a new bookshelf; the file name
        /// CreateNew returns is not kept.
        /// </summary>
        public RepositoryTests()
        {
            Bookshelf.CreateNew();
        }

        /// <summary>
        /// If work throws, CommitTransaction is skipped and the using block still disposes the
        /// unit, so what becomes of the open transaction is left to UnitOfWork.Dispose.
        /// </summary>
        private static void InTransaction(Action<UnitOfWork> work)
        {
            using (UnitOfWork unit = Bookshelf.Database.CreateUnitOfWork())
            {
                unit.BeginTransaction();
                work(unit);
                unit.CommitTransaction();
            }
        }

        /// <summary>
        /// The value is produced inside the using block, before the unit is disposed; the caller
        /// receives it after that unit is gone.
        /// </summary>
        private static T Read<T>(Func<UnitOfWork, T> read)
        {
            using (UnitOfWork unit = Bookshelf.Database.CreateUnitOfWork())
            {
                return read(unit);
            }
        }

        [Fact]
        public void BookIsSavedListedEditedAndDeleted()
        {
            // The publisher is new, so it is saved in its own transaction before the book refers
            // to it; the format, language, country, category and keyword are read from the default
            // data.
            var publisher = new Company { Name = "Ace Books" };
            InTransaction(unit => new CompanyRepository(unit).Save(publisher));
            var format = Read(unit => new PublishingFormatRepository(unit).All.First(f => f.Text == "Paperback"));
            var language = Read(unit => new LanguageRepository(unit).All.First(l => l.Name == "English"));
            var country = Read(unit => new CountryRepository(unit).All.First(c => c.Code == "US"));
            var category = Read(unit => new CategoryRepository(unit).All.First(c => c.Text == "Fiction"));
            var keyword = Read(unit => new KeywordRepository(unit).All.First(k => k.Text == "favorite"));

            // Authors, the link and the cover are new objects handed over only through the book,
            // so the later checks show that saving the book stores them too.
            var book = new Book
            {
                Title = "Dune", ISBN = "9780441013593", Publisher = publisher, Format = format,
                Language = language, Country = country,
                Authors = new List<Author> { new Author { FirstName = "Frank", LastName = "Herbert" }, new Author { FirstName = "Brian", LastName = "Herbert" } },
                Categories = new List<Category> { category },
                Keywords = new List<Keyword> { keyword },
                Links = new List<Link> { new WebPageLink { Uri = new Uri("http://example.org/dune"), Location = LinkType.Online } },
                Cover = new List<Cover> { new Cover { Type = CoverType.Front, Path = new Link { Uri = new Uri("file:///covers/dune.jpg"), Location = LinkType.Local } } },
            };
            InTransaction(unit => new BookRepository(unit).SaveOrUpdate(book));

            Book stored;
            using (UnitOfWork unit = Bookshelf.Database.CreateUnitOfWork())
            {
                // The book is the only entry the catalog item list gives back, so Single fails if
                // anything else was stored as an item.
                Assert.Equal("Dune", new CatalogItemRepository(unit).All.Single().Title);
                stored = new BookRepository(unit).All.Single();
                Assert.Equal(new[] { "Brian", "Frank" }, stored.Authors.Select(a => a.FirstName).OrderBy(n => n));
                // Four values are joined into one string to check them in one assert; the category
                // text is lowered because the default category is Fiction, so the expected text
                // starts with fiction.
                Assert.Equal("fiction|favorite|http://example.org/dune|file:///covers/dune.jpg",
                    string.Join("|", stored.Categories.Single().Text.ToLowerInvariant(), stored.Keywords.Single().Text,
                        stored.Links.Single().Uri, stored.Cover.Single().Path.Uri));
            }
            // These checks run after the unit of work above is disposed, on the book and the
            // entities it refers to.
            Assert.Equal("9780441013593", stored.ISBN);
            Assert.Equal(new[] { "Ace Books", "Paperback", "English", "US" },
                new[] { stored.Publisher.Name, stored.Format.Text, stored.Language.Name, stored.Country.Code });

            // stored came from a unit of work that is already disposed, so this edit hands a book
            // from a closed unit to SaveOrUpdate in a new one.
            stored.Title = "Dune Messiah";
            InTransaction(unit => new BookRepository(unit).SaveOrUpdate(stored));
            Assert.Equal("Dune Messiah", Read(unit => new BookRepository(unit).GetByTitle("Dune Messiah").Single().Title));

            // After the delete, the two authors, the publisher and both keywords (book and
            // favorite) remain, so deleting a book removes neither its authors nor the entities it
            // shares.
            InTransaction(unit => new BookRepository(unit).Delete(stored));
            Assert.Empty(Read(unit => new CatalogItemRepository(unit).All));
            Assert.Equal(2, Read(unit => new AuthorRepository(unit).All.Count()));
            Assert.Equal("Ace Books", Read(unit => new CompanyRepository(unit).All.Single().Name));
            Assert.Equal(2, Read(unit => new KeywordRepository(unit).All.Count()));
        }

        [Fact]
        public void PublishersFormatsAndConditionsAreAddedEditedAndDeleted()
        {
            // The three objects are edited after the first unit of work closed and passed again as
            // the same instances; the company goes through Save the first time and SaveOrUpdate
            // for the edit.
            var publisher = new Company { Name = "Gollancz" };
            var format = new PublishingFormat { Text = "Ebook" };
            var condition = new Condition { Text = "Mint", Percentage = 100 };
            InTransaction(unit =>
            {
                new CompanyRepository(unit).Save(publisher);
                new PublishingFormatRepository(unit).SaveOrUpdate(format);
                new ConditionRepository(unit).SaveOrUpdate(condition);
            });
            publisher.Name = "Orion";
            format.Text = "E-book";
            condition.Text = "Fine";
            InTransaction(unit =>
            {
                new CompanyRepository(unit).SaveOrUpdate(publisher);
                new PublishingFormatRepository(unit).SaveOrUpdate(format);
                new ConditionRepository(unit).SaveOrUpdate(condition);
            });
            // Single and Empty below hold because a new bookshelf has no companies and no
            // conditions of its own.
            Assert.Equal("Orion", Read(unit => new CompanyRepository(unit).All.Single().Name));
            Assert.Contains("E-book", Read(unit => new PublishingFormatRepository(unit).All.Select(f => f.Text).ToList()));
            Assert.Equal("Fine", Read(unit => new ConditionRepository(unit).All.Single().Text));

            InTransaction(unit =>
            {
                new CompanyRepository(unit).Delete(publisher);
                new PublishingFormatRepository(unit).Delete(format);
                new ConditionRepository(unit).Delete(condition);
            });
            Assert.Empty(Read(unit => new CompanyRepository(unit).All));
            // Removing Ebook leaves only the two default formats, sorted as Hardcover then
            // Paperback.
            Assert.Equal(new[] { "Hardcover", "Paperback" }, Read(unit => new PublishingFormatRepository(unit).All.Select(f => f.Text).OrderBy(t => t).ToList()));
            Assert.Empty(Read(unit => new ConditionRepository(unit).All));
        }

        [Fact]
        public void EditedBooksDictionaryValuesMatchTheListsLoadedApartButNewAuthorsStayDistinct()
        {
            var publisher = new Company { Name = "Chilton" };
            var store = new Company { Name = "Corner Shop" };
            var owner = new Person { FirstName = "Ann", LastName = "Lee" };
            var condition = new Condition { Text = "Fine" };
            InTransaction(unit =>
            {
                new CompanyRepository(unit).Save(publisher);
                new CompanyRepository(unit).Save(store);
                new PersonRepository(unit).SaveOrUpdate(owner);
                new ConditionRepository(unit).SaveOrUpdate(condition);
            });
            var book = new Book
            {
                Title = "Dune", Publisher = publisher, PurchaseStore = store, Owner = owner, Condition = condition,
                Language = Read(unit => new LanguageRepository(unit).All.First(l => l.Name == "English")),
                Country = Read(unit => new CountryRepository(unit).All.First(c => c.Code == "US")),
            };
            InTransaction(unit => new BookRepository(unit).SaveOrUpdate(book));

            // Edit loads the book in one unit of work and each combo its list in another.
            Book stored = Read(unit => new BookRepository(unit).Get(book.Id));
            var companies = Read(unit => new CompanyRepository(unit).All.ToList());
            Assert.Contains(stored.Publisher, companies);
            Assert.Contains(stored.PurchaseStore, companies);
            Assert.Contains(stored.Owner, Read(unit => new PersonRepository(unit).All.ToList()));
            Assert.Contains(stored.Condition, Read(unit => new ConditionRepository(unit).All.ToList()));
            Assert.Contains(stored.Language, Read(unit => new LanguageRepository(unit).All.ToList()));
            Assert.Contains(stored.Country, Read(unit => new CountryRepository(unit).All.ToList()));
            // Two unsaved authors with the same last name are not equal, so Equals does not
            // compare names; new authors stay distinct.
            Assert.NotEqual(new Author { LastName = "Herbert" }, new Author { LastName = "Herbert" });
        }

        [Fact]
        public void KnownAuthorIsFoundByNameAndUnknownIsNot()
        {
            // Exists matches the whole name: the same first, middle and last name is found, while
            // the same person without the middle name K. is not.
            InTransaction(unit => new AuthorRepository(unit).SaveOrUpdate(new Author { FirstName = "Ursula", MiddleName = "K.", LastName = "Le Guin" }));
            using (UnitOfWork unit = Bookshelf.Database.CreateUnitOfWork())
            {
                var repository = new AuthorRepository(unit);
                var known = new Author { FirstName = "Ursula", MiddleName = "K.", LastName = "Le Guin" };
                Assert.True(repository.Exists(known));
                // The saved author has an Id other than Guid.Empty, so saving gave it an
                // identifier.
                Assert.NotEqual(Guid.Empty, repository.GetAuthors(known).Single().Id);
                Assert.False(repository.Exists(new Author { FirstName = "Ursula", LastName = "Le Guin" }));
            }
        }

        [Fact]
        public void LanguagesAreListedByName()
        {
            var names = Read(unit => new LanguageRepository(unit).All.Select(l => l.Name).ToList());
            // The list must already be in ordinal order, which sorts by character code; for
            // example, any name starting with an uppercase letter comes before one starting with a
            // lowercase letter.
            Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), names);
        }
    }
}
