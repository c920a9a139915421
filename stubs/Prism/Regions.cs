// Stand-in for Prism v2's regions (Microsoft.Practices.Composite.Regions): a view registered
// with a region name is placed into the ContentControl that carries that name in XAML.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.codeplex.com/CompositeWPF", "Microsoft.Practices.Composite.Regions")]

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionManager
    {
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    public class RegionManager : IRegionManager
    {
        private static readonly Dictionary<string, ContentControl> Regions = new Dictionary<string, ContentControl>();
        private static readonly Dictionary<string, Func<object>> Views = new Dictionary<string, Func<object>>();

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        /// <summary>Fills the region at once when its control exists, else when the control is made.</summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            // A second registration for the same name replaces the first here, whereas Prism keeps
            // every view registered for a region.
            Views[regionName] = getContentDelegate;
            ContentControl region;
            if (Regions.TryGetValue(regionName, out region))
            {
                region.Content = getContentDelegate();
            }
            return this;
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            // Only a ContentControl becomes a region in this stub; Prism also adapts ItemsControl
            // and Selector hosts.
            var region = element as ContentControl;
            var name = e.NewValue as string;
            if (region == null || name == null)
                return;
            Regions[name] = region;
            Func<object> view;
            if (Views.TryGetValue(name, out view))
            {
                region.Content = view();
            }
        }
    }
}
