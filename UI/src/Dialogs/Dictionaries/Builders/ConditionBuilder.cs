/*
 * Wires the condition dictionary into the shared dictionary window. It creates a grid and separate
 * add and edit forms, and Build places them in the window's regions. The window's Add and Save
 * clicks become the add form's and edit form's save commands. Selecting a grid row hands that
 * row's view model to the edit form.
 */
using System.Windows;
using System.Windows.Controls;
using Infrastructure.ViewModels;
using UI.Controls.Dictionaries;

namespace UI.Dialogs.Dictionaries.Builders
{
  public class ConditionBuilder : DictionaryBuilder
  {
    private readonly ConditionGrid _grid;
    private readonly ConditionDetailed _addForm;
    private readonly ConditionDetailed _editForm;

    public ConditionBuilder(DictionaryFormBase form) : base(form)
    {
      form.Title = "Condition";
      _addForm = new ConditionDetailed();
      _editForm = new ConditionDetailed();
      _grid = new ConditionGrid();
      _grid.SelectionChanged += 
        (sender, args) => 
        {
          if (args.AddedItems.Count > 0)
          {
            _editForm.Item = args.AddedItems[0] as ConditionViewModel;
          }
        };
      _grid.SelectionChanged += SelectionChanged;
      // These handlers are attached before DictionaryManager attaches its own, so on a click the
      // save runs before the grid is refreshed.
      Form.AddClicked += (b, e) =>
                         {
                           Save();
                         };
      Form.SaveClicked += (b, e) =>
                          {
                            Update();
                          };
    }

    public override void Build()
    {
      Form.GridControl = _grid;
      Form.AddControl = _addForm;
      Form.EditControl = _editForm;
    }

    public override void Update()
    {
      _editForm.Save.Execute(null);
    }

    public override void Save()
    {
      _addForm.Save.Execute(null);
      // After saving, the add form gets a view model over a new Condition, so the next add starts
      // blank.
      _addForm.Item = new ConditionViewModel(new DataStore.Domain.Condition());
    }

    public override void SetSelected(object item)
    {
      _grid.Selected = item;
    }

    public override void UpdateGrid(UpdateOperation operation, object item)
    {
      _grid.UpdateGrid(operation, item);
    }

    protected override void SelectionChanged(object sender, SelectionChangedEventArgs args)
    {
      base.SelectionChanged(sender, args);
      // Only the first newly selected row is used; a change that adds no row leaves the edit
      // form's item as it was.
      if (args.AddedItems.Count > 0)
      {
        _editForm.Item = args.AddedItems[0] as ConditionViewModel;
      }
    }
  }
}
