/*
 * Copies multimedia template files into per-client folders under a media root and records each
 * newly copied file in that client's A4Survey_Client_{id} database. Each template folder becomes a
 * category, and each file gets a media type chosen from its extension against the client's
 * VMM_MediaType rows. A separate path copies shared default files into the root's Default folder
 * without touching any database. File and folder errors are logged through the owning module and
 * turn into a false result, while category-creation failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Torrira.Installer.Helpers
{
    public class MultimediaHelper
    {
        
        /// <summary>
        /// Source folder whose files and subfolders are copied; the callers shown pass the template
        /// directory.
        /// </summary>
        string sourcePath;
        string multimediaInitialDataPhysicalPath;
        /// <summary>
        /// Module that receives every error step this helper reports.
        /// </summary>
        BaseInstallerModule module;
        /// <summary>
        /// Finds or inserts a category by name with ContextId 0 and returns its Id, so repeated
        /// runs reuse the same row.
        /// </summary>
        const string CreateCategorySQL = 
            @"IF NOT EXISTS (SELECT [Name] FROM [VMM_Category] WHERE [Name] = @name)
	                                                    INSERT INTO [dbo].[VMM_Category] ([ContextId] ,[Name]) VALUES (0, @name)
                                                    SELECT [Id] FROM [VMM_Category] WHERE [Name] = @name";

        /// <summary>
        /// Inserts a file row only when that category has no row with the same name, then returns
        /// the existing or new Id.
        /// </summary>
        const string CreateMultimediaFileSQL = 
            @"IF NOT EXISTS (SELECT [Name] FROM [VMM_File] WHERE [CategoryId] = @categoryId AND [Name] = @name)
	                                                    INSERT INTO [dbo].[VMM_File] ([ContextId] ,[Name], [Url], [MediaTypeId], [CategoryId], [QuestionnaireId]) VALUES (0, @name, @url, @mediaTypeId, @categoryId, 0)
                                                    SELECT [Id] FROM [VMM_File] WHERE [CategoryId] = @categoryId AND [Name] = @name";
        const string GetMediaTypesSQL = @"SELECT [Id], [Name] FROM [VMM_MediaType]";

        /// <summary>
        /// Media types cached by GetMultimediaTypes on first use and reused for the life of this
        /// instance.
        /// </summary>
        Dictionary<int, string> multimediaTypes;

        public MultimediaHelper(string _sourcePath, string _multimediaInitialDataPhysicalPath, BaseInstallerModule _module)
        {
            sourcePath = _sourcePath;
            multimediaInitialDataPhysicalPath = _multimediaInitialDataPhysicalPath;
            module = _module;
        }

        /// <summary>
        /// Creates the root and its Thumbcache and Default subfolders. Directory.CreateDirectory
        /// also creates missing parents and does nothing for folders that already exist.
        /// </summary>
        public void CreateMultimediaDirectories()
        {
            Directory.CreateDirectory(multimediaInitialDataPhysicalPath);
            Directory.CreateDirectory(string.Format("{0}\\Thumbcache\\", multimediaInitialDataPhysicalPath));
            Directory.CreateDirectory(string.Format("{0}\\Default\\", multimediaInitialDataPhysicalPath));
        }

        /// <summary>
        /// Copies the source tree into each client's folder in turn and returns false if any client
        /// copy failed, after trying all of them. A missing source folder returns false before any
        /// client is touched; an exception from category creation ends the loop and propagates.
        /// </summary>
        public bool UpdateMediaFiles(List<int> _clientIdList, int _userId)
        {
            if (!Directory.Exists(sourcePath))
            {
                return false;
            }
            bool result = true;
            foreach (var clientId in _clientIdList)
            {
                string clientPhysicalPath = GetClientPhysicalPath(clientId, _userId);
                if (!CopyMultimediaFolder(clientId, sourcePath, clientPhysicalPath))
                {
                    result = false;
                }
            }
            return result;
        }

        public bool ImportInitialData(int clientId, int userId)
        {
            return ImportFromFolder(clientId, userId);
        }

        private bool ImportFromFolder(int clientId, int userId)
        {
            if (!Directory.Exists(sourcePath))
            {
                return false;
            }
            var clientPhysicalPath = GetClientPhysicalPath(clientId, userId);
            return CopyMultimediaFolder(clientId, sourcePath, clientPhysicalPath);
        }

        /// <summary>
        /// Copies the top-level files of the sibling MultimediaDefault folder into the Default
        /// folder under the root. Subfolders are ignored, nothing is written to a database, and
        /// files already present at the destination are left unchanged.
        /// </summary>
        public bool ImportDefaultFolder()
        {
            var defaultSrc = sourcePath.Replace("MultimediaTemplate", "MultimediaDefault");
            if (!Directory.Exists(defaultSrc))
            {
                return false;
            }

            var destination = string.Format("{0}\\Default\\", multimediaInitialDataPhysicalPath);
            bool totalSuccess = true;
            try
            {
                if (!Directory.Exists(destination))
                {
                    Directory.CreateDirectory(destination);
                }

                foreach (var file in Directory.GetFiles(defaultSrc))
                {
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    var innerfileName = Path.GetFileName(file);
                    var newFile = Path.Combine(destination, innerfileName);
                    try
                    {
                        if (!File.Exists(newFile))
                        {
                            File.Copy(file, newFile);

                        }
                    }
                    catch(Exception ex)
                    {
                        module.DoVerboseStep(module, "Error while copying multimedia files", ex, InstallationProcessState.Processing, InstallationHealthState.Error, true);
                        // A failed copy is logged and marks the result false, but the remaining
                        // files are still tried.
                        totalSuccess = false;
                    }
                }
            }
            catch(Exception eex)
            {
                module.DoVerboseStep(module, "Error while creating multimedia folder", eex, InstallationProcessState.Processing, InstallationHealthState.Error, true);
                totalSuccess = false;
            }

            return totalSuccess;
        }

        /// <summary>
        /// Joins the root with the client id; for example, root X:\media and client 7 give
        /// X:\media\7.
        /// </summary>
        private string GetClientPhysicalPath(int clientId, int userId)
        {
            return Path.Combine(FilePhysicalRootPath, GetCurrentClientDirName(clientId));
        }

        private string GetCurrentClientDirName(int clientId)
        {
            return clientId.ToString();
        }

        /// <summary>
        /// Media root that always ends with a separator: X:\media becomes X:\media\, while
        /// X:\media/ is kept as is. An empty configured root is replaced by a built-in default
        /// path.
        /// </summary>
        private string FilePhysicalRootPath
        {
            get
            {
                string defaultPath = "C:\\TorriraProjects\\SurveyAuthoringTool\\Dev\\Torrira.SAT\\ImageLibrary\\";
                var rootPath = String.IsNullOrEmpty(multimediaInitialDataPhysicalPath) ? defaultPath : multimediaInitialDataPhysicalPath;

                if (rootPath.EndsWith("/") || rootPath.EndsWith("\\"))
                {
                    return rootPath;
                }
                return rootPath + "\\";
            }

        }


        /// <summary>
        /// Copies one folder's files into destinationPath and registers them under one category,
        /// then recurses into each subfolder with the same destination. The files therefore land
        /// flat in one client folder, while the categories keep the hierarchy: top-level files go
        /// to Default, subfolder Logos becomes Logos, and its child Brand becomes Logos-Brand. A
        /// name already present at the destination is neither copied nor registered, so only the
        /// first same-named file processed is kept.
        /// </summary>
        private bool CopyMultimediaFolder(int clientId, string sourcePath, string destinationPath, string categoryName = null)
        {
            bool result = true;
            // The category is created outside the try block, so a database error rethrown by
            // CreateMultimediaCategory leaves this method and its callers.
            var currentCategoryId = CreateMultimediaCategory(clientId, categoryName ?? "Default");

            try
            {
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }

                foreach (var file in Directory.GetFiles(sourcePath))
                {
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    var innerfileName = Path.GetFileName(file);
                    var newFile = Path.Combine(destinationPath, innerfileName);
                    try
                    {
                        if (!File.Exists(newFile))
                        {
                            File.Copy(file, newFile);
                            // Registration happens only right after a successful copy; if it
                            // throws, the file stays on disk and the result becomes false.
                            AddFileToCategory(clientId, fileName, currentCategoryId, innerfileName);
                        }
                    }
                    catch(Exception ex)
                    {
                        module.DoVerboseStep(module, "Error while copying multimedia files", ex, InstallationProcessState.Processing, InstallationHealthState.Error, true);
                        result = false;
                    }
                }
            }
            catch(Exception exception)
            {
                module.DoVerboseStep(module, "Error while creating multimedia folder", exception, InstallationProcessState.Processing, InstallationHealthState.Error, true);
                result = false;
            }

            foreach (var subfolder in Directory.GetDirectories(sourcePath))
            {
                string name = Path.GetFileName(subfolder);
                // The non-short-circuit & makes every subfolder run even after an earlier failure.
                result = result & CopyMultimediaFolder(clientId, Path.Combine(sourcePath, subfolder), destinationPath, String.IsNullOrEmpty(categoryName) ? name : (categoryName + "-" + name));

            }
            return result;
        }

        /// <summary>
        /// Validates the input, then finds or creates the category in the client's database and
        /// returns its Id. A client id of 0 or a blank name throws ArgumentException, which is
        /// logged and rethrown like any database error.
        /// </summary>
        private int CreateMultimediaCategory(int clientId, string name)
        {
            try
            {
                if (clientId == 0)
                {
                    throw new ArgumentException("Invalid client" + clientId.ToString(), "clientId");
                }
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new ArgumentException("Invalid parameter value: " + name, "name");
                }
                var builder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
                builder.InitialCatalog = string.Format("A4Survey_Client_{0}", clientId); 
                using (var connection = new SqlConnection(builder.ConnectionString))
                {
                    using (var cmd = new SqlCommand(CreateCategorySQL, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("name", name);
                        return (int)cmd.ExecuteScalar();
                    }
                }
            }
            catch(Exception ex)
            {
                module.DoVerboseStep(module, "Error while creating multimedia category in database", ex, InstallationProcessState.Processing, InstallationHealthState.Error,true);
                throw;
            }
        }

        /// <summary>
        /// Inserts or finds the file row in the client's database and returns its Id; Url stores
        /// the file name with its extension, and Name stores it without.
        /// </summary>
        private int AddFileToCategory(int clientId, string name, int categoryId, string url)
        {

            var builder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
            builder.InitialCatalog = string.Format("A4Survey_Client_{0}", clientId); 
            using (var connection = new SqlConnection(builder.ConnectionString))
            {
                using (var cmd = new SqlCommand(CreateMultimediaFileSQL, connection))
                {
                    connection.Open();
                    cmd.Parameters.AddWithValue("name", name);
                    cmd.Parameters.AddWithValue("url", url);
                    cmd.Parameters.AddWithValue("mediaTypeId", FindMediaTypeFromFileName(clientId, url));
                    cmd.Parameters.AddWithValue("categoryId", categoryId);
                    return (int)cmd.ExecuteScalar();
                }
            }
           
        }

        #region Identify Multimedia type
        /// <summary>
        /// Find the Multimedia type of a file from a file name.
        /// </summary>
        /// <param name="fileName">File name of the file for which to  find the type.</param>
        /// <returns>The multimedia type id of the given file name.</returns>
        private int FindMediaTypeFromFileName(int clientId, string fileName)
        {
            var plainTextMultimediaExtensions = new string[]
                    {
                        "html",
                        "htm",
                        "xhtml",
                        "xht",
                        "xml"
                    };
            var movieMultimediaExtensions = new string[]
                    {
                        "aaf",
                        "3gp",
                        "asf",
                        "avi",
                        "m4v",
                        "mkv",
                        "mpeg",
                        "wmv"
                    };
            // The extension is lowered and stripped of its dot, so clip.MKV gives mkv; a file
            // without an extension gives an empty string and matches neither list.
            var extension = Path.GetExtension(fileName).TrimStart('.').ToLower();
            var isPlainTextMultimedia = plainTextMultimediaExtensions.Contains(extension);
            var isMovieMultimedia = movieMultimediaExtensions.Contains(extension);

            int? fallBackMediaType = null;

            foreach (var multimedia in GetMultimediaTypes(clientId))
            {
                // The first type read becomes the fallback unless an Image or Picture row appears,
                // which replaces it.
                fallBackMediaType = fallBackMediaType ?? multimedia.Key; // if media not found, use the first type
                if(string.Equals(multimedia.Value, "Image", StringComparison.InvariantCultureIgnoreCase) 
                    || string.Equals(multimedia.Value, "Picture", StringComparison.InvariantCultureIgnoreCase))
                {
                    fallBackMediaType = multimedia.Key;
                }
                // Movie and HTML-family extensions return as soon as a Video or HTML row is met.
                // For example, clip.mkv yields the Video id and logo.png yields the image
                // fallback; a movie extension with no Video row also falls back.
                if (isMovieMultimedia && string.Equals(multimedia.Value, "Video", StringComparison.InvariantCultureIgnoreCase))
                {
                    return multimedia.Key;
                }

                if (isPlainTextMultimedia && string.Equals(multimedia.Value, "HTML", StringComparison.InvariantCultureIgnoreCase))
                {
                    return multimedia.Key;
                }
            }

            return fallBackMediaType.GetValueOrDefault();
        }
        /// <summary>
        /// Loads Id/Name pairs from the given client's database once; later calls return the cached
        /// set whatever clientId they pass, so in one UpdateMediaFiles run all clients use the
        /// types of the first client that needed them.
        /// </summary>
        IEnumerable<KeyValuePair<int, string>> GetMultimediaTypes(int clientId)
        {
            if (multimediaTypes == null)
            {
                multimediaTypes = new Dictionary<int, string>();
                var builder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
                builder.InitialCatalog = string.Format("A4Survey_Client_{0}", clientId); 
                using (var connection = new SqlConnection(builder.ConnectionString))
                {
                    using (var cmd = new SqlCommand(GetMediaTypesSQL, connection))
                    {
                        connection.Open();
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                multimediaTypes.Add(reader.GetInt32(0), reader.GetString(1));
                            }                            
                        }
                    }
                }
            }
            return multimediaTypes;
        }
        #endregion
    }
}
