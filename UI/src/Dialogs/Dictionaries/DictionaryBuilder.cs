/*
 * Base for builders that fill a DictionaryFormBase with its controls and handle its buttons; the
 * base only enables the edit tab when the selection changes.
 */
using System.Windows.Controls;

namespace UI.Dialogs.Dictionaries
{
    public abstract class DictionaryBuilder
    {
        public DictionaryFormBase Form { get; internal set; }
        public DictionaryBuilder(DictionaryFormBase form) 
        {
            Form = form;
        }
        public abstract void Build();
        public abstract void Update();
        public abstract void Save();

        public abstract void SetSelected(object item);

        public abstract void UpdateGrid(UpdateOperation operation, object item);

        /// <summary>
        /// Overrides should call this method so that the edit tab still gets enabled.
        /// </summary>
        protected virtual void SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            Form.EditTab.IsEnabled = true;
        }
    }
}
