/*
 * Renders one catalog item as a Book source element. Render builds the element in its own
 * XmlDocument and calls each Author's Render, importing the results so they can be attached here.
 * Sources.Render then imports this element in turn.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ExportWordBibModule.SchemaImplementation
{
    public class Source
    {
        private const string ns = Constants.BibliographyNamespace;
        private const string b = Constants.BibliographyPrefix;

        public List<Author> Authors = new List<Author>();

        public string BookTitle { get; set; }

        public XmlNode Render() {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement(b, "Source", ns);

            XmlElement tagElement = doc.CreateElement(b, "Tag", ns);
            // Tag is the title cut to three characters: "Dune" gives "Dun", while "It" stays
            // whole.
            tagElement.InnerText = BookTitle.Length < 3 ? BookTitle : BookTitle.Substring(0, 3);
            element.AppendChild(tagElement);

            XmlElement sourceTypeElement = doc.CreateElement(b, "SourceType", ns);
            sourceTypeElement.InnerText = "Book";
            element.AppendChild(sourceTypeElement);

            XmlElement guidElement = doc.CreateElement(b, "Guid", ns);
            // The doubled braces emit literal braces around a new GUID, so each call to Render
            // yields a different Guid value.
            guidElement.InnerText = $"{{{Guid.NewGuid().ToString()}}}";
            element.AppendChild(guidElement);

            XmlElement lcidElement = doc.CreateElement(b, "LCID", ns);
            lcidElement.InnerText = "0";
            element.AppendChild(lcidElement);

            XmlElement titleElement = doc.CreateElement(b, "Title", ns);
            titleElement.InnerText = BookTitle;
            element.AppendChild(titleElement);

            foreach (var author in Authors) {
                XmlNode authorRender = author.Render();
                // A node built in another XmlDocument must be imported before it can be appended
                // here.
                XmlNode importedAuthor = doc.ImportNode(authorRender, true);
                element.AppendChild(importedAuthor);
            }

            return element;
        }
    }
}
