// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: the common file and folder dialogs hand on to WPF's
// Microsoft.Win32 dialogs and the task dialog to MessageBox.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public enum FileDialogAddPlaceLocation
    {
        Bottom,
        Top
    }

    public class CommonFileDialogFilter
    {
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            Extensions = extensionList.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(e => "*." + e.TrimStart('*', '.')).ToList();
        }

        public string DisplayName { get; private set; }

        public IList<string> Extensions { get; private set; }

        /// <summary>The filter in Microsoft.Win32's form, such as "Bitmap|*.bmp".</summary>
        public override string ToString()
        {
            return DisplayName + "|" + string.Join(";", Extensions);
        }
    }

    public abstract class CommonFileDialog
    {
        private readonly List<string> _places = new List<string>();

        protected CommonFileDialog()
        {
            Filters = new Collection<CommonFileDialogFilter>();
        }

        protected CommonFileDialog(string name)
            : this()
        {
        }

        public string Title { get; set; }
        public string DefaultExtension { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool EnsurePathExists { get; set; }
        public bool EnsureValidNames { get; set; }
        public string InitialDirectory { get; set; }
        public Collection<CommonFileDialogFilter> Filters { get; private set; }
        public string FileName { get; protected set; }

        /// <summary>
        /// The location is ignored in this stub, so every place is added in the order of the calls,
        /// while the Code Pack puts the place at the top or bottom as asked.
        /// </summary>
        public void AddPlace(string path, FileDialogAddPlaceLocation location)
        {
            _places.Add(path);
        }

        protected abstract Microsoft.Win32.FileDialog CreateDialog();

        public virtual CommonFileDialogResult ShowDialog()
        {
            Microsoft.Win32.FileDialog dialog = CreateDialog();
            dialog.Title = Title;
            dialog.DefaultExt = DefaultExtension;
            dialog.CheckFileExists = EnsureFileExists;
            dialog.CheckPathExists = EnsurePathExists;
            dialog.ValidateNames = EnsureValidNames;
            dialog.InitialDirectory = InitialDirectory;
            dialog.Filter = string.Join("|", Filters.Select(f => f.ToString()));
            foreach (string place in _places)
            {
                dialog.CustomPlaces.Add(new Microsoft.Win32.FileDialogCustomPlace(place));
            }
            if (dialog.ShowDialog() != true)
                return CommonFileDialogResult.Cancel;
            FileName = dialog.FileName;
            return CommonFileDialogResult.Ok;
        }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        /// <summary>Picks a folder, through Microsoft.Win32.OpenFolderDialog, instead of a file.</summary>
        public bool IsFolderPicker { get; set; }

        public override CommonFileDialogResult ShowDialog()
        {
            if (!IsFolderPicker)
                return base.ShowDialog();
            var dialog = new Microsoft.Win32.OpenFolderDialog { Title = Title, InitialDirectory = InitialDirectory };
            if (dialog.ShowDialog() != true)
                return CommonFileDialogResult.Cancel;
            FileName = dialog.FolderName;
            return CommonFileDialogResult.Ok;
        }

        protected override Microsoft.Win32.FileDialog CreateDialog()
        {
            return new Microsoft.Win32.OpenFileDialog();
        }
    }

    public class CommonSaveFileDialog : CommonFileDialog
    {
        public CommonSaveFileDialog()
        {
        }

        public CommonSaveFileDialog(string name)
            : base(name)
        {
        }

        protected override Microsoft.Win32.FileDialog CreateDialog()
        {
            return new Microsoft.Win32.SaveFileDialog();
        }
    }

    public enum TaskDialogResult
    {
        None,
        Ok,
        Yes,
        No,
        Cancel,
        Retry,
        Close,
        CustomButtonClicked
    }

    public abstract class TaskDialogControl
    {
        protected TaskDialogControl(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class TaskDialogButton : TaskDialogControl
    {
        public TaskDialogButton(string name, string text)
            : base(name)
        {
            Text = text;
        }

        public string Text { get; set; }
        public bool Default { get; set; }
        public event EventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Shown as a MessageBox whose OK and Cancel stand for the first and second button (their texts
    /// are named in the message); Show returns the result the clicked button closed it with.
    /// </summary>
    public class TaskDialog
    {
        private TaskDialogResult _result = TaskDialogResult.None;

        public TaskDialog()
        {
            Controls = new Collection<TaskDialogControl>();
        }

        public bool Cancelable { get; set; }
        public string Text { get; set; }
        public string InstructionText { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// The handle is never read here, so the message box gets no owner window, unlike the Code
        /// Pack, whose task dialog is parented on this handle.
        /// </summary>
        public IntPtr OwnerWindowHandle { get; set; }
        public Collection<TaskDialogControl> Controls { get; private set; }

        public TaskDialogResult Show()
        {
            List<TaskDialogButton> buttons = Controls.OfType<TaskDialogButton>().ToList();
            string message = InstructionText + Environment.NewLine + Environment.NewLine + Text;
            if (buttons.Count == 0)
            {
                MessageBox.Show(message, Caption, MessageBoxButton.OK);
                return TaskDialogResult.Ok;
            }
            // Only the first two buttons can be chosen here, as OK and Cancel; a third or later
            // button never raises Click, unlike the Code Pack, which shows every custom button.
            message += Environment.NewLine + Environment.NewLine +
                       string.Join("   ", buttons.Take(2).Select((b, i) => (i == 0 ? "OK: " : "Cancel: ") + b.Text));
            bool cancelIsDefault = buttons.Count > 1 && buttons[1].Default;
            MessageBoxResult answer = MessageBox.Show(message, Caption,
                buttons.Count > 1 ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Question,
                cancelIsDefault ? MessageBoxResult.Cancel : MessageBoxResult.OK);
            _result = TaskDialogResult.Cancel;
            if (answer == MessageBoxResult.OK)
                buttons[0].RaiseClick();
            else if (buttons.Count > 1)
                buttons[1].RaiseClick();
            return _result;
        }

        public void Close(TaskDialogResult result)
        {
            _result = result;
        }
    }
}
