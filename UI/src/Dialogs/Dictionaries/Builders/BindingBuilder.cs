/*
 * Wires the binding dictionary dialog: a grid plus separate add and edit forms, with grid
 * selection routed into the edit form. The form's Add click saves a new item and its Save click
 * updates the selected one. The three controls are placed on the form only when Build runs.
 */
using UI.Controls.Dictionaries;
using Infrastructure.ViewModels;

namespace UI.Dialogs.Dictionaries.Builders
{
  public class BindingBuilder : DictionaryBuilder
  {
    private readonly BindingGrid _grid;
    private readonly BindingDetailed _addForm;
    private readonly BindingDetailed _editForm;

    public BindingBuilder(DictionaryFormBase form)
      : base(form)
    {
      form.Title = "Binding";

      _addForm = new BindingDetailed();
      _editForm = new BindingDetailed();

      _grid = new BindingGrid();
      _grid.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
                                  {
                                    if (args.AddedItems.Count > 0)
                                    {
                                      // The cast yields null when the added row is not a
                                      // PublishingFormatViewModel.
                                      _editForm.Item = args.AddedItems[0] as PublishingFormatViewModel;
                                    }
                                  };
      // The overridden handler below also passes the selection to the base builder.
      _grid.SelectionChanged += SelectionChanged;
      Form.AddClicked += delegate { Save(); };
      Form.SaveClicked += delegate { Update(); };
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
      // After saving, the add form gets a fresh empty PublishingFormat, so the next add starts
      // blank instead of editing the object just saved.
      _addForm.Item = new PublishingFormatViewModel(new DataStore.Domain.PublishingFormat());
    }

    public override void SetSelected(object item)
    {
      _grid.Selected = item;
    }

    public override void UpdateGrid(UpdateOperation operation, object item)
    {
      _grid.UpdateGrid(operation, item);
    }

    protected override void SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
      base.SelectionChanged(sender,args);
      if (args.AddedItems.Count > 0)
      {
        _editForm.Item = args.AddedItems[0] as PublishingFormatViewModel;
      }
    }
  }
}
