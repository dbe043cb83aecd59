/*
 * Maps project file operations onto REST calls under projects/{ProjectId}/files/, and
 * GetNameFolderType picks the folder segment ("imported" or "exported") from a FileTypes value.
 * Listing goes through the proxy's paged data-table request. Single reads, deletes and raw data
 * streams name the file in a URL-encoded fileName query parameter. Uploads post an
 * UploadingFileDTO, and that DTO's own FileType chooses the folder.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;
using System.IO;
using System.Web.Security.AntiXss;

namespace Evsano.Data.Facades.Project
{
    public class FileManagerFacade : ProjectDataContextFacade, IFileManagerFacade
    {
        public FileManagerFacade(MultiModeContext context) : base(context) { }

        public DataTableResultDTO GetFiles(DataTableParamsDTO tableParams, FileTypes fileType)
        {
            string url = $"projects/{ProjectId}/files/{GetNameFolderType(fileType)}";
            var files = CommandCenterProxy.ExecuteDataTableRequest<ProjectFileDTO>(url, Token, tableParams);
            return files;
        }

        public string GetFile(string fileName, FileTypes fileType = FileTypes.Imported)
        {
            // The file name is URL-encoded so that characters such as spaces, '&' or '=' stay
            // inside the fileName value and cannot split the query string.
            var url = $"projects/{ProjectId}/files/{GetNameFolderType(fileType)}?fileName={AntiXssEncoder.UrlEncode(fileName)}";
            var result = CommandCenterProxy.ExecuteGetRequest(url, Token);
            return result;
        }

        public void DeleteFile(string fileName, FileTypes fileType)
        {
            // A null, empty or whitespace-only name returns at once, so no DELETE request is sent.
            if(string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            var url = $"projects/{ProjectId}/files/{GetNameFolderType(fileType)}?fileName={AntiXssEncoder.UrlEncode(fileName)}";
            CommandCenterProxy.ExecuteDeleteRequest(url, Token);
        }

        public string PostFileData(UploadingFileDTO uploadingFileDTO)
        {
            return CommandCenterProxy.ExecutePostRequest<UploadingFileDTO, string>($"projects/{ProjectId}/files/{GetNameFolderType(uploadingFileDTO.FileType)}", Token, uploadingFileDTO);
        }

        /// <summary>
        /// Returns the proxy's stream rather than a string, so the caller reads and disposes it.
        /// taskId defaults to empty, which leaves an empty taskId parameter in the query.
        /// </summary>
        public Stream GetFileData(string fileName, FileTypes fileType, string taskId = "")
        {
            var url = $"projects/{ProjectId}/files/{GetNameFolderType(fileType)}/data?fileName={AntiXssEncoder.UrlEncode(fileName)}&taskId={taskId}";
            var obj = CommandCenterProxy.ExecuteGetRequestStream(url, Token);
            return obj;
        }

        public string PostImportLotFile(string fileName)
        {
            string url = string.Format("projects/{0}/files/{1}", ProjectId);
            var obj = CommandCenterProxy.ExecutePutRequest<string, string>(url, Token, AntiXssEncoder.UrlEncode(fileName));
            return obj;
        }

        private string GetNameFolderType(FileTypes fileType)
        {
            // Any value other than Imported maps to "exported", so each non-Imported FileTypes
            // value shares the exported folder.
            return fileType == FileTypes.Imported ? "imported": "exported";
        }
    }
}
