/*
 * Shared window for dictionary editing, with a grid region and Add and Edit tabs whose content
 * controls a builder supplies. Its two buttons do no work themselves. They only raise AddClicked
 * or SaveClicked, which the builders and DictionaryManager subscribe to.
 */
using System.Windows;
using System.Windows.Controls;

namespace UI.Dialogs.Dictionaries
{
  /// <summary>
  /// Interaction logic for DictionaryFormBase.xaml
  /// </summary>
  public partial class DictionaryFormBase : Window
  {
    public event System.EventHandler<RoutedEventArgs> AddClicked;
    public event System.EventHandler<RoutedEventArgs> SaveClicked;

    protected void OnAddClicked(object sender, RoutedEventArgs e)
    {
      // Copying the delegate to a local first keeps a handler removed between the null check and
      // the call from causing a null reference.
      System.EventHandler<RoutedEventArgs> handler = AddClicked;
      if (handler != null) handler(sender, e);
    }

    protected void OnSaveClicked(object sender, RoutedEventArgs e)
    {
      System.EventHandler<RoutedEventArgs> handler = SaveClicked;
      if (handler != null) handler(sender, e);
    }

    public DictionaryFormBase()
    {
      InitializeComponent();
      // Editing starts disabled and the window opens on the Add tab.
      EditTab.IsEnabled = false;

      SetAddDefault();
    }

    public UserControl GridControl
    {
      // Returns null if the region is empty or holds something other than a UserControl.
      get { return GridRegion.Content as UserControl; }
      set { GridRegion.Content = value; }
    }

    public UserControl EditControl
    {
      get { return EditRegion.Content as UserControl; }
      set { EditRegion.Content = value; }
    }

    public UserControl AddControl
    {
      get { return AddRegion.Content as UserControl; }
      set { AddRegion.Content = value; }
    }

    private void EditPub_Click(object sender, RoutedEventArgs e)
    {
      // The edit tab's button maps to SaveClicked, not to an edit event.
      OnSaveClicked(sender, e);
    }

    private void AddPub_Click(object sender, RoutedEventArgs e)
    {
      OnAddClicked(sender, e);
    }

    public void SetAddDefault()
    {
      AddTab.IsSelected = true;
    }

    public void SetEditDefault()
    {
      EditTab.IsSelected = true;
    }
  }
}
