/*
 * Sets the taskbar progress state when the Windows API Code Pack reports that the platform
 * supports it. Otherwise both overloads do nothing.
 */
using System.Windows;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace Infrastructure.Platform
{
    /// <summary>
    /// Provides support for Windows 7 required capabilities
    /// </summary>
    public static class Windows7
    {
        public static void SetProgressState(TaskbarProgressBarState state, Window window)
        {
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressState(state, window);
            }
        }

        /// <summary>
        /// Overload without a window, which leaves the choice of target window to the taskbar
        /// manager.
        /// </summary>
        public static void SetProgressState(TaskbarProgressBarState state)
        {
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressState(state);
            }
        }
    }
}
