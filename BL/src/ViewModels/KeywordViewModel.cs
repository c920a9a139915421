/*
 * Wraps a Keyword for data binding. Id and Text write straight through to the model and raise
 * change notices, Selected is kept only in the view model, and validation lookups are passed on to
 * the model's IDataErrorInfo.
 */
namespace BL.ViewModels
{
    using System;
    using System.ComponentModel;

    using DataStore.Domain;

    using Microsoft.Practices.Composite.Events;

    using BL.Events;

    public class KeywordViewModel : DataModelSingle<Keyword>, IDataErrorInfo
    {
        /// <summary>
        /// Kept only here and never written to the Keyword, so selection is not saved with the
        /// model.
        /// </summary>
        private bool _selected;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventAggregator">Prism event aggregator</param>
        /// <param name="keyword">Keyword to use as the model</param>
        public KeywordViewModel(IEventAggregator eventAggregator, Keyword keyword) : base(eventAggregator, keyword) 
        {
        }


        /// <summary>
        /// Returns the wrapped model itself, so a caller can get the Keyword back from this view
        /// model.
        /// </summary>
        public Keyword Keyword
        {
            get { return Item; }
        }


        /// <summary>
        /// Returns the keyword's unique ID number.
        /// </summary>
        public virtual Guid Id {
            get { return Item.Id; }
            // Unlike the catalog item setters, this raises a change notice even when the value is
            // unchanged.
            set { Item.Id = value; OnPropertyChanged("Id"); }
        }


        /// <summary>
        /// Text of the keyword
        /// </summary>
        public virtual string Text {
            get { return Item.Text; }
            set { Item.Text = value; OnPropertyChanged("Text"); }
        }


        public bool Selected {
            get { return _selected; }
            set { _selected = value; OnPropertyChanged("Selected"); }
        }


        public string Error {
            get { return (Item as IDataErrorInfo).Error; }
        }


        public string this[string columnName] {
            get
            {
                var result = string.Empty;

                result = (Item as IDataErrorInfo)[columnName];
                // Makes WPF re-query CanExecute on its commands after each validation lookup.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();

                return (result);
            }
        }
    }
}
