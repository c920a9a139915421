using System;
using Infrastructure.ViewModels;
using DataStore.Domain;

namespace UI.Controls
{
    /// <summary>
    /// Carries the view model of the added cover; Cover reads through to its underlying domain
    /// object.
    /// </summary>
    public class CoverAddedEventArgs : EventArgs
    {
        private readonly CoverViewModel _cover;

        /// <summary>
        /// Gets the cover VM.
        /// </summary>
        /// <value>The cover VM.</value>
        public CoverViewModel CoverVM
        {
            get { return _cover; }
        }

        /// <summary>
        /// Gets the cover.
        /// </summary>
        /// <value>The cover.</value>
        public Cover Cover
        {
            // Read from the view model on each access rather than copied at construction.
            get { return _cover.Cover; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CoverAddedEventArgs"/> class.
        /// </summary>
        /// <param name="cover">The cover.</param>
        public CoverAddedEventArgs(CoverViewModel cover)
        {
            _cover = cover;
        }
    }

}
