/*
 * Builds a dictionary window for the requested dictionary kind. It picks the matching builder,
 * lets it fill the window, and offers ways to show the window and choose which tab opens. An
 * unknown kind throws ArgumentOutOfRangeException.
 */
using System;
using System.Windows;

namespace UI.Dialogs.Dictionaries
{
  public class DictionaryManager
  {
    DictionaryFormBase _form;
    DictionaryBuilder _builder;

    public DictionaryManager(Dictionary type)
    {
      _form = new DictionaryFormBase();
      switch (type)
      {
        case Dictionary.Publisher:
          _builder = new PublisherBuilder(_form);
          break;
        case Dictionary.Binding:
          _builder = new Builders.BindingBuilder(_form);
          break;
        case Dictionary.Condition:
          _builder = new Builders.ConditionBuilder(_form);
          break;
        default:
          throw new ArgumentOutOfRangeException("type");
      }
      _builder.Build();

      // Subscribed after the builder's own handlers, so the builder saves first and the grid is
      // then refreshed with a null item.
      _form.AddClicked += (b, e) => _builder.UpdateGrid(UpdateOperation.Insert, null);
      _form.SaveClicked += (b, e) => _builder.UpdateGrid(UpdateOperation.Update, null);
    }

    public void Show()
    {
      _form.Show();
    }

    public void SetAddDefault()
    {
      _form.SetAddDefault();
    }

    public void SetEditDefault()
    {
      _form.SetEditDefault();
    }

    public void SetEditDefault(object item)
    {
      // Switches to the Edit tab before passing the item to the builder to select in its grid.
      SetEditDefault();
      _builder.SetSelected(item);
    }
  }
}
