/*
 * Grid of all keywords, where each row's Selected flag marks a chosen keyword. Keywords load
 * asynchronously through AllKeywordsViewModel. A selection assigned before loading is kept and
 * applied once the Loaded event binds the rows. Committing a row edit raises SelectionChanged, so
 * owners can re-read SelectedKeywords.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Infrastructure;
using Infrastructure.ViewModels;
using log4net;
using DataGrid = System.Windows.Controls.DataGrid;

namespace UI
{
  /// <summary>
  /// Interaction logic for KeywordSelector.xaml
  /// </summary>
  public partial class KeywordSelector : UserControl
  {
    private AllKeywordsViewModel _viewModel;
    private readonly ILog _log;

    public KeywordSelector()
    {
      InitializeComponent();
      // Resolved before LoadKeywordData, which logs through it.
      _log = CurrentData.Current.Container.Resolve<ILog>();
      LoadKeywordData();
      keywordsGrid.RowEditEnding += keywordsGrid_RowEditEnding;
    }

    private void keywordsGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      _log.Debug("Keyword selector row edit ending");
      // A cancelled edit raises nothing.
      if (e.EditAction == DataGridEditAction.Commit)
      {
        OnSelectionChanged(this, EventArgs.Empty);
      }
    }

    private void LoadKeywordData()
    {
      _log.Debug("Loading keywords");
      // In the designer no view model is created and the grid stays empty.
      if (!DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow))
      {
        _viewModel = new AllKeywordsViewModel();
        _viewModel.Loaded += (b, e) =>
          {
            _log.Debug("Binding keywords");
            keywordsGrid.ItemsSource = _viewModel.Keywords;
            // Re-applies any selection that was set before the rows existed.
            UpdateSelectedItem();
          };
      }
    }

    public IList SelectedKeywordsVM
    {
      // The grid's row selection, separate from the per-row Selected flags that SelectedKeywords
      // reads.
      get { return keywordsGrid.SelectedItems; }
    }

    public event EventHandler<EventArgs> SelectionChanged;

    protected virtual void OnSelectionChanged(object sender, EventArgs e)
    {
      _log.Debug("New keyword selected");
      EventHandler<EventArgs> handler = SelectionChanged;
      if (handler != null) handler(sender, e);
    }

    ICollection<DataStore.Domain.Keyword> _selected = new List<DataStore.Domain.Keyword>();

    public ICollection<DataStore.Domain.Keyword> SelectedKeywords
    {
      get 
      {
        _log.Debug("Returning selected keywords");
        var selected = new List<DataStore.Domain.Keyword>();
        // Built fresh from the rows' Selected flags on each read, not from the stored _selected
        // collection.
        foreach (KeywordViewModel keyword in keywordsGrid.Items)
        {
          if (keyword.Selected)
          {
            selected.Add(keyword.Keyword);
          }
        }
        return selected;
      }

      set
      {
        _log.Debug("Returning selected keywords");
        // Stored so it can be applied again after loading. If set before the Loaded event, the
        // grid has no rows yet and nothing is marked until then.
        _selected = value;

        UpdateSelectedItem();
      }
    }

    private void UpdateSelectedItem()
    {
      _log.Debug("Updating selected keyword");
      // Matches by Id and only ever sets Selected to true, so rows already marked stay marked. For
      // example, with rows 1, 2 and 3 and a selection holding Id 2, only row 2 is newly marked.
      if (_selected == null) return;
      foreach (KeywordViewModel keyword in keywordsGrid.Items)
      {
        foreach (DataStore.Domain.Keyword sel in _selected)
        {
          if (keyword.Id == sel.Id)
          {
            keyword.Selected = true;
          }
        }
      }
    }
  }
}
