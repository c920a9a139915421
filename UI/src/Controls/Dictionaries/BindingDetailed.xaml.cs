/*
 * Detail form for a publishing format. Setting Item also sets DataContext, so the XAML bindings
 * follow the current view model, and Save returns that view model's SaveCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infrastructure.ViewModels;

namespace UI.Controls.Dictionaries
{
  public partial class BindingDetailed : UserControl, IDictionaryItem<PublishingFormatViewModel>
  {

    public BindingDetailed()
    {
      InitializeComponent();
      // Starts with a view model over a new, empty PublishingFormat, so Item and Save work before
      // any item is chosen.
      Item = new PublishingFormatViewModel(new DataStore.Domain.PublishingFormat());
    }

    PublishingFormatViewModel _item;

    public PublishingFormatViewModel Item
    {
      get { return _item; }
      set
      {
        _item = value;
        DataContext = value;
      }
    }

    public ICommand Save
    {
      get { return Item.SaveCommand; }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      if (DataContext == null)
      {
        DataContext = Item;
      }
    }
  }
}
