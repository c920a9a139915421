using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using AmazonServices;
using DataStore.Domain;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace BookCataloger.Tests
{
    /// <summary>The web lookup as UpdateDocFromWS calls it, against the stand-in started on a free local port.</summary>
    public class WebLookupTests : IDisposable
    {
        private readonly WebApplication _service;

        public WebLookupTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://127.0.0.1:" + port;
            // StartAsync is awaited synchronously so the service is listening before any test
            // sends a request.
            _service = AmazonServiceStandIn.StandIn.Create(new[] { "--urls", url });
            _service.StartAsync().GetAwaiter().GetResult();
            // EndpointAddress is set through the type, so every later search goes to this instance
            // at the /onca/soap path under its base address.
            AmazonService.EndpointAddress = url + "/onca/soap";
        }

        public void Dispose()
        {
            _service.StopAsync().GetAwaiter().GetResult();
        }

        [Fact]
        public void SearchByTitleIsParsedAndPaged()
        {
            var books = new Books();
            BookSearchResponse first = books.SearchParsed(new Book { Title = "dune" }, 1, ResponseGroup.Medium);
            // Six results at five per page give two pages: page 1 holds five books and page 2
            // holds the sixth.
            Assert.Equal(6, first.TotalResults);
            Assert.Equal(2, first.TotalPages);
            Assert.Equal(5, first.Books.Count);
            AmazonBook dune = first.Books.Single(b => b.Title == "Dune");
            Assert.Equal("9780441013593", dune.ISBN);
            Assert.Equal(896, dune.NumberOfPages);
            Assert.Equal(new DateTime(2005, 8, 2), dune.DatePublished);
            Assert.Equal("Frank Herbert", dune.Authors.Single().FirstName + " " + dune.Authors.Single().LastName);
            Assert.Equal("Ace Books", dune.Publisher.Name);

            // The same search asked for page 2 returns the one remaining book, and ItemPage
            // reports 2.
            BookSearchResponse second = books.SearchParsed(new Book { Title = "dune" }, 2, ResponseGroup.Medium);
            Assert.Equal("Chapterhouse: Dune", second.Books.Single().Title);
            Assert.Equal(2, second.ItemPage);
        }

        [Fact]
        public void AuthorOfThreeNamesKeepsTheLastAsLastName()
        {
            Author author = new Books().SearchParsed(new Book { Title = "Androids" }, 1, ResponseGroup.Medium).Books.Single().Authors.Single();
            // A name of three parts is split into first, middle and last, so Kindred becomes the
            // middle name and Dick the last name.
            Assert.Equal("Philip|Kindred|Dick", author.FirstName + "|" + author.MiddleName + "|" + author.LastName);
        }

        [Fact]
        public void SearchWithTheImagesGroupGivesTheItemsWithoutAttributes()
        {
            AmazonBook book = new Books().SearchParsed(new Book { Title = "Left Hand" }, 1, ResponseGroup.Images).Books.Single();
            Assert.Equal("0441007317", book.ASIN);
            // With ResponseGroup.Images, only the ASIN is filled and attributes such as Title stay
            // null.
            Assert.Null(book.Title);
        }

        [Fact]
        public void SearchThatFindsNothingGivesNull()
        {
            // A search with no match gives null, not an empty response, so a caller must check for
            // null before reading Books.
            Assert.Null(new Books().SearchParsed(new Book { Title = "Necronomicon" }, 1, ResponseGroup.Medium));
        }

        [Fact]
        public void ImagesOfAFoundBookAreServed()
        {
            var books = new Books();
            string asin = books.SearchParsed(new Book { Title = "Left Hand" }, 1, ResponseGroup.Medium).Books.Single().ASIN;
            AmazonCovers covers = books.GetImages(new[] { asin }, ResponseGroup.Images);
            // All four cover sizes point at paths that contain the book's name as written in the
            // URL.
            Assert.All(new[] { covers.Small, covers.Medium, covers.Large, covers.Thumbnail }, uri => Assert.Contains("the-left-hand-of-darkness", uri.AbsolutePath));
            byte[] image = new HttpClient().GetByteArrayAsync(covers.Large).GetAwaiter().GetResult();
            // The Large cover is actually downloaded, and its first bytes match the start of the
            // PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4));
        }
    }
}
