/*
 * Declares listing, reading, uploading and deleting of project files, each addressed by file name
 * and a FileTypes category.
 */
using System.IO;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.Project
{
    public interface IFileManagerFacade : IProjectDataContextFacade
    {
        void DeleteFile(string fileName, FileTypes fileType);
        /// <summary>
        /// When fileType is omitted it is FileTypes.Imported, so a call with only a file name
        /// targets imported files.
        /// </summary>
        string GetFile(string fileName, FileTypes fileType = FileTypes.Imported);
        /// <summary>
        /// taskId defaults to an empty string when omitted.
        /// </summary>
        Stream GetFileData(string fileName, FileTypes fileType, string taskId = "");
        DataTableResultDTO GetFiles(DataTableParamsDTO tableParams, FileTypes fileType);
        string PostFileData(UploadingFileDTO uploadingFileDTO);
        string PostImportLotFile(string fileName);
    }
}
