/*
 * Static file-system helpers. They read a whole stream into memory or to a file, check extensions,
 * names and paths before use, open self-deleting temp files, and add up directory sizes.
 * CheckDirectoryTraversal logs and throws rather than returning a result. Directory sizes are
 * summed by parallel recursion into shared counters updated with Interlocked.
 */
using System;
using System.IO;
using System.Web;
using Torrira.Diagnostic;
using System.Threading.Tasks;
using System.Threading;

namespace Torrira.Util
{
    public class FileHelper
    {
        /// <summary>
        /// Reads from the current position up to Length bytes, so the stream must support Length.
        /// The int cast limits the read to about 2 GB. Disposing the BinaryReader also closes the
        /// input stream.
        /// </summary>
        public static byte[] ConvertStreamToByteArray(Stream _stream)
        {
            using (var binaryReader = new BinaryReader(_stream))
            {
                return binaryReader.ReadBytes((int)_stream.Length);
            }
        }

        public static void WriteStreamToFile(Stream _inputStream, string _fileName)
        {
            // FileMode.Create replaces any existing file with the same name.
            using (var fileStream = new FileStream(_fileName, FileMode.Create))
            {
                using (var writer = new BinaryWriter(fileStream))
                {
                    writer.Write(ConvertStreamToByteArray(_inputStream));
                    writer.Close();
                }
            }
        }

        public static bool IsValidFileExtension(string filePath)
        {
            string[] validExtensions = { ".voa", ".zip", ".mdb", ".accdb", ".xml", ".txt", ".csv", ".xls", ".xlsx" };

            // The match is case-sensitive and includes the dot, so "data.csv" passes while
            // "data.CSV" and "data" fail.
            return Array.IndexOf(validExtensions, Path.GetExtension(filePath)) > -1;
        }

        public static bool IsValidFileName(string fileName)
        {
            // Besides characters the OS forbids, names containing a comma are rejected.
            return (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) == -1) && (fileName.IndexOf(",") == -1);
        }

        public static void CheckDirectoryTraversal(string path, string rootDirectory = null)
        {
            var dirTraversalFound = false;

            // Without a root, the path is URL-decoded and any ".." segment between '/' or '\'
            // counts as traversal. For example, "a/%2e%2e/b" decodes to "a/../b" and is rejected.
            if (string.IsNullOrWhiteSpace(rootDirectory))
            {
                var decoded = HttpUtility.UrlDecode(path);

                if (decoded != null && Array.Exists(decoded.Split('/', '\\'), segment => segment.Trim() == ".."))
                {
                    dirTraversalFound = true;
                }
            }
            else if (!Path.GetFullPath(path).StartsWith(Path.GetFullPath(string.Format("{0}{1}", rootDirectory, Path.DirectorySeparatorChar))))
            {
                dirTraversalFound = true;
            }

            if (dirTraversalFound)
            {
                var ex = new Exception("Attempted directory traversal: " + path);
                Logger.Error(ex);
                throw ex;
            }
        }

        public static FileStream CreateTempFileStream()
        {
            string tempFolderPath = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            var fileName = Guid.NewGuid().ToString();
            // The file gets a GUID name in the configured temp folder, which must already exist.
            // It is opened exclusively and removed by the OS when the stream is closed.
            return new FileStream(Path.Combine(tempFolderPath, fileName), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose);
        }

        /// <summary>
        /// The two parts of a directory's size: its own files and its subdirectories.
        /// GetDirectorySize runs both at once.
        /// </summary>
        private static readonly Func<DirectoryInfo, long>[] getDirectorySizeSteps = { GetDirectoryFilesSize, GetDirectorySubDirectoriesSize };

        public static long GetDirectorySize(DirectoryInfo directoryInfo)
        {
            long directorySize = 0;

            // Both steps write to the same local, so Interlocked.Add is needed to keep concurrent
            // additions from being lost.
            Parallel.ForEach(getDirectorySizeSteps, step => Interlocked.Add(ref directorySize, step.Invoke(directoryInfo)));

            return directorySize;
        }

        private static long GetDirectoryFilesSize(DirectoryInfo directoryInfo)
        {
            long directorySize = 0;

            // Adds the lengths of the files directly inside this folder, in parallel.
            Parallel.ForEach(directoryInfo.GetFiles(), file => Interlocked.Add(ref directorySize, file.Length));

            return directorySize;
        }

        private static long GetDirectorySubDirectoriesSize(DirectoryInfo directoryInfo)
        {
            long directorySize = 0;

            // Recurses through GetDirectorySize, so the total covers the whole tree below
            // directoryInfo.
            Parallel.ForEach(directoryInfo.GetDirectories(), directory => Interlocked.Add(ref directorySize, GetDirectorySize(directory)));

            return directorySize;
        }
    }
}
