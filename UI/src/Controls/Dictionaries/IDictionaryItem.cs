/*
 * Contract for an editor holding one item and exposing a save command.
 */
using System.Windows.Input;

namespace UI.Controls.Dictionaries
{
  public interface IDictionaryItem<T>
  {
    T Item { get; set; }
    ICommand Save { get; }
  }
}
