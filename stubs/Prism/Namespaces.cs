// Namespaces of Prism v2 that the program imports without using a type from them.
namespace Microsoft.Practices.Composite.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Composite.Presentation
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    internal static class NamespaceMarker
    {
    }
}
