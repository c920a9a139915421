/*
 * Grid of conditions that remembers one selected domain condition and restores it whenever the
 * list is rebuilt. The constructor resolves the event aggregator that each new view model needs,
 * then loads; the selection is reapplied only after the view model reports Loaded, since rows do
 * not exist before that. Setting Selected highlights the row whose Id matches, and user selection
 * writes the chosen condition back before notifying subscribers of SelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using Infrastructure;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;

namespace UI.Controls.Dictionaries
{
    /// <summary>
    /// Interaction logic for ConditionGrid.xaml
    /// </summary>
    public partial class ConditionGrid : UserControl, IDictionaryGrid
    {
        private AllConditionsViewModel _allItems;
        private readonly IEventAggregator _eventAggregator;

        public SelectionChangedEventHandler SelectionChanged;
        private Condition _selected;

        protected void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        public ConditionGrid()
        {
            InitializeComponent();
            _eventAggregator = CurrentData.Current.Container.Resolve<IEventAggregator>();
            LoadItems();
        }

        private void LoadItems()
        {
            _allItems = new AllConditionsViewModel(_eventAggregator);
            Items = _allItems.Conditions;

            EventHandler<EventArgs> loaded = null;
            // The handler is attached to the newly created model, so after a reload the selection
            // is matched against the new rows.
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
                Conditions.ItemsSource = value;
            }
        }

        public object Selected
        {
            get { return _selected; }
            set
            {
                // A value that is not a Condition becomes null, so no row gets highlighted.
                _selected = value as Condition;
                SetSelectedItem();
            }
        }

        private void SetSelectedItem()
        {
            if (Selected != null)
            {
                foreach (ConditionViewModel editName in Conditions.Items)
                {
                    // The loop does not stop at a match; if several rows share an Id, the last one
                    // ends up selected.
                    if (editName.Id == _selected.Id)
                    {
                        Conditions.SelectedItem = editName;
                    }
                }
            }
        }

        public void UpdateGrid(UpdateOperation operation, object item)
        {
            // Insert, Update, Delete and Clear all trigger a full reload; the arguments are
            // ignored.
            LoadItems();
        }

        #endregion

        private void Conditions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, as when a reload empties the grid, keeps the stored one.
            _selected = Conditions.SelectedItem is ConditionViewModel ? ((ConditionViewModel)Conditions.SelectedItem).Item : _selected;
            OnSelectionChanged(sender, e);
        }
    }
}
