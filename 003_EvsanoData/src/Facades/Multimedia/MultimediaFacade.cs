/*
 * Manages a client's multimedia library, which has two parts: file and category records in the
 * client database, and the matching files on disk under a per-client folder. Queries and simple
 * category or file edits go through the unit of work's sets. Creating and updating files runs
 * stored procedures on a new connection inside a transaction, and the file on disk is written,
 * moved or deleted before the commit. Disk and web paths share one layout: a root, then the client
 * id, then the questionnaire id as a subfolder when it is nonzero. Uploads are checked against
 * per-media-type extension lists and against the license's file-size counter, whose notifications
 * are sent afterwards.
 */
namespace Evsano.Data.Facades.Multimedia {
    using Evsano.API;
    using Evsano.API.DTO;
    using Evsano.API.Enums.Client;
    using Evsano.API.Exceptions;
    using Evsano.API.Library;
    using Evsano.API.Multimedia;
    using Evsano.API.Utilities;
    using Evsano.Data.Facades;
    using Evsano.Framework.Configuration;
    using Evsano.Model.ClientDatabase;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Web;
    using BoolFilter = API.DTO.AdvancedFilterConditionDTO;
    using Logger = Torrira.Diagnostic.Logger;

    public partial class MultimediaFacade : DataContextFacade, IMultimediaFacade {

        /// <summary>
        /// Keys looked up in the application configuration: the web base path (with scheme and host
        /// placeholders) and the disk root.
        /// </summary>
        private const string MultimediaVirtualPath = "MultimediaVirtualPath";
        private const string MultimediaPhysicalPath = "MultimediaPhysicalPath";
        /// <summary>
        /// Extension lists without leading dots, compared against a lowercased extension plus "."
        /// in ValidateFileType and AssertFileType. Entries are used exactly as split on commas, so
        /// any spaces or capitals in a configured value stay part of the entry.
        /// </summary>
        private string[] allowedExtensions_Audio;
        private string[] allowedExtensions_Video;
        private string[] allowedExtensions_Image;
        private string[] allowedExtensions_Html;
        /// <summary>
        /// Backs all LINQ-based reads and the SaveChanges calls; the stored-procedure paths open
        /// their own connections instead.
        /// </summary>
        private Model.Client.IUnitOfWork UnitOfWork { get; set; }


        /// <summary>
        /// The four extension lists are read once here, so a later configuration change does not
        /// reach an existing instance.
        /// </summary>
        public MultimediaFacade(DataContext context, Model.Client.IUnitOfWork unitOfWork)
            :base(context) {
            this.UnitOfWork = unitOfWork;
            allowedExtensions_Audio = ConfigManager.ApplicationConfig.GetString("Multimedia_AllowedExtensions_Audio", "flac,m4a,mid,mp3,mp4,ogg,wav,webm,wma").Split(',');
            allowedExtensions_Video = ConfigManager.ApplicationConfig.GetString("Multimedia_AllowedExtensions_Video", "avi,flv,m4v,mov,mp4,mpg,mpeg,ogg,ogv,webm,wmv,swf").Split(',');
            allowedExtensions_Image = ConfigManager.ApplicationConfig.GetString("Multimedia_AllowedExtensions_Image", "bmp,gif,ico,jpg,jpeg,png,svg,tif,ttf").Split(',');
            allowedExtensions_Html = ConfigManager.ApplicationConfig.GetString("Multimedia_AllowedExtensions_Html", "css,csv,eot,htm,html,js,otf,pdf,ttf,txt,woff,xml,xslt").Split(',');
        }

        #region Multimedia Categories

        #region Multimedia Files

        /// <summary>
        /// Materializes the full match list, ordered by name. A null or 0 categoryId means any
        /// category, and a null search means no name filter. The HTML5 filter runs in memory on the
        /// URL suffix, case-insensitively, so "intro.MP4" is kept and "intro.avi" is dropped.
        /// </summary>
        private IEnumerable<MultimediaFileDTO> GetMultimediaFiles(int userId, MediaType mediaType, int? categoryId, string search, bool html5Videos = false) {
            var mediaTypeValue = (int)mediaType;
            var res = UnitOfWork.MultimediaFiles
                .Where(m => m.MediaTypeId == mediaTypeValue && ((categoryId ?? 0) == 0 || m.CategoryId == categoryId) && (search == null || m.Name.Contains(search))).OrderBy(m => m.Name).Select(
                    m => new MultimediaFileDTO() {
                        Id = m.Id,
                        Name = m.Name,
                        Url = m.Url,
                        MediaTypeId = m.MediaTypeId,
                        CategoryId = m.CategoryId.Value,
                        Description = m.Description,
                        QuestionnaireId = m.QuestionnaireId,
                        CreationDate = m.CreationDate,
                    }).ToArray();

            if (html5Videos) res = res.Where(x => x.Url.EndsWith(".webm", StringComparison.OrdinalIgnoreCase) || x.Url.EndsWith(".mp4", StringComparison.OrdinalIgnoreCase) || x.Url.EndsWith(".ogg", StringComparison.OrdinalIgnoreCase)).ToArray();

            return res;
        }

        /// <summary>
        /// Pages over the whole filtered array: pageStart 20 with pageLength 10 yields the 21st to
        /// 30th files, and a pageStart past the end yields an empty array.
        /// </summary>
        public IEnumerable<MultimediaFileDTO> GetMultimediaFiles(int userId, MediaType mediaType, int? categoryId, string search, int pageStart, int pageLength, bool html5Videos = false) {
            return GetMultimediaFiles(userId, mediaType, categoryId, search, html5Videos).Skip(pageStart).Take(pageLength).ToArray();
        }

        /// <summary>
        /// Uses the same filters as the paged overload, so this count matches the number of items
        /// the pages return in total.
        /// </summary>
        public int GetMultimediaFilesCount(int userId, MediaType mediaType, int? categoryId, string search, bool html5Videos = false) {
            return GetMultimediaFiles(userId, mediaType, categoryId, search, html5Videos).Count();
        }

        /// <summary>
        /// The file with this id, or null where there is none.
        /// </summary>
        public MultimediaFileDTO GetFile(int fileId) {
            return UnitOfWork.MultimediaFiles.Where(m => m.Id == fileId).Select(
                    m => new MultimediaFileDTO() {
                        Id = m.Id,
                        Name = m.Name,
                        Url = m.Url,
                        MediaTypeId = m.MediaTypeId,
                        CategoryId = m.CategoryId.Value,
                        Description = m.Description,
                        QuestionnaireId = m.QuestionnaireId,
                        CreationDate = m.CreationDate,
                    }).FirstOrDefault();
        }

        /// <summary>
        /// The files of the gallery for a data grid: searched, sorted and paged by its parameters.
        /// </summary>
        public DataTableResultDTO GetFiles(DataTableParamsDTO tableParams, int userId) {
            // The projection stays an unexecuted query here and is handed as-is to the data-grid
            // helper.
            var files = UnitOfWork.MultimediaFiles.Select(
                    m => new MultimediaFileDTO() {
                        Id = m.Id,
                        Name = m.Name,
                        Url = m.Url,
                        MediaTypeId = m.MediaTypeId,
                        CategoryId = m.CategoryId.Value,
                        Description = m.Description,
                        QuestionnaireId = m.QuestionnaireId,
                        CreationDate = m.CreationDate,
                    });
            return Evsano.Data.DataGrid.DataTableHelper.GetDataTableResult(tableParams, files);
        }

        /// <summary>
        /// Matches the name exactly and returns 0, the int default, when no file has that name.
        /// </summary>
        public int GetFileId(string fileName) {
            return UnitOfWork.MultimediaFiles.Where(x => x.Name == fileName).Select(x => x.Id).FirstOrDefault();
        }

        public string GetWebPath(int clientId, int userId, int questionnaireId) {
            string virtualPath = ConfigManager.ApplicationConfig.GetString(MultimediaVirtualPath, "{0}://{1}/Media");

            if (!virtualPath.EndsWith("/")) {
                virtualPath += "/";
            }

            virtualPath = virtualPath + GetCurrentClientDirName(clientId) + "/";


            if (questionnaireId != 0) {
                virtualPath = virtualPath + GetQuestionnaireDirName(questionnaireId) + "/";
            }

            return string.Format(virtualPath, HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Headers.Get("host"));
        }

        /// <summary>
        /// Shared by the web path and the disk path, so a questionnaire's files sit under the same
        /// folder name in both.
        /// </summary>
        private string GetQuestionnaireDirName(int questionnaireId) {
            return questionnaireId.ToString();
        }

        #region Get / Insert / Delete / Update File

        /// <summary>
        /// Returns the stored procedure's row as a DataInfo only when exactly one row comes back,
        /// and null otherwise. Any exception is logged as a warning and rethrown unchanged.
        /// </summary>
        private DataInfo GetFile(int clientId, int userId, int _fileId) {
            Logger.Trace("GetFileInfo _fileId={0}", _fileId);
            try {
                using (SqlConnection cn = DataContext.Config.CreateNewConnection(clientId)) {
                    cn.Open();
                    using (SqlCommand cmd = new SqlCommand("VMM_sp_GetFile", cn)) {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@iUserId", userId));
                        cmd.Parameters.Add(new SqlParameter("@iFileId", _fileId));
                        var adapter = new SqlDataAdapter(cmd);
                        var dt = new DataTable();
                        adapter.Fill(dt);
                        if (1 == dt.Rows.Count) {
                            return new DataInfo(dt.Rows[0]);
                        }
                        return null;
                    }
                }
            } catch (Exception ex) {
                Logger.Warning(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Picks a media type id from the name's extension by walking the types in the order the
        /// set returns them. A listed video or HTML extension returns that type's id as soon as the
        /// type is reached. Otherwise the result is the last type named Image or Picture, or
        /// failing that the first type, or 0 if there are no types. For example, "clip.MKV" gives
        /// the Video id, while "movie.mp4", which is in neither local list, falls to the default.
        /// </summary>
        private int FindMediaTypeFromFileName(string fileName) {
            string[] allowedHttpVideoExtensions = new string[] { "html", "htm", "xhtml", "xht", "xml" };
            string[] allowedVideoExtensions = new string[] { "aaf", "3gp", "asf", "avi", "m4v", "mkv", "mpeg", "wmv" };
            string ext = Path.GetExtension(fileName).ToLower().TrimStart('.');
            var htmlVideo = allowedHttpVideoExtensions.Contains(ext);
            var video = allowedVideoExtensions.Contains(ext);
            int? defaultValue = null;

            foreach (var type in UnitOfWork.MultimediaTypes) {

                // Remembers the first type's id as a fallback for names that match nothing.
                defaultValue = defaultValue ?? type.Id;

                if (string.Equals(type.Name, "Image", StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(type.Name, "Picture", StringComparison.InvariantCultureIgnoreCase)) {
                    defaultValue = type.Id;
                }

                if (video && string.Equals(type.Name, "Video", StringComparison.InvariantCultureIgnoreCase)) {
                    return type.Id;
                }

                if (htmlVideo && string.Equals(type.Name, "HTML", StringComparison.InvariantCultureIgnoreCase)) {
                    return type.Id;
                }
            }
            return defaultValue.GetValueOrDefault();
        }

        /// <summary>
        /// Get-or-create by exact name. If a file with this name already exists, its id is returned
        /// and its category and URL are left as they were.
        /// </summary>
        public virtual int AddFileToCategory(int clientId, string name, int categoryId, string url) {

            MultimediaFile file = UnitOfWork.MultimediaFiles.FirstOrDefault(f => f.Name == name);
            if (file == null) {
                file = new MultimediaFile {
                    Name = name,
                    CategoryId = categoryId,
                    MediaTypeId = FindMediaTypeFromFileName(name),
                    Url = url
                };
                UnitOfWork.MultimediaFiles.Add(file);
                UnitOfWork.SaveChanges();
            }

            return file.Id;
        }

        /// <summary>
        /// Validates the name, checks the size against the license when there is local content, and
        /// computes the stored URL. It then inserts the record through the stored procedure and
        /// writes the bytes to disk before committing. If the write throws, the transaction is
        /// disposed uncommitted and the insert does not persist. The connection uses the ClientId
        /// property, not a parameter.
        /// </summary>
        public virtual int CreateFile(int userId, string _name, int _mediaTypeId, int _categoryId, int _questionnaireId, string _description, byte[] _fileContent, string _fileUrl) {
            Logger.Trace("Createfile _name='{0}'", _name);

            if (string.IsNullOrEmpty(_name)) {
                throw new Exception("Invalid input parameters");
            }

            if (!Evsano.API.Utilities.FileHelper.IsValidFileName(_name)) {
                throw new Exception(Resources.ErrorMessages.InvalidFileName);
            }

            int fileId = 0;
            try {
                // Bytes are stored only when there are some and the URL is local; that URL then
                // only supplies the extension for the stored name.
                bool hasFileContent = _fileContent != null && _fileContent.Length > 0 && !string.IsNullOrEmpty(_fileUrl) && !IsExternalUrl(_fileUrl);

                if (hasFileContent) {
                    // Whole mebibytes by integer division: 3,000,000 bytes gives 2, and anything
                    // under 1,048,576 bytes gives 0.
                    int fileSize = (_fileContent.Length / 1048576);
                    Context.License.Assert(LicenseCounterType.MultimediaFileSize, fileSize, 0);
                }

                // For a local file, the stored URL is the record name plus the given URL's
                // extension: name "logo" with "upload.PNG" becomes "logo.PNG". External URLs pass
                // through unchanged.
                string fileUrl = GetFileUrl(_name, _fileUrl);

                using (SqlConnection cn = DataContext.Config.CreateNewConnection(ClientId)) {
                    cn.Open();
                    using (SqlTransaction tr = cn.BeginTransaction()) {
                        using (SqlCommand cmd = new SqlCommand("VMM_sp_CreateFile", cn, tr)) {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.Add(new SqlParameter("@nvcName", _name));
                            cmd.Parameters.Add(new SqlParameter("@nvcUrl", fileUrl));
                            cmd.Parameters.Add(new SqlParameter("@iMediaTypeId", _mediaTypeId));
                            cmd.Parameters.Add(new SqlParameter("@iCategoryId", _categoryId));
                            cmd.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                            cmd.Parameters.Add(new SqlParameter("@nvcDescription", _description));
                            cmd.Parameters.Add(new SqlParameter("@iUserId", userId));
                            // The procedure returns the new id as a scalar. Null or DBNull is
                            // treated as a failed insert and falls to the general catch below.
                            object newFile = cmd.ExecuteScalar();
                            if (newFile != null && newFile != DBNull.Value) {
                                fileId = int.Parse(newFile.ToString());
                            } else {
                                throw new Exception(string.Format("Could not create  Multimedia File '{0}')", _name));
                            }
                        }

                        if (hasFileContent) {
                            // Written into the questionnaire's folder (the client root when the id
                            // is 0), replacing any file already there with that name.
                            SaveFile(userId, fileUrl, _fileContent, _questionnaireId);
                        }
                        tr.Commit();

                        return fileId;
                    }
                }
            } catch (SqlException e) {
                // SQL errors are logged as duplicates and rethrown unchanged, and license
                // exceptions pass through untouched. Any other error is wrapped, with the original
                // kept as the inner exception.
                Logger.Warning("Duplicate Item '{0}': {1}", _name, e.Message);
                throw;
            } catch (OutOfLicenseException) {
                throw;
            } catch (Exception e) {
                Logger.Warning("Could not create Multimedia File '{0}': {1})", _name, e.Message);
                throw new Exception("##ErrorMessage_CouldNotCreateItem##", e);
            } finally {
                // Runs on every outcome, success or failure, so license notifications are always
                // sent for this counter.
                Context.License.SendNotifications(LicenseCounterType.MultimediaFileSize);
            }
        }

        /// <summary>
        /// Requires a nonzero id and a name. It reads the current record first, so the old URL,
        /// name and questionnaire are known. It then updates the record through the stored
        /// procedure and adjusts the file on disk before committing. If the id has no record, the
        /// null result fails on the indexer and leaves through the general catch, wrapped.
        /// </summary>
        public virtual void UpdateFile(int userId, int _fileId, string _name, int _mediaTypeId, int _categoryId, int _questionnaireId, string _description, byte[] _fileContent, string _fileUrl) {
            Logger.Trace("Updatefile _fileId={0}, _name='{1}'", _fileId, _name);

            if (_fileId == 0 || string.IsNullOrEmpty(_name)) {
                throw new Exception("Invalid input parameters");
            }

            if (!Evsano.API.Utilities.FileHelper.IsValidFileName(_name)) {
                throw new Exception(Resources.ErrorMessages.InvalidFileName);
            }

            try {
                bool hasFileContent = _fileContent != null && _fileContent.Length > 0 && !string.IsNullOrEmpty(_fileUrl) && !IsExternalUrl(_fileUrl);

                if (hasFileContent) {
                    int fileSize = (_fileContent.Length / 1048576);
                    Context.License.Assert(LicenseCounterType.MultimediaFileSize, fileSize, 0);
                }

                string fileUrl = GetFileUrl(_name, _fileUrl);

                // Loaded before the update, because after it the stored URL and questionnaire
                // would already hold the new values.
                DataInfo currentFile = GetFile(ClientId, userId, _fileId);
                string currentUrl = currentFile["URL"].ToString();
                string currentName = currentFile["NAME"].ToString();
                int currentQuestionnaireId = Convert.ToInt32(currentFile["QUESTIONNAIREID"]);

                using (SqlConnection cn = DataContext.Config.CreateNewConnection(ClientId)) {
                    cn.Open();
                    using (SqlTransaction tr = cn.BeginTransaction()) {
                        using (SqlCommand cmd = new SqlCommand("VMM_sp_Updatefile", cn, tr)) {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.Add(new SqlParameter("@iFileId", _fileId));
                            cmd.Parameters.Add(new SqlParameter("@nvcName", _name));
                            cmd.Parameters.Add(new SqlParameter("@nvcUrl", fileUrl));
                            cmd.Parameters.Add(new SqlParameter("@iMediaTypeId", _mediaTypeId));
                            cmd.Parameters.Add(new SqlParameter("@iCategoryId", _categoryId));
                            cmd.Parameters.Add(new SqlParameter("@iQuestionnaireId", _questionnaireId));
                            cmd.Parameters.Add(new SqlParameter("@nvcDescription", _description));
                            cmd.Parameters.Add(new SqlParameter("@iUserId", userId));
                            cmd.ExecuteNonQuery();
                        }
                        if (hasFileContent) {
                            // The old file is removed before the new one is written, because the
                            // new stored name can differ. Replacing "logo.png" with uploaded JPEG
                            // content writes "logo.jpg", and without this step "logo.png" would
                            // stay behind.
                            if (File.Exists(GetFullDirName(ClientId, userId, currentQuestionnaireId) + currentUrl)) {
                                DeleteFile(userId, currentUrl, currentQuestionnaireId);
                            }
                            SaveFile(userId, fileUrl, _fileContent, _questionnaireId);
                        } else if (!IsExternalUrl(_fileUrl)) {
                            // Without new content, the local file moves only on a rename or a
                            // questionnaire change. Renaming "a" to "b" with URL "a.png" moves
                            // "a.png" to "b.png" in the target questionnaire's folder.
                            if (currentName != _name || currentQuestionnaireId != _questionnaireId) {
                                if (File.Exists(GetFullDirName(ClientId, userId, currentQuestionnaireId) + currentUrl)) {
                                    File.Move(GetFullDirName(ClientId, userId, currentQuestionnaireId) + currentUrl, GetFullDirName(ClientId, userId, _questionnaireId) + fileUrl);
                                }
                            }
                        }

                        tr.Commit();

                    }
                }
            } catch (SqlException e) {
                Logger.Warning("Duplicate Item '{0}': {1}", _name, e.Message);
                throw;
            } catch (OutOfLicenseException) {
                throw;
            } catch (Exception e) {
                Logger.Warning("Could not update file Id {0}: {1}", _fileId, e.Message);
                throw new Exception(Resources.ErrorMessages.CouldNotUpdateItem, e);
            } finally {
                Context.License.SendNotifications(LicenseCounterType.MultimediaFileSize);
            }
        }
        #endregion

        #endregion

        #region Multimedia Categories
        /// <summary>
        /// Returns null when no category has this id.
        /// </summary>
        public CategoryDTO GetMultimediaCategory(int id) {
            MultimediaCategory folder = UnitOfWork.MultimediaCategories.FirstOrDefault(f => f.Id == id);
            CategoryDTO category = null;
            if (folder != null) {
                category = new CategoryDTO() { Id = folder.Id, Name = folder.Name, ContextId = folder.ContextId };
            }
            return category;
        }

        /// <summary>
        /// Exact name match; returns the first match, or null when there is none.
        /// </summary>
        public CategoryDTO GetMultimediaCategory(string name) {
            MultimediaCategory folder = UnitOfWork.MultimediaCategories.FirstOrDefault(f => f.Name == name);
            CategoryDTO category = null;
            if (folder != null) {
                category = new CategoryDTO() { Id = folder.Id, Name = folder.Name, ContextId = folder.ContextId };
            }
            return category;
        }

        public DataTableResultDTO GetMultimediaCategoriesForDataTable(DataTableParamsDTO tableParams) {
            var baseQuery = this.GetMultimediaCategories();
            return Evsano.Data.DataGrid.DataTableHelper.GetDataTableResult(tableParams, baseQuery, false, "Id", true);
        }

        /// <summary>
        /// Returns an unexecuted query ordered by name, so callers can add filters or paging before
        /// it runs.
        /// </summary>
        public IQueryable<CategoryDTO> GetMultimediaCategories() {
            return UnitOfWork.MultimediaCategories
                .OrderBy(c => c.Name)
                .Select(c => new CategoryDTO() {
                    Id = c.Id,
                    Name = c.Name,
                    ContextId = c.ContextId
                });
        }

        /// <summary>
        /// The existence check and the insert are separate steps; an existing exact name raises
        /// ItemAlreadyExistsException.
        /// </summary>
        public int CreateCategory(string name) {
            Logger.Trace("CreateCategory name='{0}'", name);

            if (UnitOfWork.MultimediaCategories.Any(c => c.Name == name)) {
                throw new ItemAlreadyExistsException();
            }

            MultimediaCategory folder = new MultimediaCategory() { Name = name };
            UnitOfWork.MultimediaCategories.Add(folder);
            UnitOfWork.SaveChanges();

            return folder.Id;
        }

        /// <summary>
        /// Get-or-create by exact name, returning the existing id when present. The clientId is
        /// only checked for being nonzero; the unit of work decides which database is used. The
        /// argument exceptions raised here are caught by the general catch below and rethrown
        /// wrapped.
        /// </summary>
        public virtual int CreateMultimediaCategory(int clientId, string name) {
            try {
                Logger.Trace("CreateMultimediaCategory _name='{0}'", name);
                if (clientId == 0) {
                    throw new ArgumentException("Invalid client" + clientId.ToString(), "clientId");
                }
                if (string.IsNullOrWhiteSpace(name)) {
                    throw new ArgumentException("Invalid parameter value: " + name, "name");
                }


                MultimediaCategory category = UnitOfWork.MultimediaCategories.FirstOrDefault(c => c.Name == name);
                if (category == null) {
                    category = new MultimediaCategory() { Name = name };
                    UnitOfWork.MultimediaCategories.Add(category);
                    UnitOfWork.SaveChanges();
                }
                return category.Id;
            } catch (SqlException e) {
                Logger.Warning("Duplicate Item '{0}': {1}", name, e.Message);
                throw;
            } catch (Exception e) {
                Logger.Warning("Could not create Multimedia File Category '{0}': {1})", name, e.Message);
                throw new Exception("##ErrorMessage_CouldNotCreateItem##", e);
            }
        }

        /// <summary>
        /// Does nothing when the id is missing. A name used by another category is rejected, but
        /// keeping the category's own name is allowed because its own id is excluded from the
        /// check.
        /// </summary>
        public void UpdateCategory(int id, string name) {
            Logger.Trace("CreateCategory name='{0}'", name);

            MultimediaCategory folder = UnitOfWork.MultimediaCategories.FirstOrDefault(c => c.Id == id);
            if (folder != null) {

                if (UnitOfWork.MultimediaCategories.Any(c => c.Id != id && c.Name == name)) {
                    throw new ItemAlreadyExistsException();
                }

                folder.Name = name;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Ids with no category are skipped. All removals go to the database in one SaveChanges,
        /// and an empty array saves nothing.
        /// </summary>
        public void DeleteCategories(int[] categoryIds) {
            foreach (var categoryId in categoryIds) {
                MultimediaCategory folder = UnitOfWork.MultimediaCategories.FirstOrDefault(f => f.Id == categoryId);
                if (folder != null) {
                    UnitOfWork.MultimediaCategories.Remove(folder);
                }
            }
            UnitOfWork.SaveChanges();
        }

        #endregion

        #region Multimedia Types

        /// <summary>
        /// Returns the procedure's rows unchanged; any error is logged and rethrown.
        /// </summary>
        public virtual DataTable GetMediaTypes(int clientId) {
            try {
                using (SqlConnection cn = DataContext.Config.CreateNewConnection(clientId)) {
                    using (SqlCommand cmd = new SqlCommand("VMM_sp_GetMediaTypes", cn)) {
                        cn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        var adapter = new SqlDataAdapter(cmd);
                        var dt = new DataTable();
                        adapter.Fill(dt);
                        return dt;
                    }
                }
            } catch (Exception ex) {
                Logger.Error(ex);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Unknown media types get an empty list, so ValidateFileType returns false and
        /// AssertFileType throws for them.
        /// </summary>
        public string[] GetMediaTypeAllowedExtensions(MediaType mediaType) {
            switch (mediaType) {
                case MediaType.Audio:
                    return allowedExtensions_Audio;
                case MediaType.Video:
                    return allowedExtensions_Video;
                case MediaType.Image:
                    return allowedExtensions_Image;
                case MediaType.HTML:
                    return allowedExtensions_Html;
                default:
                    return new string[0];
            }
        }

        /// <summary>
        /// The extension includes its dot and is lowercased before comparing: "Photo.JPG" gives
        /// ".jpg", which matches the entry "jpg". A name without an extension gives "" and never
        /// matches.
        /// </summary>
        public bool ValidateFileType(MediaType mediaType, string fileName) {
            string ext = Path.GetExtension(fileName).ToLower();

            return GetMediaTypeAllowedExtensions(mediaType).Any(x => ext == "." + x);
        }

        /// <summary>
        /// Same check as ValidateFileType, but it throws with the allowed list joined by commas.
        /// The null-conditional covers a null file name, whose extension is null.
        /// </summary>
        public void AssertFileType(MediaType mediaType, string fileName) {
            string ext = Path.GetExtension(fileName)?.ToLower();
            string[] allowedExtensions = GetMediaTypeAllowedExtensions(mediaType);
            var bIsValid = allowedExtensions.Any(x => ext == "." + x);
            if (!bIsValid) {
                throw new ApplicationException(string.Format(Resources.ErrorMessages.InvalidFileType, string.Join(", ", allowedExtensions)));
            }
        }

        /// <summary>
        /// For "Local", the posted file is read fully into memory, checked against the license and
        /// passed to CreateFile. Its own name then only supplies the extension of the stored name.
        /// Any other location passes the external URL through to be stored as-is. Questionnaire 0
        /// places the file in the client root folder.
        /// </summary>
        public void UploadNewMedia(int userId, string name, string description, int categoryId, int mediaTypeId, string location, HttpPostedFileBase file = null, string externalUrl = null) {

            if (file != null) {
                // The id is cast through byte, so only its low eight bits pick the media type: 257
                // becomes 1.
                AssertFileType((MediaType)(byte)mediaTypeId, file.FileName);
            }

            byte[] fileContent = null;
            string fileName;
            if (location == "Local") {
                var ms = new MemoryStream();
                file.InputStream.CopyTo(ms);
                fileContent = ms.ToArray();
                int fileSize = file.ContentLength / 1048576;
                Context.License.Assert(LicenseCounterType.MultimediaFileSize, fileSize, 0);
                fileName = file.FileName;
            } else {
                fileName = externalUrl;
            }
            CreateFile(userId, name, mediaTypeId, categoryId, 0, description, fileContent, fileName);

            DataContext.Current.License.SendNotifications(LicenseCounterType.MultimediaFileSize);
        }

        /// <summary>
        /// Mirrors UploadNewMedia for an existing record. When "Local" is chosen but no new file is
        /// posted, the current stored URL is passed instead. UpdateFile then keeps the extension
        /// and only renames or moves the file.
        /// </summary>
        public void UpdateMedia(int userId, int fileId, string name, int mediaTypeId, int categoryId, string description, string location, HttpPostedFileBase file = null, string externalUrl = null) {
            byte[] fileContent = null;
            string fileName = null;
            if (location == "Local") {
                if (file != null) {
                    AssertFileType((MediaType)(byte)mediaTypeId, file.FileName);
                    var ms = new MemoryStream();
                    file.InputStream.CopyTo(ms);
                    fileContent = ms.ToArray();
                    ms.Dispose();
                    int fileSize = file.ContentLength / 1048576;
                    Context.License.Assert(LicenseCounterType.MultimediaFileSize, fileSize, 0);
                    fileName = file.FileName;
                } else {
                    // The stored URL stands in for an upload name so its extension carries over to
                    // the possibly renamed file.
                    fileName = GetFile(fileId).Url;
                }
            } else {
                fileName = externalUrl;
            }
            UpdateFile(userId, fileId, name, mediaTypeId, categoryId, 0, description, fileContent, fileName);

            DataContext.Current.License.SendNotifications(LicenseCounterType.MultimediaFileSize);
        }


        /// <summary>
        /// Each file is saved on its own, so an exception partway leaves the earlier moves in
        /// place; missing ids are skipped.
        /// </summary>
        public void UpdateItemsCategory(int[] fileIds, int categoryId) {
            foreach (var fileId in fileIds) {
                UpdateItemCategory(fileId, categoryId);
            }
        }

        public void UpdateItemCategory(int fileId, int categoryId) {
            MultimediaFile file = UnitOfWork.MultimediaFiles.FirstOrDefault(f => f.Id == fileId);
            if (file != null) {
                file.CategoryId = categoryId;
                UnitOfWork.SaveChanges();
            }
        }


        /// <summary>
        /// Each deletion saves separately, in array order.
        /// </summary>
        public void DeleteFiles(int[] fileIds, int userId) {
            foreach (var fileId in fileIds) {
                DeleteFile(fileId, userId);
            }
        }

        /// <summary>
        /// The disk file is deleted only when the URL is local and the file exists in the record's
        /// questionnaire folder. The record is removed after that.
        /// </summary>
        public void DeleteFile(int fileId, int userId) {
            MultimediaFile file = UnitOfWork.MultimediaFiles.FirstOrDefault(f => f.Id == fileId);
            if (file != null) {
                if (!String.IsNullOrEmpty(file.Url) && !IsExternalUrl(file.Url) && File.Exists(GetFullDirName(ClientId, userId, file.QuestionnaireId) + file.Url)) {
                    DeleteFile(userId, file.Url, file.QuestionnaireId);
                }
                UnitOfWork.MultimediaFiles.Remove(file);
                UnitOfWork.SaveChanges();
            }
        }
        #endregion

        /// <summary>
        /// Get name for file
        /// </summary>
        private string GetFileUrl(string _name, string _fileUrl) {
            if (!IsExternalUrl(_fileUrl)) {
                return _name + Path.GetExtension(_fileUrl);
            }
            return _fileUrl;
        }

        /// <summary>
        /// Check if the file is external url
        /// </summary>
        private bool IsExternalUrl(string _fileUrl) {
            return _fileUrl.ToLower().StartsWith("http://") || _fileUrl.ToLower().StartsWith("https://");
        }

        #region GetDirName

        private string GetCurrentClientDirName(int clientId) {
            return clientId.ToString();
        }

        /// <summary>
        /// Gives root plus client id without a trailing separator; this is the same folder
        /// GetFullDirName returns for questionnaire 0.
        /// </summary>
        private string GetClientPhysicalPath(int clientId, int userId) {
            return Path.Combine(this.FilePhysicalRootPath, this.GetCurrentClientDirName(clientId));
        }

        /// <summary>
        /// Read from configuration on every access. A backslash is appended unless the value
        /// already ends in a slash or backslash, so callers can concatenate names directly.
        /// </summary>
        private string FilePhysicalRootPath {
            get {
                string rootDir = ConfigManager.ApplicationConfig.GetString(MultimediaPhysicalPath, @"C:\TorriraProjects\SurveyAuthoringTool\Dev\Torrira.SAT\ImageLibrary\");
                // Add directory separator if it's not provided
                if (rootDir.EndsWith("/") || rootDir.EndsWith("\\")) {
                    return rootDir;
                }
                return rootDir + "\\";
            }
        }

        /// <summary>
        /// For root "D:\Media\", client 7 and questionnaire 12, this gives "D:\Media\7\12\", or
        /// "D:\Media\7\" for questionnaire 0. The folder is created if it is missing, even when the
        /// caller only checks for a file's existence.
        /// </summary>
        private string GetFullDirName(int clientId, int userId, int questionnaireId) {
            string subdir = "";
            if (questionnaireId != 0) {
                subdir = GetQuestionnaireDirName(questionnaireId) + "\\";
            }
            string fullPath = FilePhysicalRootPath + GetCurrentClientDirName(clientId) + "\\" + subdir;
            // Create directory if not exists
            if (!Directory.Exists(fullPath)) {
                Directory.CreateDirectory(fullPath);
            }
            return fullPath;
        }
        #endregion

        /// <summary>
        /// File.Delete does not throw for a missing file, but callers check existence first anyway.
        /// </summary>
        private void DeleteFile(int userId, string fileName, int questionnaireId) {
            string fullFilePath = GetFullDirName(ClientId, userId, questionnaireId) + fileName;
            File.Delete(fullFilePath);
        }

        private void SaveFile(int userId, string fileName, byte[] fileBytes, int questionnaireId) {
            string fullFilePath = GetFullDirName(ClientId, userId, questionnaireId) + fileName;
            // File.WriteAllBytes creates the file or overwrites an existing one.
            File.WriteAllBytes(fullFilePath, fileBytes);
        }

        #region Import Initial Data

        /// <summary>
        /// The template folder is resolved one level above the application's physical path, so this
        /// needs a current HTTP request.
        /// </summary>
        public bool ImportInitialData(int clientId, int userId) {
            var sourcePath = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, @"..\Evsano.Database\ClientDatabase\MultimediaTemplate");

            return ImportFromFolder(clientId, userId, sourcePath);
        }

        /// <summary>
        /// Returns false without changes when the source folder is missing; otherwise it returns
        /// whether every copy succeeded.
        /// </summary>
        public bool ImportFromFolder(int clientId, int userId, string sourcePath) {

            if (!Directory.Exists(sourcePath)) {
                return false;
            }

            string destinationPath = this.GetClientPhysicalPath(clientId, userId);

            return CopyMultimediaFolder(clientId, sourcePath, destinationPath);
        }

        /// <summary>
        /// Copies the files of each folder into one flat destination and registers them under a
        /// category per folder. The top folder uses "Default"; a first-level subfolder uses its own
        /// name, and deeper ones join names with "-", so Icons\Small becomes "Icons-Small". A file
        /// already present at the destination is neither copied nor registered, so a same-named
        /// file in a later subfolder is skipped. A failing file marks the result false and the loop
        /// moves on.
        /// </summary>
        private bool CopyMultimediaFolder(int clientId, string sourcePath, string destinationPath, string categoryName = null) {
            bool success = true;
            var categoryId = CreateMultimediaCategory(clientId, categoryName ?? "Default");
            try {

                if (!Directory.Exists(destinationPath)) {
                    Directory.CreateDirectory(destinationPath);
                }

                var files = Directory.GetFiles(sourcePath);
                foreach (var f in files) {

                    string name = Path.GetFileNameWithoutExtension(f);
                    string filename = Path.GetFileName(f);
                    var destFile = Path.Combine(destinationPath, filename);
                    try {
                        if (!File.Exists(destFile)) { // doens't override existing files
                            File.Copy(f, destFile);
                            AddFileToCategory(clientId, name, categoryId, filename);
                        }
                    } catch (Exception e) {
                        Logger.Error(e);
                        success = false;
                        continue;
                    }
                }
            } catch (Exception e) {
                Logger.Error(e);
                success = false;
            }


            // Listing subfolders sits outside the try, so an error here propagates instead of only
            // clearing the flag.
            var subDirectories = Directory.GetDirectories(sourcePath);
            foreach (string dir in subDirectories) {
                string dirName = Path.GetFileName(dir);
                // Directory.GetDirectories returns full paths, and Path.Combine returns its second
                // argument when that is rooted. Each subfolder's result is ANDed into the overall
                // flag.
                success &= CopyMultimediaFolder(clientId, Path.Combine(sourcePath, dir), destinationPath, string.IsNullOrEmpty(categoryName) ? dirName : (categoryName + "-" + dirName));
            }
            return success;

        }
        #endregion

        /// <summary>
        /// Measures the client's root folder, creating it if missing. Any error is logged and 0 is
        /// returned.
        /// </summary>
        public long GetMultimediaLibrarySize(int clientId, int userId) {
            long folderSize = 0;
            try {
                folderSize = Torrira.Util.FileHelper.GetDirectorySize(new System.IO.DirectoryInfo(GetFullDirName(clientId, userId, 0)));
            } catch (Exception e) {
                Logger.Error(e);
            }
            return folderSize;
        }

        
    }
}
