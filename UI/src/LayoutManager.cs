/*
 * Saves, lists and restores docking layouts as .lyt files in a "layouts" folder beside the
 * executable; Save creates that folder and writes to a file the user picks, and Layouts scans the
 * folder lazily.
 */
namespace UI
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Windows;

	using AvalonDock;

	using Microsoft.WindowsAPICodePack.Dialogs;
	using Microsoft.WindowsAPICodePack.Shell;

	public static class LayoutManager
	{
		/// <summary>
		/// Based on the executable's location, not the working directory.
		/// </summary>
		public static readonly string LayoutPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "layouts");

		public static void Save(DockingManager manager)
		{
			// The folder must exist before it is offered as a place and start directory.
			CreateFolder();

			var dialog = new CommonSaveFileDialog
			{
				DefaultExtension = "lyt",
				Filters = { new CommonFileDialogFilter("Layout file", "*.lyt"), new CommonFileDialogFilter("All files", "*.*") },
			};

			dialog.AddPlace(LayoutPath, FileDialogAddPlaceLocation.Bottom);
			dialog.InitialDirectory = LayoutPath;

			// Cancelling writes nothing.
			if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
			{
				manager.SaveLayout(dialog.FileName);
			}
		}

		public static void CreateFolder()
		{
			if (!Directory.Exists(LayoutPath))
			{
				Directory.CreateDirectory(LayoutPath);
			}
		}

		public static IEnumerable<Layout> Layouts
		{
			get
			{
				// No folder yields an empty sequence; a file "dark.lyt" becomes the name "dark".
				if (Directory.Exists(LayoutPath))
				{
					foreach (string layoutFile in Directory.GetFiles(LayoutPath, "*.lyt"))
					{
						yield return new Layout(layoutFile, Path.GetFileNameWithoutExtension(layoutFile));
					}
				}
			}
		}

		public static void Restore(DockingManager manager, string path)
		{
			manager.RestoreLayout(path);
		}
	}
}
