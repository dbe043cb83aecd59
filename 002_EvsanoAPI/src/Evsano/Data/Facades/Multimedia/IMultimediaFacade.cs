/*
 * Declares the multimedia library contract: categories, files, media types and extension checks,
 * paged file listings, library size, web paths, and imports from a folder or of initial data.
 * Uploads come in two forms: raw byte content with a URL, or an HttpPostedFileBase or external
 * URL.
 */
using Evsano.API.DTO;
using Evsano.API.Library;
using Evsano.API.Multimedia;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Evsano.Data.Facades.Multimedia
{
    public interface IMultimediaFacade
    {
        int AddFileToCategory(int clientId, string name, int categoryId, string url);
        /// <summary>
        /// There are two checks on a file name against a MediaType: AssertFileType returns nothing,
        /// while ValidateFileType returns a bool.
        /// </summary>
        void AssertFileType(MediaType mediaType, string fileName);
        int CreateCategory(string name);
        /// <summary>
        /// Takes the file content as a byte array together with a file URL, and returns an int.
        /// </summary>
        int CreateFile(int userId, string _name, int _mediaTypeId, int _categoryId, int _questionnaireId, string _description, byte[] _fileContent, string _fileUrl);
        int CreateMultimediaCategory(int clientId, string name);
        void DeleteCategories(int[] categoryIds);
        void DeleteFile(int fileId, int userId);
        void DeleteFiles(int[] fileIds, int userId);
        MultimediaFileDTO GetFile(int fileId);
        int GetFileId(string fileName);
        DataTableResultDTO GetFiles(DataTableParamsDTO tableParams, int userId);
        string[] GetMediaTypeAllowedExtensions(MediaType mediaType);
        DataTable GetMediaTypes(int clientId);
        /// <summary>
        /// Returns an IQueryable rather than a materialised sequence.
        /// </summary>
        IQueryable<CategoryDTO> GetMultimediaCategories();
        DataTableResultDTO GetMultimediaCategoriesForDataTable(DataTableParamsDTO tableParams);
        CategoryDTO GetMultimediaCategory(string name);
        CategoryDTO GetMultimediaCategory(int id);
        /// <summary>
        /// The listing pages through results with pageStart and pageLength, and the count call
        /// below takes the same filters without paging, so the two should be given matching
        /// arguments.
        /// </summary>
        IEnumerable<MultimediaFileDTO> GetMultimediaFiles(int userId, MediaType mediaType, int? categoryId, string search, int pageStart, int pageLength, bool html5Videos = false);
        int GetMultimediaFilesCount(int userId, MediaType mediaType, int? categoryId, string search, bool html5Videos = false);
        /// <summary>
        /// The size is returned as a long.
        /// </summary>
        long GetMultimediaLibrarySize(int clientId, int userId);
        string GetWebPath(int clientId, int userId, int questionnaireId);
        /// <summary>
        /// Both import calls return a bool.
        /// </summary>
        bool ImportFromFolder(int clientId, int userId, string sourcePath);
        bool ImportInitialData(int clientId, int userId);
        void UpdateCategory(int id, string name);
        void UpdateFile(int userId, int _fileId, string _name, int _mediaTypeId, int _categoryId, int _questionnaireId, string _description, byte[] _fileContent, string _fileUrl);
        void UpdateItemCategory(int fileId, int categoryId);
        void UpdateItemsCategory(int[] fileIds, int categoryId);
        /// <summary>
        /// The file and externalUrl arguments both default to null, so a caller can pass an
        /// uploaded file, an external URL or neither.
        /// </summary>
        void UpdateMedia(int userId, int fileId, string name, int mediaTypeId, int categoryId, string description, string location, HttpPostedFileBase file = null, string externalUrl = null);
        void UploadNewMedia(int userId, string name, string description, int categoryId, int mediaTypeId, string location, HttpPostedFileBase file = null, string externalUrl = null);
        bool ValidateFileType(MediaType mediaType, string fileName);
    }
}
