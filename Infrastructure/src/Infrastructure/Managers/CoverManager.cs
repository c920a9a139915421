using System;
using System.IO;
using System.Net;
using System.Diagnostics.Contracts;

namespace Infrastructure.Managers
{
    public class CoverManager
    {
        public string CoverFolder
        {
            get
            {
                // A folder chosen in Options comes first.
                if (!String.IsNullOrEmpty(Settings.Default.CoverFolder))
                {
                    return Settings.Default.CoverFolder;
                }
                Contract.Requires(!String.IsNullOrEmpty(CurrentData.Current.BookshelfPath));
                // Otherwise the folder is named Covers and sits beside the collection file: for
                // C:\Books\shelf.db it is C:\Books\Covers. BookshelfPath must be set first.
                var coverFolder = Path.Combine(Path.GetDirectoryName(CurrentData.Current.BookshelfPath), "Covers");
                return coverFolder;
            }
        }

        public string GenerateFileName(string path)
        {
            Contract.Requires(!String.IsNullOrEmpty(path));
            // A new Guid keeps the source file's extension, so names never collide: a.jpg might
            // become 3f2c…e1.jpg.
            var fileName = Guid.NewGuid() + Path.GetExtension(path);
            return fileName;
        }

        public void CheckCoverDirectory()
        {
            Contract.Ensures(Directory.Exists(CoverFolder));
            if (!Directory.Exists(CoverFolder))
            {
                Directory.CreateDirectory(CoverFolder);
            }
        }

        /// <summary>
        /// Downloads into the cover folder, creating the folder if needed, and returns the full
        /// local path.
        /// </summary>
        public string Download(Uri path)
        {
            Contract.Requires(path != null);
            Contract.Ensures(File.Exists(Contract.Result<string>()));

            CheckCoverDirectory();
            
            // The path alone, without a query string, gives the extension.
            var filePath = path.AbsolutePath;
            var fileName = GenerateFileName(filePath);

            var destinationPath = Path.Combine(CoverFolder, fileName);

            using (var myWebClient = new WebClient())
            {
                myWebClient.DownloadFile(path, destinationPath);
            }

            return destinationPath;
        }

        /// <summary>
        /// This copies the file and does not move it; the source stays.
        /// </summary>
        public string MoveFile(Uri path)
        {
            Contract.Requires(path != null);
            Contract.Ensures(File.Exists(Contract.Result<string>()));

            CheckCoverDirectory();

            var filePath = path.LocalPath;
            var fileName = GenerateFileName(filePath);

            var destinationPath = Path.Combine(CoverFolder, fileName);
            
            File.Copy(filePath, destinationPath);

            return destinationPath;
        }
    }
}
