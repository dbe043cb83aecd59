/*
 * Holds two empty controllers and a case-listing endpoint that requests a PDF listing of filtered
 * respondents. The listing options are filled from the request. The export path is built from the
 * project's exported-files directory and a timestamped name. RespondentListingGenerator receives
 * everything, and only the file name goes back to the client.
 */
using CommandCenter.API.Definition.Browse;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;

using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Respondents;

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsRecomputeTimeZonesController : BaseApiController
{
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsCaseListingController : BaseApiController
{
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Post(int projectId, [FromBody] CommandCenter.API.Definition.Browse.RespondentCaseListingParams respondentCaseListingParams)
    {
        var listingOptions = new Torrira.Data.BusinessProcess.RespondentListingOptions();
        listingOptions.questionnaireLanguage = respondentCaseListingParams.QuestionnaireLanguage;
        // The listing language is taken from the questionnaire language too, not from the user
        // language set below.
        listingOptions.listingLanguage = respondentCaseListingParams.QuestionnaireLanguage;
        listingOptions.userLanguage = CurrentIdentity.Language;
        listingOptions.includeCallHistory = respondentCaseListingParams.IncludeCallHistory;
        listingOptions.includeOpenEnds = respondentCaseListingParams.IncludeOpenEnd;

        System.Collections.ArrayList variables = new();
        // Variables is a comma-separated list. "Q1,Q2" gives two entries, an empty string gives
        // one empty entry, and a null value throws.
        variables.AddRange(respondentCaseListingParams.Variables.Split(','));
        listingOptions.questionsToInclude = variables;

        listingOptions.exportFormat = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
        listingOptions.exportToFile = true;
        listingOptions.advancedReport = respondentCaseListingParams.AdvancedOutput;

        var reportLocation = System.AppDomain.CurrentDomain.BaseDirectory + @"Content\CaseListing";
        listingOptions.filterDefinition = CommandCenter.WebAPI.Converters.CaseFilter.CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, respondentCaseListingParams.CaseFilter);


        // The name carries a local timestamp to the second. Two listings for the same project
        // within one second therefore share a file name.
        var dk = "RespondentListing" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
        var exportedFilePath = System.IO.Path.Combine(FileHelper.GetPathFiles(projectId, "exportedFilesDir"), dk);
        listingOptions.exportFileName = exportedFilePath;

        Torrira.Resources.ResourceManager.ResourceManager ressourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;
        Torrira.Data.BusinessProcess.RespondentListingGenerator.ThreadedGenerateRespondentListing(CurrentIdentity.DSUserId, projectId, reportLocation, ressourceManager, listingOptions, CurrentIdentity.TimeZone);

        // The response body is the file name only, not the full export path.
        return Request.CreateResponse(HttpStatusCode.OK, dk);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsValidateWithDncController : BaseApiController
{
}
