using System.Collections.ObjectModel;
using System.Windows;
using Fluent;

namespace Infrastructure.Services
{
    public interface IRibbonService
    {
        ObservableCollection<UIElement> ApplicationMenu { get; set; }
        /// <summary>
        /// The button is added to the menu picked by the RibbonMenu value, which names one menu per
        /// member.
        /// </summary>
        void AddSplitMenuItem(RibbonMenu menu, Button menuItem);
    }

    #region RibbonMenu enumeration
    /// <summary>
    /// The names of the available Fluent.Ribbon Menus.
    /// </summary>
    public enum RibbonMenu
    {
        /// <summary>
        /// The directive to export the model's data to a list format.
        /// </summary>
        ExportList
    }
    #endregion RibbonMenu enumeration


}
