/*
 * Fetches cover image addresses for items and searches the Books index by title, then maps the raw
 * service responses onto domain objects. Each public call builds a new signed client through
 * AmazonService.Create, wraps a single request in an envelope that carries the access key id, and
 * sends it synchronously. SearchParsed calls Search and turns each item in the first result set
 * into an AmazonBook, parsing pages, dates and author names, and copies the paging totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AmazonServices.Amazon;
using DataStore.Domain;

namespace AmazonServices
{
    /// <summary>
    /// Filled by SearchParsed; the paging figures can be set only from inside this assembly.
    /// </summary>
    public class BookSearchResponse
    {
        /// <summary>
        /// Starts as an empty list, so a freshly built response never has null Books.
        /// </summary>
        public List<AmazonBook> Books = new List<AmazonBook>();
        public int TotalPages { get; internal set; }
        public int TotalResults { get; internal set; }
        public int ItemPage { get; internal set; }
    }

    public class Books
    {
        private const string AccessKeyId = Keys.AccessKeyId;
        private const string secretKey = Keys.SecretKey;
        private const string SearchIndex = "Books";

        /// <summary>
        /// Reads only the first image set of the first returned item, so asking for several ASINs
        /// yields covers for one item; returns null when any level of the response is missing.
        /// </summary>
        public AmazonCovers GetImages(string[] ASINs, ResponseGroup responseGroup)
        {
            var amazonService = AmazonService.Create();

            ItemLookupRequest request = new ItemLookupRequest()
            {
                IdType = ItemLookupRequestIdType.ASIN,
                Condition = Condition.All,
                ItemId = ASINs,
            };

            // The group is sent by its enum name, so ResponseGroup.Images sends "Images".
            request.ResponseGroup = new string[] { responseGroup.ToStringName() };


            ItemLookup item = new ItemLookup()
            {
                Request = new ItemLookupRequest[] { request },
                AWSAccessKeyId = AccessKeyId
            };

            var response = amazonService.ItemLookup(item);

            AmazonCovers covers = null;
            if (response != null && response.Items != null
                && response.Items[0].Item != null && response.Items[0].Item[0].ImageSets != null
                && response.Items[0].Item[0].ImageSets[0].ImageSet != null)
            {
                ImageSet set = response.Items[0].Item[0].ImageSets[0].ImageSet[0];
                covers = new AmazonCovers();
                covers.Small = new System.Uri(set.SmallImage.URL);
                covers.Medium = new System.Uri(set.MediumImage.URL);
                covers.Large = new System.Uri(set.LargeImage.URL);
                covers.Thumbnail = new System.Uri(set.ThumbnailImage.URL);
            }
            return covers;
        }

        /// <summary>
        /// Only the title and page go into the request; the raw response is returned unchanged for
        /// callers that need fields SearchParsed drops.
        /// </summary>
        public ItemSearchResponse Search(Book book, int page, ResponseGroup responseGroup)
        {
            var amazonService = AmazonService.Create();

            ItemSearchRequest request = new ItemSearchRequest()
            {
                ItemPage = page.ToString(),
                SearchIndex = SearchIndex,
                Title = book.Title
            };
            request.ResponseGroup = new string[] { responseGroup.ToStringName() };


            ItemSearch item = new ItemSearch()
            {
                Request = new ItemSearchRequest[] { request },
                AWSAccessKeyId = AccessKeyId
            };

            return amazonService.ItemSearch(item);
        }

        public BookSearchResponse SearchParsed(Book book, int page, ResponseGroup responseGroup)
        {
            BookSearchResponse result = new BookSearchResponse();
            var response = Search(book, page, responseGroup);
            // No results give null rather than an empty BookSearchResponse, so callers must check
            // for null.
            if (response == null || response.Items == null || response.Items.Length == 0 ||
                response.Items[0].Item == null)
                return null;
            List<AmazonBook> books = new List<AmazonBook>();
            foreach (var item in response.Items[0].Item)
            {
                // Response groups such as Images send no attribute block; the fields stay unset.
                if (item.ItemAttributes == null)
                    item.ItemAttributes = new ItemAttributes();
                var amazonBook = new AmazonBook() 
                { 
                    Title = item.ItemAttributes.Title,
                    ISBN = item.ItemAttributes.EAN,
                    Edition = item.ItemAttributes.Edition,
                    ASIN = item.ASIN
                };

                // A page count that is missing or not an integer leaves NumberOfPages at its
                // default.
                if (!string.IsNullOrEmpty(item.ItemAttributes.NumberOfPages))
                {
                    int numberOfPages;
                    if (int.TryParse(item.ItemAttributes.NumberOfPages, out numberOfPages))
                    {
                        amazonBook.NumberOfPages = numberOfPages;
                    }
                }

                if (!string.IsNullOrEmpty(item.ItemAttributes.PublicationDate))
                {
                    DateTime publicationDate;
                    // TryParse uses the current culture, so the same date text can parse
                    // differently on other machines; unparsable dates are skipped.
                    if (DateTime.TryParse(item.ItemAttributes.PublicationDate, out publicationDate))
                    {
                        amazonBook.DatePublished = publicationDate;
                    }
                }

                if (item.ItemAttributes.Author != null)
                {
                    List<Author> authors = new List<Author>();
                    foreach(var author in item.ItemAttributes.Author)
                    {
                        // Splits on single spaces: the first part is the first name, the last part
                        // the last name and the parts between the middle name. "Ann Marie Lee"
                        // becomes first name "Ann", middle name "Marie" and last name "Lee".
                        var splittedNames = author.Split(' ');
                        var amazonAuthor = new Author();

                        // A one-word name such as "Plato" sets only FirstName. A double space
                        // leaves an empty part, so "Ann  Lee" gets an empty middle name.
                        if (splittedNames.Length > 0)
                            amazonAuthor.FirstName = splittedNames[0];

                        if (splittedNames.Length > 1)
                            amazonAuthor.LastName = splittedNames[splittedNames.Length - 1];

                        // For "A B C D" the join starts at index 1 and takes 4 - 2 = 2 parts,
                        // giving "B C".
                        if (splittedNames.Length > 2)
                            amazonAuthor.MiddleName = string.Join(" ", splittedNames, 1, splittedNames.Length - 2);

                        authors.Add(amazonAuthor);
                    }

                    // An empty Author array leaves Authors unset instead of assigning an empty
                    // list.
                    if(authors.Count > 0)
                        amazonBook.Authors = authors;
                }

                // A Company is always attached, even when the response has no publisher name.
                amazonBook.Publisher = new Company() { Name = item.ItemAttributes.Publisher };

                books.Add(amazonBook);
            }

            result.Books = books;
            // Echoes the requested page, not a page number read from the response.
            result.ItemPage = page;
            // int.Parse throws on a missing or non-numeric total, unlike the TryParse used for
            // item fields.
            result.TotalPages = int.Parse(response.Items[0].TotalPages);
            result.TotalResults = int.Parse(response.Items[0].TotalResults);
            return result;
        }
    }
}
