/*
 * Namespace, prefix and schema path shared by the bibliography classes, so every rendered element
 * uses one namespace.
 */
namespace ExportWordBibModule.SchemaImplementation
{
    public static class Constants
    {
        public const string BibliographyNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/bibliography";
        public const string BibliographyPrefix = "b";
        public const string BibliographySchemaPath = "Schemas/shared-bibliography.xsd";
    }
}
