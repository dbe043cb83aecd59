/*
 * Starts an open-end import for one question. It builds a DTS import task configuration for the
 * current user and project, limits it to updating responses of existing respondents, maps two
 * source columns to target fields, and hands the task and the uploaded file name to the DTS
 * service. Source column ResRespondent feeds $Q, which is also the base field used to match
 * existing records, and RpsContent feeds the question's own field. The request object is returned
 * with Success set to true once Import returns.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using Torrira.DTS.Adaptor;
using Torrira.Data;
using Torrira.Business.Respondents;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndsImportController : BaseApiController
    {
        /// <summary>
        /// Folder name passed to FileHelper to resolve the path where the project's imported files
        /// are kept.
        /// </summary>
        private string importedFilesDir = "importedFilesDir";

        /// <summary>
        /// Post Route for Importing Open Ends. Will import text file with open ends to which the respondents are tagged
        /// </summary>
        /// <param name="projectId">The ID of the project it's importing to</param>
        /// <response code="200">OK. The response contains File Name which has the open ends </response>
        /// <response code="400">The Bad Request error</response>  
        [HttpResponseContentType(typeof(IEnumerable<OpenEndImportParams>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "CAN_USE_IMPORT_OEC")]
        public HttpResponseMessage Post(int projectId, string questionName, OpenEndImportParams openEndImportParams)
        {
            var dtsTaskConfig = new DTSBaseImportTaskConfiguration
            {
                UserId = CurrentIdentity.DSUserId,
                ProjectId = projectId,
                UserTimeZone = CurrentIdentity.TimeZone
            };

            var project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            dtsTaskConfig.ProjectName = project.Name;

            // PIN generation, phone-number duplicates, do-not-call checks, call history and
            // area-code time zones are all switched off; the task only updates responses.
            dtsTaskConfig.AutoGeneratePIN = false;
            dtsTaskConfig.DuplicatePhoneNumbersOption = DuplicatePhoneNumbersOptions.DONOT_IMPORT;
            //This should have been SKIP but as this feature was removed from Import OEQ, I have to set it to be OverWrite.
            dtsTaskConfig.DuplicateRecordNumbersOption = DuplicateRecordNumbersOptions.OVERWRITE;
            dtsTaskConfig.NumberOfRecordsToImport = 0;
            dtsTaskConfig.PINGenerationMASK = "";
            dtsTaskConfig.PINQuestion = "";
            dtsTaskConfig.SkipFirstRecord = false;
            dtsTaskConfig.StartNumberingRespondentAt = "0";
            dtsTaskConfig.AddValueToRecordNumber = 0;
            dtsTaskConfig.ValidateWithDoNotCallList = false;
            dtsTaskConfig.ExtractTimeZoneFromAreaCode = false;
            dtsTaskConfig.UpdateResponsesOnly = true;
            dtsTaskConfig.UpdateResponsesBaseField = "$Q";
            dtsTaskConfig.ImportCallHistory = false;
            dtsTaskConfig.ImportAllFields = false;

            // A record count of 0 is replaced by the project's current respondent count. With the
            // values set just above this condition always holds, so the count is always read.
            if (dtsTaskConfig.UpdateResponsesOnly && (dtsTaskConfig.NumberOfRecordsToImport == 0))
                dtsTaskConfig.NumberOfRecordsToImport = Respondents.GetRespondentCount(dtsTaskConfig.ProjectId);

            // The source file is read as comma-separated fields.
            dtsTaskConfig.SetParameter("FieldDelimitor", ",");
            // The fresh-sample priority is read from the RULES section option, with "0" given as
            // the fallback value, and converted to an integer.
            dtsTaskConfig.FreshSamplePriority = System.Convert.ToInt32(FieldOption.GetOptionStringValue(projectId, "RULES", "PRIORITY OF FRESH", "0"));
            dtsTaskConfig.FileServerPath = FileHelper.GetPathFiles(projectId, importedFilesDir);
            // The maps are added in this order: the record-number mapping first, then the open-end
            // text mapping.
            DTSImportationDataMap dataMapOEToRecordNoField = new DTSImportationDataMap("$Q", 0);
            dataMapOEToRecordNoField.SourceFieldName = "ResRespondent";
            dtsTaskConfig.ImportationDataMap.Add(dataMapOEToRecordNoField);

            DTSImportationDataMap dataMapOEToOEField = new DTSImportationDataMap(questionName, 1);
            dataMapOEToOEField.SourceFieldName = "RpsContent";
            dtsTaskConfig.ImportationDataMap.Add(dataMapOEToOEField);

            // The adaptor name selects the open-end import. Success is set only after Import
            // returns, so an exception from Import ends the action before the flag is set.
            DtsServiceHelper.Instance.Import("Torrira.DTS.Adaptor.OpenEnd", openEndImportParams.SourceFileName, dtsTaskConfig);
            openEndImportParams.Success = true;
            return Request.CreateResponse(HttpStatusCode.OK, openEndImportParams);
        }
    }
}
