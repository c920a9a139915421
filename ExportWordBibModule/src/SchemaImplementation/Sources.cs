/*
 * Renders the full list of sources as the XML text of a bibliography file. Each Source is rendered
 * and imported under one Sources root, and the string is returned for the caller to write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

// Info and example from
//http://officeopenxml.com/bibliography-sources.php

namespace ExportWordBibModule.SchemaImplementation
{
    public class Sources
    {
        private const string ns = Constants.BibliographyNamespace;
        private const string b = Constants.BibliographyPrefix;

        public List<Source> Source = new List<Source>();

        public string Render() {

            XmlDocument doc = new XmlDocument();
            // The declaration is never added to the document; its text is prepended by hand at the
            // return.
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", string.Empty, string.Empty);

            XmlElement root = doc.CreateElement(b, "Sources", ns);
            doc.AppendChild(root);
            foreach (Source source in Source) {
                XmlNode s = source.Render();
                XmlNode importNode = doc.ImportNode(s, true);
                root.AppendChild(importNode);
            }

            return $"{declaration.OuterXml}\n{doc.InnerXml}";
        }
    }
}
