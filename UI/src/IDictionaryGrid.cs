/*
 * Shared enums for dialog mode and grid update operations, plus the interface through which
 * dictionary grids expose items, selection and refresh.
 */
using System.Collections;
using System.Windows;

namespace UI
{
  public enum DialogMode
  {
    Create,
    Update
  }

  public enum UpdateOperation
  {
    Insert,
    Update,
    Delete,
    Clear
  }
}

namespace UI.Controls.Dictionaries
{
  public interface IDictionaryGrid
  {
    IEnumerable Items { get; set; }
    object Selected { get; set; }
    void UpdateGrid(UpdateOperation operation, object item);
  }
}
