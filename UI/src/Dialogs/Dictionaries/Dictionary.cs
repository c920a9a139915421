/*
 * Names three dictionary kinds: publisher, binding and condition.
 */
using System.Windows;
using System.Windows.Controls;
using UI.Dialogs.Dictionaries.Builders;

namespace UI.Dialogs.Dictionaries
{
  public enum Dictionary
  {
    Publisher,
    Binding,
    Condition
  }

}
