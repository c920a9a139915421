using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.IO;

namespace Infrastructure.Helpers
{
    public static class XamlHelper
    {
        public static DependencyObject Load(string path)
        {
            // The path must be non-empty. The file is opened for reading only, and a missing
            // file throws. The cast throws if the XAML root is not a DependencyObject.
            Contract.Requires(!string.IsNullOrEmpty(path));

            DependencyObject root;

            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                root = (DependencyObject)XamlReader.Load(fs);
            }
            return root;
        }

        /// <summary>
        /// Objects that are not FrameworkElements are left unchanged.
        /// </summary>
        public static void SetDataContext(this DependencyObject dobj, object dataContext)
        {
            var control = dobj as FrameworkElement;

            if (control != null)
                control.DataContext = dataContext;
        }
    }
}
