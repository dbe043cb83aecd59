/*
 * Wraps a questionnaire management service: each operation calls the service, hands the returned
 * result object to the result handler, and then returns any data. Uploads run in three stages: the
 * service issues an upload id, the private UploadFile helper sends gzip-compressed bytes and
 * finalizes them with a SHA-1 hash, and a publish call attaches the upload to a questionnaire or
 * include file. Downloads wrap the service's gzip bytes in a decompressing stream. List queries
 * map the first table of a returned dataset to DTOs and pass them to DataTableHelper with the
 * caller's table parameters. Authenticate initializes the service before logging in.
 */
using Evsano.API.DTO;
using Evsano.API.DTO.Questionnaire;
using Evsano.API.Interfaces.Facades;
using Evsano.Data.DataGrid;
using Evsano.Data.Services;
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Linq;
using System.Data;
using Torrira.Util;

namespace Evsano.Data.Facades
{
    public class QuestionnaireManagerFacade : DataContextFacade, IQuestionnaireManagerFacade
    {
        private readonly IQuestionnaireManagerService service;
        private readonly QuestionnaireManagerServiceResultHandler resultHandler;
        
        public QuestionnaireManagerFacade(DataContext context, IQuestionnaireManagerService service, QuestionnaireManagerServiceResultHandler resultHandler) : base(context)
        {
            this.service = service;
            this.resultHandler = resultHandler;
        }

        public bool Authenticate(string username, string password, string context)
        {
            service.Initialize();
            return service.Login(username, password, context);
        }

        public int CreateQuestionnaire(string name, int folderId)
        {
            var id = service.CreateQuestionnaire(folderId, name, out var result);
            resultHandler.HandleMethodResult(result);
            return id;
        }

        public void RenameQuestionnaire(int id, string name)
        {
            var result = service.RenameQuestionnaire(id, name);
            resultHandler.HandleMethodResult(result);
        }

        public void DeleteQuestionnaire(int id)
        {
            var result = service.DeleteQuestionnaire(id);
            resultHandler.HandleMethodResult(result);

        }

        public void UpdateQuestionnaire(int id, Stream stream, string filename)
        {
            var uploadId = service.InitializeQueUploadEx(true, false, out var result);
            resultHandler.HandleMethodResult(result);
            // The string UploadFile returns is discarded here, while UploadIncludeFile passes it
            // on to the publish call.
            UploadFile(uploadId, stream);
            result = service.PublishQUEFile(uploadId, id, filename);
            // A publish failure goes through a separate handler method rather than
            // HandleMethodResult.
            resultHandler.HandleQuestionnairePublishMethodResult(result);
        }

        public Stream DownloadQuestionnaire(int id)
        {
            var content = service.DownloadQUEFile(id, out var result);
            resultHandler.HandleMethodResult(result);
            // The service returns gzip-compressed bytes, and this stream decompresses them as the
            // caller reads. The caller owns the stream, and disposing it also disposes the inner
            // MemoryStream.
            return new GZipStream(new MemoryStream(content), CompressionMode.Decompress);
        }

        public void LockQuestionnaire(int id)
        {
            var result = service.LockQuestionnaire(id);
            resultHandler.HandleMethodResult(result);
        }

        public void UnlockQuestionnaire(int id)
        {
            var result = service.UnlockQuestionnaire(id);
            resultHandler.HandleMethodResult(result);
        }

        public int CreateQuestionnaireFolder(string name, int parentId)
        {
            var id = service.CreateQuestionnaireGroup(parentId, name, out var result);
            resultHandler.HandleMethodResult(result);
            return id;
        }

        public DataTableResultDTO GetIncludeFiles(int id, DataTableParamsDTO tableParams)
        {
            var dataset = service.GetIncludeFileList(id, out var result);
            resultHandler.HandleMethodResult(result);
            // Only the first table is read, and each row is mapped by column position in
            // GetIncludeFile.
            var collection = dataset.Tables[0].AsEnumerable().Select(GetIncludeFile);
            return DataTableHelper.GetDataTableResult(tableParams, collection.AsQueryable(), false, "Filename");
        }

        public void UploadIncludeFile(int id, Stream stream, string filename)
        {
            var uploadId = service.InitializeUploadEx(true, out var result);
            resultHandler.HandleMethodResult(result);
            // The value passed as the hash is what FinalizeUploadWithHash returned inside
            // UploadFile.
            var hash = UploadFile(uploadId, stream);
            result = service.PublishIncludeFileEx2(uploadId, id, filename, hash);
            resultHandler.HandleMethodResult(result);
        }

        public Stream DownloadIncludeFile(int id, string filename)
        {
            // The filename is checked before it is sent to the service.
            FileHelper.CheckDirectoryTraversal(filename);
            var content = service.DownloadIncludeFile(id, filename, out var result);
            resultHandler.HandleMethodResult(result);
            return new GZipStream(new MemoryStream(content), CompressionMode.Decompress);
        }

        public void DeleteIncludeFile(int id, string filename)
        {
            var result = service.DeleteIncludeFile(id, filename);
            resultHandler.HandleMethodResult(result);
        }

        public bool RenameQuestionnaireFolder(int id, string newName)
        {
            var result = service.RenameQuestionnaireGroup(id, newName);
            resultHandler.HandleMethodResult(result);
            // The Success flag is returned as the service reported it, after the handler has seen
            // the result.
            return result.Success;
        }

        public bool DeleteQuestionnaireFolder(int id)
        {
            var result = service.DeleteQuestionnaireGroup(id);
            resultHandler.HandleMethodResult(result);
            return result.Success;
        }

        public DataTableResultDTO GetAssociatedProjects(int questionnaireId, DataTableParamsDTO tableParams)
        {
            var dataset = service.GetProjectsUsingQuestionnaire(questionnaireId, out var result);
            resultHandler.HandleMethodResult(result);
            var collection = dataset.Tables[0].AsEnumerable().Select(GetProject);
            return DataTableHelper.GetDataTableResult(tableParams, collection.AsQueryable(), false, "Id");
        }

        /// <summary>
        /// Compresses the whole input into memory, sends it in a single call, and finalizes the
        /// upload. The hash covers the compressed bytes, not the original ones. If the content
        /// upload fails, the upload is finalized with its flag set to true before the handler
        /// processes the failure.
        /// </summary>
        private string UploadFile(Guid uploadId, Stream stream)
        {
            using(var compressedStream = new MemoryStream())
            {
                // leaveOpen is true so that compressedStream stays usable after the GZipStream is
                // disposed. The inner using must end before ToArray so that the gzip trailer is
                // written.
                using(var zipStream = new GZipStream(compressedStream, CompressionMode.Compress, true))
                {
                    // Rewinding means the input must be seekable, or setting Position throws.
                    stream.Position = 0;
                    stream.CopyTo(zipStream);
                }

                var content = compressedStream.ToArray();
                var result = service.UploadFileContent(uploadId, content);
                if (result.Success == false)
                {
                    service.FinalizeUpload(uploadId, true, out var inneresult);
                }

                resultHandler.HandleMethodResult(result);
                // GetHash rewinds compressedStream itself, so reading after ToArray is fine.
                var hash = GetHash(compressedStream);
                var quefilename = service.FinalizeUploadWithHash(uploadId, false, hash, out result);
                resultHandler.HandleMethodResult(result);
                return quefilename;
            }
        
        }

        private string GetHash(Stream stream)
        {
            stream.Position = 0;
            var sha1 = new SHA1CryptoServiceProvider();
            // Produces hyphen-separated upper-case hex pairs. A 20-byte SHA-1 digest gives 40 hex
            // digits plus 19 hyphens, 59 characters in all.
            return BitConverter.ToString(sha1.ComputeHash(stream));
        }

        /// <summary>
        /// Columns 0 to 3 must hold an int, a string, a DateTime and an int. Field&lt;T&gt; throws
        /// on a type mismatch or on a null in a value-type column.
        /// </summary>
        private IncludeFileDTO GetIncludeFile(DataRow row)
        {
            return new IncludeFileDTO()
            {
                QuestionnaireId = row.Field<int>(0),
                Filename = row.Field<string>(1),
                ModifiedOn = row.Field<DateTime>(2),
                ModifiedBy = row.Field<int>(3)
            };
        }

        /// <summary>
        /// Column 0 must hold a UInt32 for Field&lt;uint&gt; to succeed.
        /// </summary>
        private QuestionnaireProjectDTO GetProject(DataRow row)
        {
            return new QuestionnaireProjectDTO()
            {
                Id = row.Field<uint>(0),
                Name = row.Field<string>(1)
            };
        }
    }
}
