/*
 * Adds buttons to the backstage part of the application menu. ApplicationMenu must be assigned
 * before AddSplitMenuItem is called. For the ExportList menu, it finds the BackstageTabItem named
 * ExportMenu, puts the button into that tab's ListBox content, and enables the tab.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Fluent;
using System.Windows.Controls;
using Infrastructure.Services;

namespace Infrastructure.Services
{
    public class RibbonService : IRibbonService
    {
        private ObservableCollection<UIElement> _applicationMenu;
        public ObservableCollection<UIElement> ApplicationMenu
        {
            get { return this._applicationMenu; }
            set { this._applicationMenu = value; }
        }

        public void AddSplitMenuItem(RibbonMenu menu, Fluent.Button menuItem)
        {
            switch (menu)
            {
                case RibbonMenu.ExportList:
                    BackstageTabItem backstage = null;
                    foreach (var item in ApplicationMenu)
                    {
                        var tabItem = item as BackstageTabItem;
                        if (tabItem != null && tabItem.Name == "ExportMenu")
                        {
                            backstage = tabItem;
                            break;
                        }
                    }

                    // This requires an item named ExportMenu to be present, with a ListBox as its
                    // Content. If no item matches, backstage is still null here.
                    var menuGroup = (System.Windows.Controls.ListBox)backstage.Content;
                    menuGroup.Items.Add(menuItem);
                    backstage.IsEnabled = true;
                    break;
                // Menu values other than ExportList add nothing.
                default:
                    break;
            }
        }
    }
}
