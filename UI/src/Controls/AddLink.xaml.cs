/*
 * Code-behind for a user control that edits a new link through a LinkViewModel set as its data
 * context. Confirming raises LinkSaved with the edited view model and then binds a fresh empty
 * one, while cancelling only swaps in a fresh empty one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Infrastructure.ViewModels;

namespace UI.Controls
{
    public partial class AddLink : UserControl
    {
        public event EventHandler<LinkSavedEventArgs> LinkSaved;
        public void OnLinkSaved(object sender, LinkSavedEventArgs e)
        {
            // Raises nothing when no handler is subscribed.
            if (LinkSaved != null)
            {
                LinkSaved(sender, e);
            }
        }

        private LinkViewModel _link;

        public AddLink()
        {
            InitializeComponent();

            _link = new LinkViewModel(new DataStore.Domain.Link());
            this.DataContext = _link;
        }

        private void AddCancel_AddClicked(object sender, RoutedEventArgs e)
        {
            OnLinkSaved(this, new LinkSavedEventArgs(_link));
            // Replaced only after raising the event, so handlers get the edited link while the
            // form resets to blank.
            _link = new LinkViewModel(new DataStore.Domain.Link());
            this.DataContext = _link;
        }

        private void AddCancel_CancelClicked(object sender, RoutedEventArgs e)
        {
            _link = new LinkViewModel(new DataStore.Domain.Link());
            this.DataContext = _link;
        }
    }
}
