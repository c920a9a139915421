/*
 * Detail form for a publisher (company). Setting Item also sets DataContext, so the bindings
 * follow the current view model, and Save returns that view model's SaveCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infrastructure.ViewModels;

namespace UI.Controls.Dictionaries
{
  public partial class PublisherDetailed : UserControl, IDictionaryItem<CompanyViewModel>
  {
    CompanyViewModel _company;
    
    public PublisherDetailed()
    {
      InitializeComponent();
      // Starts with a view model over a new, empty Company, so Item and Save work before any
      // publisher is chosen.
      Item = new CompanyViewModel(new DataStore.Domain.Company());
    }

    public CompanyViewModel Item
    {
      get { return _company; }
      set
      {
        _company = value;
        DataContext = value;
      }
    }

    public ICommand Save
    {
      // Read on each access, so it follows whichever Item is current.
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
