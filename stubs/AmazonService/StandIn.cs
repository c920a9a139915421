// Stand-in for the Product Advertising SOAP service (out of reach here): a small SOAP 1.1 server
// answering ItemSearch and ItemLookup from catalogue.xml and serving the cover images it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace AmazonServiceStandIn
{
    public static class StandIn
    {
        /// <summary>
        /// This stub returns five items per page, whereas the real ItemSearch returns up to ten.
        /// </summary>
        public const int ItemsPerPage = 5;
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://webservices.amazon.com/AWSECommerceService/2011-08-01";
        private static readonly XNamespace Security = "http://security.amazonaws.com/doc/2007-01-01/";

        public static WebApplication Create(string[] args)
        {
            var app = WebApplication.Create(args);
            string folder = AppContext.BaseDirectory;
            XElement catalogue = XElement.Load(Path.Combine(folder, "catalogue.xml"));

            app.MapGet("/images/{file}", (string file) =>
                Results.File(Path.Combine(folder, "covers", Path.GetFileName(file)), "image/png"));
            app.MapPost("/onca/soap", async (HttpRequest request) =>
            {
                XDocument envelope = await XDocument.LoadAsync(request.Body, LoadOptions.None, default);
                XElement operation = envelope.Root.Element(Soap + "Body").Elements().First();
                // Like the real service, answer only signed requests.
                XElement header = envelope.Root.Element(Soap + "Header");
                // Only the presence of the three headers is checked. The real service also
                // verifies the signature and the timestamp.
                if (header == null || new[] { "AWSAccessKeyId", "Timestamp", "Signature" }.Any(n => header.Element(Security + n) == null))
                    return Results.Content(Fault("Request is not signed").ToString(), "text/xml; charset=utf-8", null, 500);
                string imageBase = request.Scheme + "://" + request.Host + "/images/";
                XElement items = operation.Name.LocalName switch
                {
                    "ItemSearch" => Search(catalogue, operation.Element(Ns + "Request"), imageBase),
                    "ItemLookup" => Lookup(catalogue, operation.Element(Ns + "Request"), imageBase),
                    _ => null,
                };
                if (items == null)
                    return Results.Content(Fault("Unsupported operation " + operation.Name.LocalName).ToString(), "text/xml; charset=utf-8", null, 500);
                var body = new XElement(Ns + (operation.Name.LocalName + "Response"), items);
                return Results.Content(new XElement(Soap + "Envelope", new XElement(Soap + "Body", body)).ToString(), "text/xml; charset=utf-8");
            });
            return app;
        }

        /// <summary>Books of the Books index whose title holds every word of the requested title, a page at a time.</summary>
        private static XElement Search(XElement catalogue, XElement request, string imageBase)
        {
            string[] words = ((string)request.Element(Ns + "Title") ?? string.Empty)
                .Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only the Books index is searched. Any other index yields no results here, whereas
            // the real service searches it.
            bool books = (string)request.Element(Ns + "SearchIndex") == "Books";
            List<XElement> found = catalogue.Elements("Book")
                .Where(b => books && words.Length > 0 && words.All(w => ((string)b.Element("Title")).Contains(w, StringComparison.OrdinalIgnoreCase)))
                .ToList();
            int page = int.TryParse((string)request.Element(Ns + "ItemPage"), out int p) && p > 0 ? p : 1;
            int pages = (found.Count + ItemsPerPage - 1) / ItemsPerPage;
            string[] groups = ResponseGroups(request);
            return new XElement(Ns + "Items",
                new XElement(Ns + "TotalResults", found.Count),
                new XElement(Ns + "TotalPages", pages),
                found.Skip((page - 1) * ItemsPerPage).Take(ItemsPerPage).Select(b => ItemOf(b, groups, imageBase)));
        }

        /// <summary>The books whose ASIN is among the requested item ids.</summary>
        private static XElement Lookup(XElement catalogue, XElement request, string imageBase)
        {
            // IdType and Condition are ignored, and every id is matched against the ASIN
            // attribute. The real service reads ItemId according to IdType, such as ISBN or EAN.
            var ids = request.Elements(Ns + "ItemId").Select(e => e.Value).ToList();
            string[] groups = ResponseGroups(request);
            return new XElement(Ns + "Items",
                catalogue.Elements("Book").Where(b => ids.Contains((string)b.Attribute("ASIN"))).Select(b => ItemOf(b, groups, imageBase)));
        }

        private static string[] ResponseGroups(XElement request)
        {
            var groups = request.Elements(Ns + "ResponseGroup").Select(e => e.Value).ToArray();
            return groups.Length == 0 ? new[] { "Small" } : groups;
        }

        private static XElement ItemOf(XElement book, string[] groups, string imageBase)
        {
            var item = new XElement(Ns + "Item", new XElement(Ns + "ASIN", (string)book.Attribute("ASIN")));
            if (groups.Intersect(new[] { "Small", "Medium", "Large", "ItemAttributes" }).Any())
            {
                item.Add(new XElement(Ns + "ItemAttributes",
                    book.Elements("Author").Select(a => new XElement(Ns + "Author", a.Value)),
                    new XElement(Ns + "EAN", (string)book.Attribute("EAN")),
                    new XElement(Ns + "Edition", (string)book.Attribute("Edition")),
                    new XElement(Ns + "NumberOfPages", (string)book.Attribute("Pages")),
                    new XElement(Ns + "PublicationDate", (string)book.Attribute("Published")),
                    new XElement(Ns + "Publisher", (string)book.Attribute("Publisher")),
                    new XElement(Ns + "Title", (string)book.Element("Title"))));
            }
            XElement cover = book.Element("Cover");
            if (cover != null && groups.Intersect(new[] { "Medium", "Large", "Images" }).Any())
            {
                string small = imageBase + (string)cover.Attribute("Small");
                string large = imageBase + (string)cover.Attribute("Large");
                item.Add(new XElement(Ns + "ImageSets", new XElement(Ns + "ImageSet",
                    new XAttribute("Category", "primary"),
                    Image("SmallImage", small), Image("ThumbnailImage", small),
                    Image("MediumImage", large), Image("LargeImage", large))));
            }
            return item;
        }

        private static XElement Image(string name, string url)
        {
            return new XElement(Ns + name, new XElement(Ns + "URL", url));
        }

        private static XElement Fault(string message)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", new XElement(Soap + "Fault",
                new XElement("faultcode", "soap:Client"), new XElement("faultstring", message))));
        }
    }
}
