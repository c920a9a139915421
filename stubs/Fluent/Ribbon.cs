// Stand-in for the Fluent ribbon (assembly Fluent), built on WPF's own controls: the ribbon is a
// tab control whose first tab shows the backstage items and whose other tabs hold the groups.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fluent
{
    public class RibbonWindow : Window
    {
    }

    public class Ribbon : TabControl
    {
        private readonly ObservableCollection<UIElement> _backstageItems = new ObservableCollection<UIElement>();

        public Ribbon()
        {
            Items.Add(new TabItem { Header = "File", Content = new ItemsControl { ItemsSource = _backstageItems } });
            Loaded += (sender, e) => SelectedIndex = Items.Count > 1 ? 1 : 0;
        }

        public ObservableCollection<UIElement> BackstageItems
        {
            get { return _backstageItems; }
        }
    }

    [ContentProperty("Groups")]
    public class RibbonTabItem : TabItem
    {
        private readonly StackPanel _groups = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonTabItem()
        {
            Content = _groups;
        }

        public UIElementCollection Groups
        {
            get { return _groups.Children; }
        }

        /// <summary>Raised when this tab becomes the selected one.</summary>
        public event RoutedEventHandler Selected;

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (Selected != null)
                Selected(this, e);
        }
    }

    [ContentProperty("Items")]
    public class RibbonGroupBox : GroupBox
    {
        private readonly StackPanel _items = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonGroupBox()
        {
            Content = _items;
        }

        public UIElementCollection Items
        {
            get { return _items.Children; }
        }
    }

    /// <summary>A button that shows its Text.</summary>
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(Button),
            new PropertyMetadata(null, (element, e) => ((Button)element).Content = e.NewValue));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }

    /// <summary>A titled page of the backstage; its Content holds what it offers.</summary>
    public class BackstageTabItem : GroupBox
    {
    }

    /// <summary>A gallery of items; a selection change is seen through SelectedItemProperty.</summary>
    public class InRibbonGallery : ListBox
    {
    }
}
