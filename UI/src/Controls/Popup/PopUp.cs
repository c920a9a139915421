/*
 * Lays a shade over a target element in a transparent popup, with the Content panel inside the
 * shade. The constructor builds the panel, shade and popup once. Show queues sizing the shade to
 * the target and opening the popup, and Close queues hiding it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace UI.Controls.Popup
{
    /// <summary>
    /// A shade laid over an element while work for it runs; Content holds what the shade shows.
    /// Show and Close may be called from any thread.
    /// </summary>
    public class PopUp
    {
        private readonly FrameworkElement _target;
        private readonly BackgroundShade _shade;
        private readonly System.Windows.Controls.Primitives.Popup _popup;

        public PopUp(FrameworkElement target)
        {
            _target = target;
            Content = new Grid();
            _shade = new BackgroundShade { Content = Content };
            _popup = new System.Windows.Controls.Primitives.Popup
                         {
                             PlacementTarget = target,
                             Placement = PlacementMode.Relative,
                             AllowsTransparency = true,
                             Child = _shade
                         };
        }

        /// <summary>
        /// The same Grid the shade displays, so children added here appear on the shade.
        /// </summary>
        public Panel Content { get; private set; }

        public void Show()
        {
            // BeginInvoke returns at once; a Close called right after Show runs after it, in queue
            // order.
            _popup.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // Read when the queued action runs, so a 300x200 target gives a 300x200 shade,
                    // and later resizes apply only on the next Show.
                    _shade.Width = _target.ActualWidth;
                    _shade.Height = _target.ActualHeight;
                    _popup.IsOpen = true;
                }));
        }

        public void Close()
        {
            _popup.Dispatcher.BeginInvoke(new System.Action(() => _popup.IsOpen = false));
        }
    }
}
