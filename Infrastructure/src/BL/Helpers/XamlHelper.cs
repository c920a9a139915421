using System.IO;
using System.Windows;
using System.Windows.Markup;

namespace BL.Helpers {
  public static class XamlHelper {
    /// <summary>
    /// Returns a <see cref="DependencyObject"/> that contains the xaml template specified in <paramref name="path"/>
    /// </summary>
    /// <param name="path">Packaged path to the xaml.</param>
    public static DependencyObject Load(string path) {
      // The path is opened for reading as a file on disk, so it must exist there; a missing file
      // throws.
      using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
        // The root element of the markup must be a DependencyObject or the cast throws.
        return (DependencyObject)XamlReader.Load(fs);
      }
    }

    /// <summary>
    /// Syntactic sugar for setting the datacontext.
    /// </summary>
    public static void SetDataContext(this DependencyObject dobj, object dataContext) {
      // Objects that are not a FrameworkElement are left as they are, with no error.
      var fe = dobj as FrameworkElement;
      if (fe != null) {
        fe.DataContext = dataContext;
      }
    }
  }
}
