/*
 * Imports content uploaded in the request body into a survey's questionnaire: translation
 * workbooks, questionnaire workbooks, questionnaire JSON, Word-derived question lists, and CSV
 * files for the questionnaire template and the look and feel. Each action loads a questionnaire
 * context for the current client, survey and user, passes the parsed data to a data service, and
 * saves the context. The workbook and JSON actions first call ValidateQuestionnaire, so a missing
 * survey becomes a 404. The private import helpers log failures and rethrow them as HTTP error
 * responses. The JSON and overwrite paths clear the questionnaire version and then load a new
 * context before importing.
 */
using Evsano.API;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Security;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.API.WebAPI.Results;
using Evsano.Data;
using Evsano.Framework.Security;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Evsano.WebAPI.Attributes;
using Evsano.WebAPI.Filters;
using Evsano.WebAPI.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Results;
using System.Threading.Tasks;
using Evsano.API.Entities;
using System.IO;
using Torrira.Diagnostic;
using Torrira.Integrations.WordImport;
using System.Web;
using Evsano.API.DTO.WordImport;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Torrira.Util;

namespace Evsano.WebAPI.Controllers.V1.Survey
{
    public class SurveyImportController : BaseApiController
    {


        /// <summary>
        /// Reads the request body as a workbook and imports its "DeployTranslation" sheet for the
        /// listed languages. It replies 200 with a per-language count, or 200 with a null body when
        /// ImportTranslation returns null.
        /// </summary>
        [HttpPost]
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        [ResponseType(typeof(SurveyTranslateResult))]
        public async Task<HttpResponseMessage> Translation(int surveyId, string languages, bool overwriteTranslations = true)
        {
            // The comma-separated list becomes both the expected language headers and the
            // languages reported back. For example "en,fr" gives ["en","fr"]. Entries are not
            // trimmed, so "en, fr" yields " fr".
            var userLanguages = languages.Split(',');
            // The whole body is buffered in memory before the workbook is parsed.
            var workbook = new ExcelWorkbook(new System.IO.MemoryStream(await Request.Content.ReadAsByteArrayAsync()));
            var sheet = workbook.GetData("DeployTranslation");
            var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);

            //validate questionnaire
            ValidateQuestionnaire(context);

            // ImportTranslation returns null both when the sheet fails its header check and when
            // the import throws, so neither case produces an error status.
            var importResult = ImportTranslation(
                context,
                sheet,
                userLanguages,
                surveyId
            );


            SurveyTranslateResult result = null;
            if (importResult != null)
            {
                var actualImportResult = importResult;
                // Every requested language is reported, even one the import did not touch, with
                // whatever count the translation result gives for it.
                result = new SurveyTranslateResult
                {
                    ImportedLanguages = userLanguages.Select(l => new SurveyTranslateLanguageResult
                    {
                        Count = actualImportResult != null
                            ? actualImportResult.GetCount(l)
                            : 0,
                        Language = l,
                    })
                    .ToList()
                };
            }

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

     

        [HttpPost]
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        [ResponseType(typeof(SurveyImportResult))]
        public async Task<HttpResponseMessage> Questionnaire(int surveyId, QuestionnaireImportMode importType)
        {
            var workbook = new ExcelWorkbook(new System.IO.MemoryStream(await Request.Content.ReadAsByteArrayAsync()));
            // GetData is called once per name in this order, so sheets[0] is "Content" and
            // sheets[7] is "Conditions".
            var sheets = new[] { "Content", "Summary", "Questions", "Answers", "Filters", "Logics", "Blocks", "Conditions" }.Select(workbook.GetData).ToArray();


            var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);

            //validate questionnaire
            ValidateQuestionnaire(context);

            // Only sheets[0], the "Content" sheet, is passed on to the import together with the
            // requested mode.
            var importResult = ImportQuestionnaire(
                context,
                sheets[0],
                importType,
                surveyId
            );

            SurveyImportResult result = null;
            if (importResult != null)
            {
                result = new SurveyImportResult
                {
                    ImportedActions = importResult.ImportedActions,
                    ImportedBlocks = importResult.ImportedBlocks,
                    ImportedLogics = importResult.ImportedLogics,
                    ImportedQuestions = importResult.ImportedQuestions,
                    AppendedQuestions = importResult.AppendedQuestions
                };
            }

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Imports a questionnaire from a JSON body, replacing the current questionnaire version
        /// through ImportQuestionnaireJson.
        /// </summary>
        [HttpPost]
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        [ResponseType(typeof(SurveyImportResult))]
        public async Task<HttpResponseMessage> Json(int surveyId)
        {
            var fileBytes = await Request.Content.ReadAsByteArrayAsync();
            // The bytes are decoded with Encoding.Default. An empty body gives an empty string,
            // which ImportQuestionnaireJson rejects as an invalid format.
            var fileContent = System.Text.Encoding.Default.GetString(fileBytes);

            var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);

            //validate questionnaire
            ValidateQuestionnaire(context);

            var importResult = ImportQuestionnaireJson(
                context,
                fileContent,
                surveyId
            );

            SurveyImportResult result = null;
            if (importResult != null)
            {
                result = new SurveyImportResult
                {
                    ImportedActions = importResult.ImportedActions,
                    ImportedBlocks = importResult.ImportedBlocks,
                    ImportedLogics = importResult.ImportedLogics,
                    ImportedQuestions = importResult.ImportedQuestions,
                    AppendedQuestions = importResult.AppendedQuestions
                };
            }

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Applies a list of Word-import questions in three steps: it exports the current
        /// questionnaire to its JSON model, lets WordImportHelper rewrite that model, and imports
        /// the result back over the same survey.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        public IHttpActionResult Text(int surveyId, IEnumerable<WordImportQuestion> questions)
        {
            try
            {
                // This context is disposed when the method leaves. The import helper opens its own
                // fresh context after clearing the version, so this one serves only for the export
                // and the clear.
                using var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);
                // Exec question actions are included in the exported model, so they go through the
                // rewrite and the re-import along with everything else.
                var questionnaireJsonOptions = new QuestionnaireJsonOptions
                {
                    ExportExecQuestionActions = true
                };
                //Export the questionnaire as a Json model.
                var questionnaire = new QuestionnaireJsonService(context, questionnaireJsonOptions).Export();

                //Modify the exported questionnaire
                WordImportHelper.InitializeQuestionnaire(questionnaire, questions);

                //Import the modified Questionnaire back to the original questionnaire.
                var importResult = ImportQuestionnaireJson(
                    context,
                    questionnaire,
                    surveyId
                );

                var result = new SurveyImportResult
                {
                    ImportedActions = importResult.ImportedActions,
                    ImportedBlocks = importResult.ImportedBlocks,
                    ImportedLogics = importResult.ImportedLogics,
                    ImportedQuestions = importResult.ImportedQuestions,
                    AppendedQuestions = importResult.AppendedQuestions
                };

                return Ok(result);
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into the bodiless 400 below. That includes the
                // HTTP error responses thrown by ImportQuestionnaireJson.
                Logger.Error(ex);
            }
            return BadRequest();
        }

        /// <summary>
        /// Throws a 401 response unless the current user holds ModifyQuestionnaire permission on
        /// the survey.
        /// </summary>
        private void VerifyPermissions(int surveyId)
        {
            if (!DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, surveyId, CurrentIdentity.UserId))
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.Unauthorized));
            }
        }

        /// <summary>
        /// Reading Questionnaire is enough to load it. An ItemNotFoundException from that read
        /// becomes a 404 "Survey does not exist" response, and any other exception passes through
        /// unchanged.
        /// </summary>
        private void ValidateQuestionnaire(IQuestionnaireContext context)
        {
            try
            {
                var qnaire = context.Questionnaire;
            }
            catch (ItemNotFoundException)
            {
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, "Survey does not exist"));
            }
        }

        /// <summary>
        /// Imports a questionnaire sheet through QuestionnaireDataService, appends a change-log
        /// entry, and saves. Any failure, including the format check, is logged and rethrown as a
        /// 500 response carrying the exception message.
        /// </summary>
        private QuestionnaireResult ImportQuestionnaire(IQuestionnaireContext context, DataTable data, QuestionnaireImportMode options, int surveyId)
        {
            QuestionnaireResult result = null;
            try
            {
                // The sheet must have exactly five columns and more than one row. A header plus
                // one data row gives Rows.Count 2 and passes, while a header alone fails.
                if (data != null && data.Rows.Count > 1 && data.Columns.Count == 5)
                {
                    var tempContext = context;
                    // The version is cleared when overwrite is requested, or when the survey has
                    // blocks but no questions. In the second case an append into a block-only
                    // questionnaire also starts from an empty version.
                    if (options == QuestionnaireImportMode.Overwrite ||
                        (tempContext.Questions.GetQuestionCount() == 0 &&
                         tempContext.Blocks.GetAllBlocks().Count() > 0))
                    {
                        tempContext.ClearQuestionnaireVersion(true);
                        // After the clear, a new context is loaded so that the import and the save
                        // work on the state the clear left behind, not on the earlier context.
                        tempContext = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);
                    }

                    var dataService = new QuestionnaireDataService(tempContext, CurrentIdentity.UserId);
                    // The change-log entry is appended before the import and names the
                    // questionnaire and the sheet's table name.
                    DataContext.System.AppendChangeLogWithDescription(
                        surveyId,
                        CurrentIdentity.ClientId,
                        CurrentIdentity.UserId,
                        ChangeLogEventType.Update,
                        ChangeLogObjectType.Questionnaire,
                        tempContext.Questionnaire.Id,
                        tempContext.Questionnaire.Name,
                        $"##ChangeLog_QuestionnaireImport:{tempContext.Questionnaire.Name};{data.TableName}##");
                    result = dataService.Import(data, options);
                    // Changes are saved only after Import returns, so an exception from Import
                    // skips the save.
                    tempContext.SaveChanges();
                }
                else
                {
                    // This response is thrown inside the try, so the catch below replaces it with
                    // a 500 whose text is that exception's message.
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Invalid File Format"));
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.InternalServerError, exc.Message));
            }

            return result;
        }

        /// <summary>
        /// Deserializes JSON text into a Questionnaire, clears the current version, and imports the
        /// model into a freshly loaded context. A null or empty string, or a null deserialization
        /// result, counts as an invalid format. Every failure is logged and rethrown as a 500 with
        /// the exception message.
        /// </summary>
        private QuestionnaireJsonResult ImportQuestionnaireJson(IQuestionnaireContext context, string fileContent, int surveyId)
        {
            QuestionnaireJsonResult result = null;
            try
            {
                Questionnaire questionnaire = null;

                if (!string.IsNullOrEmpty(fileContent))
                {
                    questionnaire = QuestionnaireJsonFactory.Deserialize(fileContent);
                }
                if (questionnaire != null)
                {
                    context.ClearQuestionnaireVersion(true);
                    // The context is reloaded after the clear so that Import and SaveChanges work
                    // on the cleared state. The caller's context is not saved here.
                    context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);

                    var result1 = new QuestionnaireJsonService(context).Import(questionnaire, true, CurrentIdentity.UserId);
                    result = result1;
                    context.SaveChanges();
                }
                else
                {
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Invalid File Format"));
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.InternalServerError, exc.Message));
            }

            return result;
        }

        /// <summary>
        /// Overload used by Text. It takes an already built Questionnaire model and follows the
        /// same clear, reload, import and save sequence as the string overload.
        /// </summary>
        private QuestionnaireJsonResult ImportQuestionnaireJson(IQuestionnaireContext context, Questionnaire questionnaire, int surveyId)
        {
            QuestionnaireJsonResult importResult = null;
            try
            {
                // A null model is rejected here, and like every other failure in this method it
                // ends up as a 500 response through the catch.
                if (questionnaire == null)
                {
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Invalid File Format"));
                }

                context.ClearQuestionnaireVersion(true);
                var freshContext = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);
                var jsonService = new QuestionnaireJsonService(freshContext);
                importResult = jsonService.Import(questionnaire, true, CurrentIdentity.UserId);
                freshContext.SaveChanges();
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.InternalServerError, exc.Message));
            }

            return importResult;
        }

        /// <summary>
        /// Imports translations from the sheet for the given languages and saves. It returns null,
        /// with no error response, when the sheet is null, when it fails the header check, or when
        /// anything throws, because the catch discards the exception.
        /// </summary>
        private TranslationResult ImportTranslation(IQuestionnaireContext context, DataTable data, IEnumerable<string> languages, int surveyId)
        {
            TranslationResult result = null;
            try
            {
                var headers = new[] { "Item", "Property", "Id" };
                // The expected header row is the three fixed columns followed by one column per
                // language, for example ["Item", "Property", "Id", "en", "fr"] for "en,fr".
                headers = headers.Concat(languages).ToArray();
                // The first row must pass ValidHeaderRow against these headers and hold more than
                // three cells, so at least one language column is needed. An empty table makes
                // Rows[0] throw, and the catch turns that into a null result.
                if (data != null && FileImport.ValidHeaderRow(data.Rows[0], headers, 3) && data.Rows[0].ItemArray.Count() > 3)
                {
                    var settings = new ProjectSettings(CurrentIdentity.ClientId, surveyId);
                    var dataService = new TranslationDataService(context, settings);
                    result = dataService.Import(data, languages);
                    context.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Imports a CSV questionnaire template and answers with a ResultMessage. A wrong media
        /// type, a CSV with fewer than five columns, or any exception gives a 400 with an error
        /// text; otherwise the reply is 200 with a success text.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        [ApiExplorerSettings(IgnoreApi = true)]
        public async Task<IHttpActionResult> ImportQuestionnaireExcel(int surveyId, QuestionnaireImportMode options)
        {
            QuestionnaireResult result = null;

            // A missing or zero Content-Length skips the import entirely and still returns 200
            // with a null result and the success message.
            if (Request.Content.Headers.ContentLength != null && Request.Content.Headers.ContentLength > 0)
            {
                try
                {
                    // Only the exact media type "text/csv" is accepted. A missing Content-Type
                    // header leaves ContentType null, so this line throws and the catch answers
                    // with a 400.
                    if (Request.Content.Headers.ContentType.MediaType == "text/csv")
                    {
                        
                        var reader = new CsvReader(new MemoryStream(await Request.Content.ReadAsByteArrayAsync()), ',', new[] { "Item" }, null);
                        var data = reader.GetData();
                        // Five or more columns are accepted here, whereas the workbook path in
                        // ImportQuestionnaire requires exactly five.
                        if (data != null && data.Columns.Count >= 5)
                        {
                            using (var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId, true))
                            {
                                var tempContext = context;
                                // When overwrite is requested, or the survey has blocks but no
                                // questions, the template import runs on a newly loaded context
                                // instead of the one opened by the using statement.
                                if (options == QuestionnaireImportMode.Overwrite ||
                                    (tempContext.Questions.GetQuestionCount() == 0 &&
                                     tempContext.Blocks.GetAllBlocks().Count() > 0))
                                {
                                    tempContext = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId, true);
                                }

                                var dataService = new QuestionnaireDataService(tempContext, CurrentIdentity.UserId);
                                var mode = options;

                                result = dataService.ImportTemplate(data, mode);
                                // SaveChanges is called, with both flags false, on the context
                                // that the import used.
                                tempContext.SaveChanges(false, false);
                            }
                        }
                        else
                        {
                            return BadRequest(new ResultMessage<QuestionnaireResult, string>(result, Resources.ErrorMessages.InvalidFileFormatForQuestionnaire));
                        }
                    }
                    else
                    {
                        return BadRequest(new ResultMessage<QuestionnaireResult, string>(result, Resources.ErrorMessages.InvalidFileType));
                    }
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                    return BadRequest(new ResultMessage<QuestionnaireResult, string>(result, exc.Message));
                }
            }



            return Ok(new ResultMessage<QuestionnaireResult, string>(result, Resources.InlineTexts.ImportQuestionnaireSuccessMessage));
        }

        /// <summary>
        /// Imports theme settings from a CSV body through ThemeDataService, with the same
        /// Content-Length, media type and error rules as ImportQuestionnaireExcel. The result
        /// starts as an empty ThemeDataServiceResult, so error replies carry that empty result
        /// rather than null.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        [ApiExplorerSettings(IgnoreApi = true)]
        public async Task<IHttpActionResult> ImportLookAndFeelExcel(int surveyId)
        {
            ThemeDataServiceResult result = new ThemeDataServiceResult();

            if (Request.Content.Headers.ContentLength != null && Request.Content.Headers.ContentLength > 0)
            {
                try
                {
                    if (Request.Content.Headers.ContentType.MediaType == "text/csv")
                    {
                        var reader = new CsvReader(new MemoryStream(await Request.Content.ReadAsByteArrayAsync()), ',', new[] { "ThemeElement" }, null);
                        var data = reader.GetData();
                        // Unlike the questionnaire CSV, no column count is checked here; only a
                        // null table is rejected as an invalid format.
                        if (data != null)
                        {
                            using (var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId, true))
                            {
                                var dataservice = new ThemeDataService(context);
                                result = dataservice.Import(data);
                                context.SaveChanges(false, false);
                            }
                        }
                        else
                        {
                            return BadRequest(new ResultMessage<ThemeDataServiceResult, string>(result, Resources.ErrorMessages.InvalidFileFormat));
                        }
                    }
                    else
                    {
                        return BadRequest(new ResultMessage<ThemeDataServiceResult, string>(result, Resources.ErrorMessages.InvalidFileType));
                    }
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                    return BadRequest(new ResultMessage<ThemeDataServiceResult, string>(result, exc.Message));
                }
            }

            // Reached after a successful import, or when the body is empty; in that case the empty
            // initial result is returned.
            return Ok(new ResultMessage<ThemeDataServiceResult, string>(result, Resources.InlineTexts.ImportLookAndFeelResultSucess));

        }

        /// <summary>
        /// Writes the given model as the body of a 400 response. The CSV actions use it to return a
        /// ResultMessage holding their error text.
        /// </summary>
        public IHttpActionResult BadRequest<T>(T resultModel)
        {
            return Content(HttpStatusCode.BadRequest, resultModel);
        }


    }
}
