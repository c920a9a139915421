/*
 * Wraps one Keyword for binding. It passes Id and Text through to the entity with change
 * notification and adds a Selected flag that is kept only here. Validation messages come from the
 * entity's IDataErrorInfo implementation, and every query asks WPF to re-evaluate command states.
 * State is never set here, so it keeps whatever the base class sets.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;

namespace Infrastructure.ViewModels
{
    public class KeywordViewModel : DataModelSingle<Keyword>, IDataErrorInfo
    {
        private bool _selected;

        public KeywordViewModel(IEventAggregator eventAggregator, Keyword keyword)
            : base(eventAggregator, keyword)
        {
        }

        public Keyword Keyword
        {
            get { return Item; }
        }

        public virtual Guid Id
        {
            get { return Item.Id; }
            set
            {
                Item.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public virtual string Text
        {
            get { return Item.Text; }
            set
            {
                Item.Text = value;
                OnPropertyChanged("Text");
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Unlike the entity-backed properties, Selected is not stored on the Keyword.
                _selected = value;
                OnPropertyChanged("Selected");
            }
        }

        #region IDataErrorInfo Members

        public string Error
        {
            get { return ((IDataErrorInfo)Item).Error; }
        }

        public string this[string columnName]
        {
            get
            {
                // Call Item's Error Checker and set the Message in the View
                var result = String.Empty;
                // The cast requires Keyword to implement IDataErrorInfo.
                result = ((IDataErrorInfo)Item)[columnName];
                // Re-querying commands after each validation check keeps their enabled state in
                // step with edits.
                CommandManager.InvalidateRequerySuggested();
                return result;
            }
        }

        #endregion
    }
}
