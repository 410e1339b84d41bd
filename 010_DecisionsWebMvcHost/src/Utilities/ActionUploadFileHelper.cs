/*
 * Files are tied to an action by id. Upload writes a stream to <fileName>_<id>, and
 * GetUploadedFile returns the inline file if one is given, else the newest stored file ending in
 * _<id>. Before reading, GetUploadedFile sweeps out files last written a day or more ago; a static
 * flag skips later sweeps in the same application domain.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using TorveNor.Data.DataTypes;

namespace Decisions.Web.Mvc.Host.Utilities
{
    /// <summary>
    /// Stores uploaded files under ~/upload and decodes files sent inline as base64, else reads
    /// the stored upload.
    /// </summary>
    internal static class ActionUploadFileHelper
    {
        
        #region fields
        
        /// <summary>
        /// Becomes true only after a sweep finishes without error, so a failed sweep is retried on
        /// the next call.
        /// </summary>
        static bool isUploadCleaned = false;

        #endregion

        #region public
        
        internal static FileData GetUploadedFile(string actionUniqueId, string base64EncodedFile = null)
        {
            if (string.IsNullOrEmpty(actionUniqueId))
                return null;
            if (!isUploadCleaned) { SweepUploadFolder(); }

            FileData uploadedFile = null;

            if (!String.IsNullOrEmpty(base64EncodedFile))
            {
                uploadedFile = new FileData();
                // Expected format is "fileName,base64data"; the last comma ends the name, and a missing
                // data part breaks the split or the decode.
                int separatorIndex = base64EncodedFile.LastIndexOf(',');
                // "a,b.txt,<data>" yields the name a,b.txt because only the last comma separates;
                // inline data is decoded in memory and never written to the folder.
                string[] FileInformation = new[] { base64EncodedFile.Substring(0, separatorIndex), base64EncodedFile.Substring(separatorIndex + 1) };
                uploadedFile.FileName = FileInformation[0];
                uploadedFile.Contents = Convert.FromBase64String(FileInformation[1]);
            }
            else
            {
                // Without inline data, the latest file that Upload stored for this id is read;
                // its name is the part before the "_<id>" suffix.
                string suffix = Path.GetFileName(ConstructFilePath(actionUniqueId, string.Empty));
                // ConstructFilePath with an empty name ends in _<id> with invalid characters
                // stripped; when several files match, the newest by last write time wins.
                string storedPath = Directory.GetFiles(UploadFolderPath).Where(f => f.EndsWith(suffix, StringComparison.Ordinal)).OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
                if (storedPath != null)
                {
                    uploadedFile = new FileData();
                    uploadedFile.FileName = Path.GetFileName(storedPath.Substring(0, storedPath.Length - suffix.Length));
                    uploadedFile.Contents = File.ReadAllBytes(storedPath);
                }
            }
            
            return uploadedFile;
        }
        /// <summary>
        /// File.Create replaces an earlier file with the same name and id, and the caller's stream
        /// is closed after the copy.
        /// </summary>
        internal static void Upload(string actionUniqueId, string fileName, Stream stream)
        {
            using (var outputStream = File.Create(ConstructFilePath(actionUniqueId, fileName)))
            {
                stream.CopyTo(outputStream);
            }
            stream.Close();
        }

        #endregion

        #region private
        
        private static string ConstructFilePath(string actionUniqueId, string fileName)
        {
            // Characters invalid in file names are removed from the id, so x/y becomes xy, and any
            // directory part of the name is dropped.
            actionUniqueId = Path.GetInvalidFileNameChars().Aggregate(actionUniqueId, (current, c) => current.Replace(c.ToString(), ""));
            fileName = Path.GetFileName(fileName);
            return Path.Combine(UploadFolderPath, $"{fileName}_{actionUniqueId}");
        }

        private static string uploadPath;

        private static string UploadFolderPath
        {
            // Each read maps ~/upload through the current HttpContext and creates the folder if it
            // is missing, whatever uploadPath held, so a request must be in progress.
            get
            {
                if (String.IsNullOrEmpty(uploadPath))
                {
                    uploadPath = HttpContext.Current.Server.MapPath("~/upload");
                    if (!Directory.Exists(uploadPath))
                    {
                        Directory.CreateDirectory(uploadPath);
                    }
                }
                else
                {
                    uploadPath = HttpContext.Current.Server.MapPath("~/upload");
                    if (!Directory.Exists(uploadPath))
                    {
                        Directory.CreateDirectory(uploadPath);
                    }
                }
                return uploadPath;
            }
            set {
                uploadPath = HttpContext.Current.Server.MapPath("~/upload");
                if (!Directory.Exists(uploadPath))
                {
                    Directory.CreateDirectory(uploadPath);
                }
            }
        }

        private static void SweepUploadFolder()
        {

            // Any exception, including one from deleting a single file, ends the sweep and is
            // swallowed, leaving the flag false.
            try
            {
                var fileList = Directory.GetFiles(UploadFolderPath);

                foreach (var file in fileList)
                {
                    var fileInfo = new FileInfo(file);
                    var timespan = DateTime.UtcNow - fileInfo.LastWriteTimeUtc;
                    // Days counts whole days, so a file written 23 hours ago stays and one written
                    // 25 hours ago is deleted.
                    if (timespan.Days >= 1)
                    {
                        fileInfo.Delete();
                    }
                }
                isUploadCleaned = true;
            }
            catch
            {
            }
        }

        #endregion
    }
}
