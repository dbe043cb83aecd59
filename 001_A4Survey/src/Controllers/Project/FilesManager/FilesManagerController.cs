/*
 * Serves the command-center file manager for one project: grid listing, deletion, single and
 * zipped downloads, an existence check, a lot-file import call and uploads. Most actions go
 * through MultiModeContext.Current.FileManager[projectId], and the integer fileType is cast to
 * FileTypes before it is passed on. The download actions write straight to Response in
 * MaxFileBufferSize chunks and then call Response.End, so they return void. The class-level
 * filters require sign-in, project authorization with ObjectPermission.View and the
 * USM_CC_ReadPIIPerm feature permission before any action runs.
 */
using A4Survey.Models;
using A4Survey.Filters;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.API.Utilities;
using Evsano.Data;
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using System.Linq;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Resources;
using A4Survey.Results;
using ICSharpCode.SharpZipLib.Zip;
using Evsano.Framework.Utilities;
using Evsano.API.Enums;

namespace A4Survey.Controllers.Project.FilesManager
{
	[Authorize]
    [CommandCenterFilter]
    [ProjectAuthorizationFilter(ObjectPermission.View)]
    [MultiModeFeatureFilter(FeaturePermission.USM_CC_ReadPIIPerm)]
	public class FilesManagerController : Controller
	{
		/// <summary>
		/// Chunk size of 32 KB (1024 * 32 = 32768 bytes) used by both download actions; each read
		/// copies at most this many bytes before a flush.
		/// </summary>
		private const int MaxFileBufferSize = 1024 * 32;

		public ActionResult Index(int projectId)
		{
			var project = new A4Survey.Areas.Project.Models.ProjectModel(MultiModeContext.Current.Project.GetProject(projectId));
			return View();
		}

        public JsonNetGridActionResult GetFiles(int projectId, DataTableParamsDTO tableParams, int fileType=0)
		{
			return new JsonNetGridActionResult(MultiModeContext.Current.FileManager[projectId].GetFiles(tableParams,(FileTypes)fileType));
		}

        /// <summary>
        /// Deletes one name at a time in array order; if a call throws, the names before it are
        /// already deleted and no success object is returned.
        /// </summary>
        public JsonNetActionResult DeleteFiles(int projectId, string[] fileNames,int fileType=0)
        {
            foreach (var name in fileNames)
            {
                MultiModeContext.Current.FileManager[projectId].DeleteFile(name,(FileTypes)fileType);
            }
            return new JsonNetActionResult(new { success = true });
        }

        /// <summary>
        /// Takes the names as a JSON array string such as ["a.csv","b.csv"] and sends them as one
        /// zip named from the project name and the FileTypes name, e.g. Demo_Imported.zip, with one
        /// entry per name.
        /// </summary>
        public void GetFilesData(int projectId, string fileNamesJson, int fileType = 0)
        {
            string[] files = JsonConvert.DeserializeObject<string[]>(fileNamesJson);
            var project =  MultiModeContext.Current.Project.GetProject(projectId);
            var fileName = string.Format("{0}_{1}.zip",project.Name,(FileTypes)fileType);

            Response.ContentType = "application/x-zip-compressed";
            Response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}", "\""+fileName+"\""));

            // Disposing the zip stream at the end of this block finishes the archive, and that
            // must happen before Response.End stops the request.
            using (var zipOutputStream = new ZipOutputStream(Response.OutputStream))
            {
                foreach (string outputfile in files)
                {
                    ZipEntry entry = new ZipEntry(outputfile);
                    zipOutputStream.PutNextEntry(entry);

                    using (var fileStream = GetFileStream(projectId, outputfile, fileType))
                    {
                        byte[] buffer = new byte[MaxFileBufferSize];
                        int bytesRead = 0;

                        //Read the bytes.
                        do
                        {
                            // At end of stream Read returns 0, so the loop makes one zero-length
                            // write and then exits; flushing each chunk sends data without holding
                            // the whole archive in memory.
                            bytesRead = fileStream.Read(buffer, 0, MaxFileBufferSize);
                            zipOutputStream.Write(buffer, 0, bytesRead);
                            Response.Flush();
                        } while (bytesRead > 0);
                    }
                }
            }

            Response.End();

        }
		public void GetFileData(int projectId, string fileName, int fileType = 0)
		{
			// Line breaks are removed because the name goes straight into a response header, where
			// a CR or LF would start a new header line.
			fileName = InputSanitizer.RemoveCRLFSequences(fileName);
			Response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}", fileName));
			Response.ContentType = "application/octet-stream";
			var stream = GetFileStream(projectId, fileName, fileType);
			byte[] buffer = new byte[MaxFileBufferSize];
			int bytesRead;
			while ((bytesRead = stream.Read(buffer, 0, MaxFileBufferSize)) > 0)
			{
				Response.OutputStream.Write(buffer, 0, bytesRead);
				Response.Flush();
			}
			Response.End();
		}

        public JsonNetActionResult ImportLotFile(int projectId, string fileName) 
        {
            return new JsonNetActionResult(MultiModeContext.Current.FileManager[projectId].PostImportLotFile(fileName));
        }

        private Stream GetFileStream(int projectId, string fileName, int fileType = 0)
		{
			return MultiModeContext.Current.FileManager[projectId].GetFileData(fileName, (FileTypes)fileType, "");
		}

        /// <summary>
        /// Gives false without asking the file manager when FileHelper rejects the name; otherwise
        /// the reply is a JSON list of ProjectFileDTO, and the file exists only if that list is
        /// non-empty, with a null or empty reply also giving false.
        /// </summary>
        public JsonNetActionResult IsFileExists(int projectId, string fileName, FileTypes fileType = FileTypes.Imported)
        {
            bool isExists = false;

            if (FileHelper.IsValidFileName(fileName))
            {
                string fileList = MultiModeContext.Current.FileManager[projectId].GetFile(fileName, fileType);
                if(!string.IsNullOrEmpty(fileList))
                {
                    isExists = JsonConvert.DeserializeObject<List<ProjectFileDTO>>(fileList).Count > 0;
                }
            }

            return new JsonNetActionResult(isExists);
        }

		[HttpGet]
		public ActionResult ImportFileData(int projectId)
		{
            return View(new ImportFileModel() { ProjectId = projectId });
		}

        [HttpPost]
		[CloseDialogFilter]
		public ActionResult ImportFileData(int projectId, ImportFileModel model)
		{
			// The extension is searched for, ignoring case, inside a comma-separated string of the
			// command-center extensions plus ",.zip". The wrong-extension error is added when
			// isFileValid ends true: when the extension isn't found, or when PostFileData returns
			// a blank name.
			if (ModelState.IsValid && model.File != null)
			{
				string validFileExtension = System.Web.Mvc.Html.ImportationHelper.GetDtsTypeFileExtensions(DtsTypes.CommandCenter) + ",.zip";
				string fileName = Path.GetFileName(model.File.FileName);
				string extension = Path.GetExtension(fileName);
				bool isFileValid = true;
				if (validFileExtension.IndexOf(extension, System.StringComparison.OrdinalIgnoreCase) > -1)
				{
					isFileValid = false;

					StreamReader reader = new StreamReader(model.File.InputStream, true);

					byte[] byteArray = new byte[]{};
					using (MemoryStream ms = new MemoryStream())
					{
						reader.BaseStream.CopyTo(ms);
						byteArray = ms.ToArray();
					}

					var file = new Evsano.API.Projects.DTO.UploadingFileDTO()
					{
						FileName = fileName,
						FileContent = byteArray,
						FileType = FileTypes.Imported
					};
					reader.Close();
					// A non-blank returned name means the upload was stored, and only then is
					// RefreshParent set.
					fileName = MultiModeContext.Current.FileManager[projectId].PostFileData(file);
					if (string.IsNullOrWhiteSpace(fileName))
					{
						isFileValid = true;
					}
					else
					{
                        // To Signal refresh method in backend.
                        ViewBag.RefreshParent = true;
					}
				}
				if (isFileValid)
				{
					ModelState.AddModelError("File", ErrorMessages.WrongFileExtension);
				}
			}

			return View(model);
		}
	}
}
