using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Torrira.Installer.SharpZipWrapper
{
    /// <summary>
    /// Zips and unzips the installer's module packages and backups with SharpZipLib.
    /// </summary>
    public class ZipHelper
    {
        /// <summary>
        /// Extracts the whole zip into the destination folder, overwriting files. Returns false
        /// and adds the exception to _errors when the extraction fails.
        /// </summary>
        public bool FastExtractFromZip(string _zipFile, string _destination, List<Exception> _errors)
        {
            try
            {
                new FastZip().ExtractZip(_zipFile, _destination, null);
                return true;
            }
            catch (Exception ex)
            {
                if (_errors != null)
                    _errors.Add(ex);
                return false;
            }
        }

        /// <summary>
        /// Extracts every entry of the zip, opened with _password when it is not empty. Errors go
        /// to _errors and give false.
        /// </summary>
        public bool ExtractFilesFromZip(string _zipFile, string _destination, string _password, List<string> _errors)
        {
            return ExtractFilesFromZip(_zipFile, _destination, null, _password, _errors);
        }

        /// <summary>
        /// Extracts the entries whose file name is in _includeFileNames (all entries when null),
        /// keeping their folders under _destination. Without an error list, errors are thrown.
        /// </summary>
        public bool ExtractFilesFromZip(string _zipFile, string _destination, List<string> _includeFileNames, string _password, List<string> _errors)
        {
            try
            {
                using (ZipFile zip = new ZipFile(_zipFile))
                {
                    if (!string.IsNullOrEmpty(_password))
                        zip.Password = _password;
                    foreach (ZipEntry entry in zip)
                    {
                        if (!entry.IsFile)
                            continue;
                        string name = entry.Name.Replace('\\', '/');
                        if (_includeFileNames != null && !_includeFileNames.Exists(n => string.Equals(n, Path.GetFileName(name), StringComparison.OrdinalIgnoreCase)))
                            continue;
                        string target = Path.Combine(_destination, name.Replace('/', Path.DirectorySeparatorChar));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        using (Stream input = zip.GetInputStream(entry))
                        using (FileStream output = File.Create(target))
                            input.CopyTo(output);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (_errors == null)
                    throw;
                _errors.Add(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the files into the zip under their path relative to _basePath (the file name
        /// alone for a file outside it). With _overwrite an existing zip is replaced, else the
        /// files are added to it. Without an error list, errors are thrown.
        /// </summary>
        public bool AddFilesToZip(string _zipFile, string _basePath, List<string> _files, string _password, bool _overwrite, List<string> _errors)
        {
            try
            {
                if (_overwrite && File.Exists(_zipFile))
                    File.Delete(_zipFile);
                using (ZipFile zip = File.Exists(_zipFile) ? new ZipFile(_zipFile) : ZipFile.Create(_zipFile))
                {
                    if (!string.IsNullOrEmpty(_password))
                        zip.Password = _password;
                    string basePath = Path.GetFullPath(_basePath ?? ".").TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                    zip.BeginUpdate();
                    foreach (string file in _files)
                    {
                        string fullName = Path.GetFullPath(file);
                        string entryName = fullName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullName.Substring(basePath.Length) : Path.GetFileName(fullName);
                        zip.Add(fullName, entryName.Replace(Path.DirectorySeparatorChar, '/'));
                    }
                    zip.CommitUpdate();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (_errors == null)
                    throw;
                _errors.Add(ex.Message);
                return false;
            }
        }
    }
}
