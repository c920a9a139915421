using System.IO;
using System.Windows;
using System.Windows.Markup;

namespace BL.Helpers
{
    /// <summary>
    /// Loads layout files and attaches data contexts to them.
    /// </summary>
    public static class XamlHelper
    {
        /// <summary>
        /// Load an instance for UIElement saved in XAML format from file.
        /// </summary>
        public static DependencyObject Load(string path)
        {
            // FileMode.Open throws if the file is missing; the file is opened for reading only
            // and the stream is closed once parsing finishes.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // The cast throws if the root element is not a DependencyObject.
                return (DependencyObject)XamlReader.Load(fs);
            }
        }

        /// <summary>
        /// Set data context of the UIElement (if possible).
        /// </summary>
        public static void SetDataContext(this DependencyObject dobj, object dataContext)
        {
            // Elements that are not FrameworkElement have no DataContext and are left unchanged.
            var frameworkElement = dobj as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.DataContext = dataContext;
            }
        }
    }
}
