/*
 * Builds the XML fragment for one contributor in the Office Open XML bibliography format. Render
 * creates a fresh document and returns its Author element, which Source.Render then imports into
 * its own document.
 */
using System.Xml;

namespace ExportWordBibModule.SchemaImplementation
{
    public class Author
    {
        private const string ns = Constants.BibliographyNamespace;
        private const string b = Constants.BibliographyPrefix;

        public string First { get; set; }
        public string Last { get; set; }
        public string Middle { get; set; }

        public XmlNode Render() {
            XmlDocument doc = new XmlDocument();

            XmlElement el = doc.CreateElement(b, "Author", ns);
            doc.AppendChild(el);

            // The schema nests a role element inside the outer Author; this inner Author marks the
            // person as the book's author and holds its name list.
            XmlElement secondAuthor = doc.CreateElement(b, "Author", ns);
            el.AppendChild(secondAuthor);

            XmlElement nameList = doc.CreateElement(b, "NameList", ns);
            secondAuthor.AppendChild(nameList);

            XmlElement person = doc.CreateElement(b, "Person", ns);
            nameList.AppendChild(person);

            XmlElement lastElement = doc.CreateElement(b, "Last", ns);
            lastElement.InnerText = Last;
            person.AppendChild(lastElement);

            XmlElement firstElement = doc.CreateElement(b, "First", ns);
            firstElement.InnerText = First;
            person.AppendChild(firstElement);

            // Middle is appended whether or not it was set.
            XmlElement middleElement = doc.CreateElement(b, "Middle", ns);
            middleElement.InnerText = Middle;
            person.AppendChild(middleElement);

            return el;
        }
    }

 
}
