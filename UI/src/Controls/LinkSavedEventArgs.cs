using System;
using Infrastructure.ViewModels;
using DataStore.Domain;

namespace UI.Controls
{
    /// <summary>
    /// Carries the link that AddLink has just taken from the user.
    /// </summary>
    public class LinkSavedEventArgs : EventArgs
    {
        private readonly LinkViewModel _link;

        public LinkViewModel LinkVM
        {
            get { return _link; }
        }

        public Link Link
        {
            get { return _link.Link; }
        }

        public LinkSavedEventArgs(LinkViewModel link)
        {
            _link = link;
        }
    }
}
