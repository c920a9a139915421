/*
 * Grid of publishing formats that keeps one selected domain item across reloads. LoadItems builds
 * a new view model, binds its collection as both DataContext and grid source, and reapplies the
 * stored selection once that model reports Loaded. Selected accepts a PublishingFormat and
 * highlights the row with the same Id; grid selection changes write the chosen item back and are
 * forwarded to SelectionChanged subscribers.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using Infrastructure;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;

namespace UI.Controls.Dictionaries
{
  /// <summary>
  /// Interaction logic for BindingGrid.xaml
  /// </summary>
  public partial class BindingGrid : UserControl, IDictionaryGrid
  {
    private AllPublishingFormatsViewModel _allItems;
    private readonly IEventAggregator _eventAggregator;

    public SelectionChangedEventHandler SelectionChanged;
    private PublishingFormat _selected;

    protected void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (SelectionChanged != null)
      {
        SelectionChanged(sender, e);
      }
    }

    public BindingGrid()
    {
      InitializeComponent();
      _eventAggregator = CurrentData.Current.Container.Resolve<IEventAggregator>();
      LoadItems();
    }

    private void LoadItems()
    {
      _allItems = new AllPublishingFormatsViewModel(_eventAggregator);
      Items = _allItems.PublishingFormats;

      EventHandler<EventArgs> loaded = null;
      loaded = delegate { SetSelectedItem(); };
      _allItems.Loaded += loaded;
    }

    #region IDictionaryGrid Members

    public IEnumerable Items
    {
      get { return DataContext as IEnumerable; }
      set
      {
        DataContext = value;
        Bindings.ItemsSource = value;
      }
    }

    public object Selected
    {
      get { return _selected; }
      set
      {
        // A value that is not a PublishingFormat becomes null, after which SetSelectedItem does
        // nothing.
        _selected = value as PublishingFormat;
        SetSelectedItem();
      }
    }

    private void SetSelectedItem()
    {
      if (Selected != null)
      {
        foreach (PublishingFormatViewModel editName in Bindings.Items)
        {
          if (editName.Id == _selected.Id)
          {
            Bindings.SelectedItem = editName;
          }
        }
      }
    }

    public void UpdateGrid(UpdateOperation operation, object item)
    {
      // Every operation reloads the whole list; operation and item are not used.
      LoadItems();
    }

    #endregion

    private void Bindings_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // A cleared selection, as when a reload empties the grid, keeps the stored one.
      _selected = Bindings.SelectedItem is PublishingFormatViewModel ? ((PublishingFormatViewModel)Bindings.SelectedItem).Item : _selected;
      OnSelectionChanged(sender, e);
    }
  }
}
