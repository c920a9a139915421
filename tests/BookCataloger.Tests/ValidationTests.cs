/*
 * Checks two validation paths on Book: its own IsValid, Error and indexer, and NHibernate
 * Validator's ValidatorEngine, which reads the rules declared on the class. The two agree on an
 * empty title. They differ on Quantity, where zero fails the book's own check but passes the
 * engine. The engine's Rating check accepts 10 and rejects 11.
 */
using DataStore.Domain;
using NHibernate.Validator.Engine;
using Xunit;

namespace BookCataloger.Tests
{
    /// <summary>The rules the book dialog's Save rests on (CanSave and NewBook's validator).</summary>
    public class ValidationTests
    {
        [Fact]
        public void BookWithoutTitleIsInvalidForBothChecks()
        {
            var book = new Book { Title = "" };
            Assert.False(book.IsValid);
            // Error holds each failing message followed by a newline; with only the title empty,
            // it is that single line.
            Assert.Equal("Title can't be empty\n", book.Error);
            Assert.False(new ValidatorEngine().IsValid(book));
            book.Title = "Dune";
            Assert.True(book.IsValid);
            Assert.True(new ValidatorEngine().IsValid(book));
        }

        [Fact]
        public void BookRejectsMalformedIsbnAndAcceptsIsbn13()
        {
            var book = new Book { Title = "Dune", ISBN = "12345" };
            // The indexer gives the message for one property by name, here ISBN.
            Assert.Equal("ISBN not in proper format.", book["ISBN"]);
            book.ISBN = "9780441013593";
            Assert.True(book.IsValid);
        }

        [Fact]
        public void QuantityOfZeroFailsTheIndexerButPassesMin()
        {
            var book = new Book { Title = "Dune", Quantity = 0 };
            Assert.False(book.IsValid);
            // Quantity 0 fails IsValid yet passes the engine, while -1 fails the engine, so the
            // engine's lowest allowed quantity is 0 and the book's own check asks for more.
            Assert.True(new ValidatorEngine().IsValid(book));
            book.Quantity = -1;
            Assert.False(new ValidatorEngine().IsValid(book));
        }

        [Fact]
        public void NumberOfPagesOfZeroIsReported()
        {
            var book = new Book { Title = "Dune", NumberOfPages = 0 };
            // A page count of 0 gives a message from the indexer and makes IsValid false; 896
            // clears both.
            Assert.Equal("Number of pages must be greater then 0", book["NumberOfPages"]);
            Assert.False(book.IsValid);
            book.NumberOfPages = 896;
            Assert.True(book.IsValid);
        }

        [Fact]
        public void RatingOutsideItsRangeIsInvalid()
        {
            var book = new Book { Title = "Dune", Rating = 10 };
            Assert.True(new ValidatorEngine().IsValid(book));
            book.Rating = 11;
            Assert.False(new ValidatorEngine().IsValid(book));
        }
    }
}
