using System;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Infrastructure
{
  /// <summary>
  /// Provides helper methods for getting cells and rows from a DataGrid.
  /// </summary>
  public static class DataGridHelper
  {
    /// <summary>
    /// Attempts to locate a target type at some point within the .Children hierarchy of
    /// the specified System.Windows.Media.Visual object.
    /// </summary>
    /// <typeparam name="T">The type of object to find.</typeparam>
    /// <param name="parent">The parent System.Windows.Media.Visual object.</param>
    /// <returns>The target child object.</returns>
    public static T GetVisualChild<T>(Visual parent) where T : Visual
    {
      Contract.Requires(parent != null);

      T child = default(T);

      // Depth-first search: each child's subtree is searched fully before the next sibling is
      // tried, and the first match wins. It returns null when nothing matches.
      int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
      for (int i = 0; i < numVisuals; i++)
      {
        var v = (Visual)VisualTreeHelper.GetChild(parent, i);
        child = v as T;
        if (child == null)
        {
          child = GetVisualChild<T>(v);
        }
        if (child != null)
        {
          break;
        }
      }
      return child;
    }

    /// <summary>
    /// Scans up the visual tree looking for a parent that matches the specified type.
    /// </summary>
    /// <typeparam name="T">The type to search for.</typeparam>
    /// <param name="element">The element to look at.</param>
    /// <returns>The visual parent or null.</returns>
    public static T FindVisualParent<T>(UIElement element) where T : UIElement
    {
      Contract.Requires(element != null);

      UIElement parent = element;
      while (parent != null)
      {
        var correctlyTyped = parent as T;
        if (correctlyTyped != null)
        {
          return correctlyTyped;
        }

        // A parent that is not a UIElement ends the walk with null, even if a match lies higher
        // up.
        parent = VisualTreeHelper.GetParent(parent) as UIElement;
      }

      return null;
    }

    /// <summary>
    /// Attempts to locate a System.Windows.Controls.DataGridCell from a DataGrid
    /// using specified row and column indices.
    /// </summary>
    /// <param name="grid">The parent DataGrid to fetch the cell from.</param>
    /// <param name="row">The DataGridRow of the DataGridCell to be fetched.</param>
    /// <param name="column">The columnIndex of the DataGridCell to be fetched.</param>
    /// <returns>The resultant cell.</returns>
    public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int column)
    {
      Contract.Requires(grid != null);
      Contract.Requires(row != null);
      Contract.Requires(column >= 0 && column < grid.Columns.Count);

      if (row != null)
      {
        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

        // The row may not have built its cells yet, for example when it is virtualized. Scrolling
        // it into view realizes the cells.
        if (presenter == null)
        {
          grid.ScrollIntoView(row.Item, grid.Columns[column]);
          presenter = GetVisualChild<DataGridCellsPresenter>(row);
        }

        // If the presenter is still null after the scroll, this throws NullReferenceException.
        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

        return cell;
      }

      return null;
    }

    /// <summary>
    /// Attempts to locate a System.Windows.Controls.DataGridCell from a DataGrid
    /// using specified row and column indices.
    /// </summary>
    /// <param name="grid">The parent DataGrid to fetch the cell from.</param>
    /// <param name="row">The rowIndex of the DataGridCell to be fetched.</param>
    /// <param name="column">The columnIndex of the DataGridCell to be fetched.</param>
    /// <returns>The resultant cell.</returns>
    public static DataGridCell GetCell(this DataGrid grid, int row, int column)
    {
      Contract.Requires(grid != null);
      Contract.Requires(column >= 0 && column < grid.Columns.Count);
      Contract.Requires(row >= 0 && row < grid.Items.Count);

      DataGridRow rowObject = grid.GetRow(row);

      DataGridCell cell = grid.GetCell(rowObject, column);

      return cell;
    }

    /// <summary>
    /// Attempts to locate a System.Windows.Controls.DataGridRow from a DataGrid
    /// using a specified integer index.
    /// </summary>
    /// <param name="grid">The parent DataGrid to fetch the DataGridRow from.</param>
    /// <param name="index">The index.</param>
    /// <returns>The desired DataGridRow or null.</returns>
    public static DataGridRow GetRow(this DataGrid grid, int index)
    {
      Contract.Requires(grid != null);
      Contract.Requires(index >= 0 && index < grid.Items.Count);

      // A virtualized row may not have a container yet. UpdateLayout and scrolling realize it, but
      // the result can still be null.
      DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);

      if (row == null)
      {
        grid.UpdateLayout();
        grid.ScrollIntoView(grid.Items[index]);
        row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
      }
      return row;
    }

    /// <summary>
    /// Gets a DataGridRow from a DataGrid.
    /// </summary>
    /// <param name="grid">The parent DataGrid to fetch the DataGridRow from.</param>
    /// <returns>The desired DataGridRow or null.</returns>
    public static DataGridRow GetSelectedRow(this DataGrid grid)
    {
      Contract.Requires(grid != null);

      // When there is no selection, or the selected row is not realized, this returns null.
      DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);

      return row;
    }

    /// <summary>
    /// Gets the DataGridRow for a given DataGridCell.
    /// </summary>
    /// <param name="grid">The parent DataGrid of cell.</param>
    /// <param name="cell">The DataGridCell to look up.</param>
    /// <returns>The DataGridRow or null.</returns>
    public static DataGridRow GetRow(this DataGrid grid, DataGridCell cell)
    {
      Contract.Requires(grid != null);
      Contract.Requires(cell != null);

      DataGridRow row = FindVisualParent<DataGridRow>(cell);

      return row;
    }

    /// <summary>
    /// Sets a specific DataGridCell to be the current edit cell.
    /// </summary>
    /// <param name="grid">The parent DataGrid of cell.</param>
    /// <param name="cell">The DataGridCell to make current for editing.</param>
    public static void EditCell(this DataGrid grid, DataGridCell cell)
    {
      Contract.Requires(grid != null);
      Contract.Requires(cell != null);

      // Focus comes first so that the grid treats this cell as current before the selection
      // changes.
      if (!cell.IsFocused)
      {
        cell.Focus();
      }

      // In FullRow mode single cells cannot be selected, so the row that holds the cell is
      // selected instead.
      if (grid.SelectionUnit != DataGridSelectionUnit.FullRow)
      {
        if (!cell.IsSelected)
        {
          cell.IsSelected = true;
        }
      }
      else
      {
        DataGridRow row = grid.GetRow(cell);
        if (row != null && !row.IsSelected)
        {
          row.IsSelected = true;
        }
      }
    }
  }
}
