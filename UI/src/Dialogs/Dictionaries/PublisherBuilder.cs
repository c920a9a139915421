/*
 * Sets up the form's grid, add panel and edit panel for publishers and connects them to the form.
 * Picking a row in the grid loads that company into the edit panel. The form's Add button saves
 * the add panel, and its Save button saves the edit panel. Build has to run before the controls
 * appear on the form.
 */
using System.Windows;
using System.Windows.Controls;
using Infrastructure.ViewModels;
using UI.Controls.Dictionaries;
namespace UI.Dialogs.Dictionaries
{
    public class PublisherBuilder : DictionaryBuilder
    {
        private readonly PublisherGrid _grid;
        private readonly PublisherDetailed _addPublisher;
        private readonly PublisherDetailed _editPublisher;
        public PublisherBuilder(DictionaryFormBase form) : base(form)
        {
            form.Title = "Publishers";
            _addPublisher = new PublisherDetailed();
            _editPublisher = new PublisherDetailed();
            _grid = new PublisherGrid();
            // Both this handler and the overridden SelectionChanged set the edited item, so the
            // same selection is assigned twice; the override also enables the edit tab.
            _grid.SelectionChanged += delegate(object sender, SelectionChangedEventArgs args)
                   {
                       if (args.AddedItems.Count > 0)
                    _editPublisher.Item = args.AddedItems[0] as CompanyViewModel;   
                   };
            _grid.SelectionChanged += SelectionChanged;
            // Add runs Save and Save runs Update, so a new company goes through the add panel and
            // changes go through the edit panel.
            Form.AddClicked += delegate(object b, RoutedEventArgs e)
                                   {
                                       Save();
                                   };
            Form.SaveClicked += delegate(object b, RoutedEventArgs e)
            {
                Update();
            };
        }

        public override void UpdateGrid(UpdateOperation operation, object item)
        {
            this._grid.UpdateGrid(operation, item);
        }

        protected override void SelectionChanged(object sender,  SelectionChangedEventArgs args)
        {
            base.SelectionChanged(sender, args);
            if (args.AddedItems.Count > 0)
                _editPublisher.Item = args.AddedItems[0] as CompanyViewModel; 
        }

        public override void Build()
        {
            Form.GridControl = _grid;
            Form.AddControl = _addPublisher;
            Form.EditControl = _editPublisher;
        }

        public override void Update()
        {
            _editPublisher.Save.Execute(null);
        }
        public override void Save()
        {
            _addPublisher.Save.Execute(null);
            // The add panel gets a new empty company, so the next add does not change the one just
            // saved.
            _addPublisher.Item = new CompanyViewModel(new DataStore.Domain.Company());
        }

        public override void SetSelected(object item)
        {
            _grid.Selected = item;
        }
    }

}
