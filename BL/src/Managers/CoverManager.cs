/*
 * Puts cover images into a Covers folder beside the bookshelf file, either by downloading them
 * from a URI or by copying a local file. Each copy gets a new GUID name that keeps the source
 * extension. Download and MoveFile both ensure the folder exists first and return the full path of
 * the new file.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics.Contracts;
using Microsoft.Practices.Composite.Events;
using System.IO;
using System.Net;

namespace BL.Managers {
	public class CoverManager {

		public string CoverFolder {
			get {
				Contract.Requires(!string.IsNullOrEmpty(CurrentData.Current.BookshelfPath));
				// The folder is derived from CurrentData.Current.BookshelfPath on every access, so
				// a bookshelf at C:\Books\shelf.db gives C:\Books\Covers.
				string result = Path.Combine(Path.GetDirectoryName(CurrentData.Current.BookshelfPath), "Covers");
				return result;
			}
		}

		public string GenerateFileName(string path) {
			Contract.Requires(!string.IsNullOrEmpty(path));
			// A fresh GUID on each call means repeated imports of the same file never overwrite
			// each other, and a source ending in .jpg yields the GUID followed by .jpg.
			string result = Guid.NewGuid() + Path.GetExtension(path);
			return result;
		}

		public void CheckCoverDirectory() {
			if (!Directory.Exists(CoverFolder)) {
				Directory.CreateDirectory(CoverFolder);
			}
		}

		public string Download(Uri path) {
			Contract.Requires(path != null);
			Contract.Ensures(File.Exists(Contract.Result<string>()));

			CheckCoverDirectory();

			// The extension comes from the path alone, without a query string.
			var absolutePath = path.AbsolutePath;
			var fileName = GenerateFileName(absolutePath);
			var newPath = Path.Combine(CoverFolder, fileName);
			using (var webClient = new WebClient()) {
				webClient.DownloadFile(path, newPath);
			}

			return newPath;
		}

		public string MoveFile(Uri path) {
			Contract.Requires(path != null);
			Contract.Ensures(File.Exists(Contract.Result<string>()));

			// LocalPath gives the file's real name, without escapes such as %20; the cover folder
			// is created here as in Download.
			CheckCoverDirectory();

			var absolutePath = path.LocalPath;
			var fileName = GenerateFileName(absolutePath);
			var newPath = Path.Combine(CoverFolder, fileName);
			File.Copy(absolutePath, newPath);

			return newPath;
		}
	}
}
