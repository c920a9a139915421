// Stand-in for Microsoft.WindowsAPICodePack.Taskbar and .Shell: the jump list and the taskbar
// progress hand on to System.Windows.Shell.
using System;
using System.Windows;
using System.Windows.Shell;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Indeterminate,
        Normal,
        Error,
        Paused
    }

    public class JumpList
    {
        private readonly System.Windows.Shell.JumpList _list;

        private JumpList(System.Windows.Shell.JumpList list)
        {
            _list = list;
        }

        public static JumpList CreateJumpList()
        {
            var list = System.Windows.Shell.JumpList.GetJumpList(Application.Current) ?? new System.Windows.Shell.JumpList();
            list.ShowRecentCategory = true;
            return new JumpList(list);
        }

        public void AddToRecent(string path)
        {
            System.Windows.Shell.JumpList.AddToRecentCategory(path);
        }

        public void Refresh()
        {
            System.Windows.Shell.JumpList.SetJumpList(Application.Current, _list);
            _list.Apply();
        }
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager _instance = new TaskbarManager();

        public static TaskbarManager Instance
        {
            get { return _instance; }
        }

        public static bool IsPlatformSupported
        {
            // This stub gives true on any Windows version, where the Code Pack requires Windows 7
            // or later.
            get { return OperatingSystem.IsWindows(); }
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            if (Application.Current != null && Application.Current.MainWindow != null)
                SetProgressState(state, Application.Current.MainWindow);
        }

        public void SetProgressState(TaskbarProgressBarState state, Window window)
        {
            if (window.TaskbarItemInfo == null)
                window.TaskbarItemInfo = new TaskbarItemInfo();
            window.TaskbarItemInfo.ProgressState = state == TaskbarProgressBarState.NoProgress
                ? TaskbarItemProgressState.None
                : (TaskbarItemProgressState)Enum.Parse(typeof(TaskbarItemProgressState), state.ToString());
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell
{
    // The program imports this namespace without using a type from it.
    internal static class NamespaceMarker
    {
    }
}
