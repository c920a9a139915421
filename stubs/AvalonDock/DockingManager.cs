// Stand-in for AvalonDock 1.x (assembly AvalonDock), built on WPF's own controls: panes are tab
// controls, contents their tabs; a layout file records which contents are shown.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;

namespace AvalonDock
{
    public enum DockableContentState
    {
        None,
        Docked,
        FloatingWindow,
        DockableWindow,
        Hidden,
        AutoHide,
        Document
    }

    public class DockingManager : ContentControl
    {
        /// <summary>Every DockableContent inside the manager.</summary>
        public DockableContent[] DockableContents
        {
            get { return Find(this).ToArray(); }
        }

        private static IEnumerable<DockableContent> Find(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                var element = child as DependencyObject;
                if (element == null)
                    continue;
                if (element is DockableContent)
                    yield return (DockableContent)element;
                foreach (var content in Find(element))
                    yield return content;
            }
        }

        /// <summary>Makes the content visible and the selected, focused tab of its pane.</summary>
        public void Show(DockableContent content, DockableContentState state)
        {
            // The state argument is ignored here, unlike AvalonDock, which docks, floats or hides
            // the content according to the state.
            content.Visibility = Visibility.Visible;
            content.IsSelected = true;
            content.Focus();
        }

        /// <summary>Writes which contents are shown and which is selected in each pane.</summary>
        public void SaveLayout(string path)
        {
            // Only names, visibility and selection are saved, not the pane sizes and positions
            // that AvalonDock records.
            new XElement("Layout", DockableContents.Select(c => new XElement("DockableContent",
                new XAttribute("Name", c.Name),
                new XAttribute("Shown", c.Visibility == Visibility.Visible),
                new XAttribute("Selected", c.IsSelected)))).Save(path);
        }

        public void RestoreLayout(string path)
        {
            foreach (XElement saved in XElement.Load(path).Elements("DockableContent"))
            {
                var content = DockableContents.FirstOrDefault(c => c.Name == (string)saved.Attribute("Name"));
                if (content == null)
                    continue;
                content.Visibility = (bool)saved.Attribute("Shown") ? Visibility.Visible : Visibility.Collapsed;
                content.IsSelected = (bool)saved.Attribute("Selected");
            }
        }
    }

    /// <summary>Lays its children out in a row or a column.</summary>
    public class ResizingPanel : UniformGrid
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(ResizingPanel),
            new PropertyMetadata(Orientation.Horizontal, (element, e) => ((ResizingPanel)element).Arrange((Orientation)e.NewValue)));

        public ResizingPanel()
        {
            Arrange(Orientation.Horizontal);
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Children share the space equally and cannot be resized by the user, unlike AvalonDock's
        /// ResizingPanel.
        /// </summary>
        private void Arrange(Orientation orientation)
        {
            Rows = orientation == Orientation.Horizontal ? 1 : 0;
            Columns = orientation == Orientation.Vertical ? 1 : 0;
        }
    }

    public class DockablePane : TabControl
    {
    }

    public class DockableContent : TabItem
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(DockableContent),
            new PropertyMetadata(null, (element, e) => ((DockableContent)element).Header = e.NewValue));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
