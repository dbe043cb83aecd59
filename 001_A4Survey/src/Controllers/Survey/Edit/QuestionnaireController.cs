/*
 * MVC controller for a survey's questionnaire screens. Each action opens a questionnaire context
 * for the current session's client and user and the requested survey id, then hands the data to a
 * view or writes a file straight to the response. Question structure can be shown in a page or
 * downloaded as a Word-readable HTML document. Published versions can be listed for a data table,
 * restored or exported as a zip of Excel workbooks; the restore and export actions both resolve
 * the version through GetSelectedVersion, which throws when it is absent. The choice import
 * actions turn an uploaded text file into JSON rows that the view reads back. The class-level
 * filters run before every action.
 */
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using A4Survey.StateManagement;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Framework.Configuration;
using Evsano.Resources;
using Torrira.SAT.BLL;
using Aspose.Cells;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using ErrorMessages = Evsano.Resources.ErrorMessages;

namespace A4Survey.Controllers.Survey.Edit
{
    [SurveyVersionFilter]
    [EvsanoSurveyFilter]
    public partial class QuestionnaireController : Controller
    {
        #region Fields

        private const int IMPORT_MEMORY_MODE_MIN_ITEMS = 15;

        #endregion

        #region Functions

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        [UpdateLastSurveyFilter]
        public ActionResult Edit(int surveyId)
        {
            // The context is keyed by the session's client id, the survey id and the session user
            // id, the same triple every action here uses.
            IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id);
            // Evaluates the Questionnaire property of the current version and discards the result,
            // so only the access itself has an effect here.
            _ = context.QuestionnaireVersion.Questionnaire;
            IEnumerable<IBlock> blocks = context.Blocks.GetAllBlocks();

            // The full model gets the survey id, the S2 flag, every block of the questionnaire, an
            // empty string and the configuration, open-end types and row types for the grid.
            QuestionnaireModel model = context == null ? new QuestionnaireModel() : new QuestionnaireModel(surveyId, context.UseS2, blocks, string.Empty, this.GetConfiguration(surveyId), this.GetJsGridOpenEndTypes(), this.GetJsGridRowTypes());
            return View(model);
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        public ActionResult Print(int surveyId)
        {
            QuestionnairePrintModel model = null;
            // Print opens its context without a using block, unlike the version actions further
            // down.
            IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id);
            // The renderer gets the version's theme, the session language and the survey's default
            // language; its rendered output is passed to the print view together with the
            // questions.
            Evsano.API.Themes.ThemeRenderer themeRenderer = new Evsano.API.Themes.ThemeRenderer(context.QuestionnaireVersion.Theme, Context.Session.Language, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);

            // Every question of the questionnaire is printed, with no filtering by block or
            // selection.
            model = new QuestionnairePrintModel(context.Questions.GetAllQuestions(), themeRenderer.Render());

            return View(model);
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        public ActionResult ViewStructure(int surveyId, string listQuestions, string optionsJSON)
        {
            // ViewStructure and PrintStructure build the same model from the same inputs. They
            // differ only in the boolean passed to the model and in whether the result goes to a
            // page or to a downloaded file.
            IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id);
            int[] arrayQuestions = null;

            // A null or empty list leaves arrayQuestions null, and that null goes into the model
            // unchanged.
            if (!string.IsNullOrEmpty(listQuestions))
            {
                // The list is comma separated with no spaces expected: "3,7,12" becomes [3, 7,
                // 12]. A token that is not an integer, such as "3,,7", makes int.Parse throw a
                // FormatException before any view is built.
                arrayQuestions = listQuestions.Split(',').Select(x => { return int.Parse(x); }).ToArray();
            }

            // A null optionsJSON falls back to a default options object; otherwise the JSON is
            // bound to the options model by Json.NET.
            QuestionnaireBlockStructureOptionsModel options = optionsJSON != null ? JsonConvert.DeserializeObject<QuestionnaireBlockStructureOptionsModel>(optionsJSON) : new QuestionnaireBlockStructureOptionsModel();
            // true here, against false in PrintStructure, is the one model difference between the
            // on-screen view and the downloaded document.
            QuestionnairePrintStructureModel model = new QuestionnairePrintStructureModel(context.QuestionnaireVersion, context.Blocks.GetAllBlocks(), arrayQuestions, true, options);
            return View("PrintStructure", model);
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        public void PrintStructure(int surveyId, string listQuestions, string optionsJSON)
        {
            // The body is written directly to Response instead of being returned as an
            // ActionResult, so the action returns void.
            IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id);

            int[] arrayQuestions = null;

            if (!string.IsNullOrEmpty(listQuestions))
            {
                arrayQuestions = listQuestions.Split(',').Select(x => { return int.Parse(x); }).ToArray();
            }

            QuestionnaireBlockStructureOptionsModel options = optionsJSON != null ? JsonConvert.DeserializeObject<QuestionnaireBlockStructureOptionsModel>(optionsJSON) : new QuestionnaireBlockStructureOptionsModel();
            // Built like the ViewStructure model, but with the flag set to false.
            QuestionnairePrintStructureModel model = new QuestionnairePrintStructureModel(context.QuestionnaireVersion, context.Blocks.GetAllBlocks(), arrayQuestions, false, options);
            // Renders the same "PrintStructure" Razor view to a string so it can be wrapped in a
            // standalone document.
            string content = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "PrintStructure", model);
            // Spaces in the questionnaire name become underscores for the file name: "Customer
            // Survey" gives "Customer_Survey.doc".
            string questionnaireName = context.Questionnaire.Name.Replace(' ', '_');

            StringBuilder docBuilder = new StringBuilder();

            // The downloaded file has no access to the site's stylesheets, so every style the
            // structure view needs is inlined here. The Office and Word XML namespaces on the html
            // element mark the markup for Word, and the meta charset uses the UTF-8 web name to
            // match the response encoding set below.
            string htmlHeader = "<html xmlns:v='urn:schemas-microsoft-com:vml' xmlns:o='urn:schemas-microsoft-com:office:office' xmlns:x='urn:schemas-microsoft-com:office:word' xmlns='http://www.w3.org/TR/REC-html40'>" +
                                "<head>" +
                                "<meta charset=\"" + Encoding.UTF8.WebName + "\"/>" +
                                "<style type='text/css'> " +
                                ".block-panel {  padding-left: 25px;  margin-bottom: 10px; } .block-name { font-size: 22px; } .block-header{padding:10px 15px 8px 15px;background-color:#727272;margin-bottom:10px;color:#fff} .question-title { margin-right: 10px; height: 30px; font-size: 18px; font-weight: bold; } .block-item-panel .item-header .question-check { display: none; } .structure-header-count { font-size: 24px;  } " +
                                ".button-shadow-active{-moz-box-shadow:0 1px 0 rgba(255,255,255,.1),inset 0 1px 2px rgba(0,0,0,.15) !important;-webkit-box-shadow:0 1px 0 rgba(255,255,255,.1),inset 0 1px 2px rgba(0,0,0,.15) !important;box-shadow:0 1px 0 rgba(255,255,255,.1),inset 0 1px 2px rgba(0,0,0,.15) !important}.no-shadow{-moz-box-shadow:none !important;-webkit-box-shadow:none !important;box-shadow:inset none !important}.no-text-shadow{-webkit-text-shadow:none !important;text-shadow:none !important}.clearfix{zoom:1}.clearfix:before,.clearfix:after{display:table;content:''}.clearfix:after{clear:both} " +
                                ".survey-structure-title,.questionnaireStructureContent .survey-structure-title{padding-left:25px;margin-bottom:30px;font-size:28px} " +
                                ".structure-header-count,.questionnaireStructureContent .structure-header-count{font-size:1.3em;background-color:#e8e8e8;margin:10px 0 10px 0px;padding:8px} " +
                                ".structure-header-count:hover,.questionnaireStructureContent .structure-header-count:hover{cursor:pointer} " +
                                ".basic-structure-table,.questionnaireStructureContent .basic-structure-table{border-collapse:collapse;color:#000;font-size:.9em;background:#fff;width:100%;margin:20px 0;border:#fff 1px solid;-webkit-text-shadow:1px 1px 1px #fff;text-shadow:1px 1px 0 #fff;} " +
                                ".basic-structure-table caption,.questionnaireStructureContent .basic-structure-table caption{font-size:1.2em;border:#fff solid 0;border-bottom:none;font-weight:bold;text-align:left;padding:5px;-webkit-border-top-left-radius:4px;-webkit-border-top-right-radius:4px;-moz-border-radius-topleft:4px;-moz-border-radius-topright:4px;border-top-right-radius:4px;border-top-left-radius:4px;margin-bottom:5px;-webkit-text-shadow:1px 1px 1px #000;text-shadow:0 0 0 #000; background-color: #fff; background: #FFF;} " +
                                ".basic-structure-table th:las-child{padding:6px;background:#CCC;} " +
                                ".basic-structure-table th:first-child,.questionnaireStructureContent .basic-structure-table th:first-child{padding-left:20px; background: #FFF;} " +
                                ".basic-structure-table tr,.questionnaireStructureContent .basic-structure-table tr{text-align:center;padding-left:20px;padding: 0px; margin: 0px; height: 20px; background: #ededed; } " +
                                ".basic-structure-table td:first-child,.questionnaireStructureContent .basic-structure-table td:first-child{padding-left:20px;border-left:0} " +
                                ".basic-structure-table td,.questionnaireStructureContent .basic-structure-table td{padding:5px;border-top:1px solid #fff;word-break:break-word;background:#fff;} " +
                                ".basic-structure-table td table caption,.questionnaireStructureContent .basic-structure-table td table caption{background:none;border:none} " +
                                ".basic-structure-table td.open-end,.questionnaireStructureContent .basic-structure-table td.open-end{padding:0;} " +
                                ".basic-structure-table td.open-end div,.questionnaireStructureContent .basic-structure-table td.open-end div{background:#FFF;padding:2px 5px;border-top:#ddd solid 1px} " +
                                ".basic-structure-table td.open-end div.first,.questionnaireStructureContent .basic-structure-table td.open-end div.first{border-top:none} " +
                                ".basic-structure-table td .condition-type,.questionnaireStructureContent .basic-structure-table td .condition-type{background-color:#eaeaea;display:block;font-style:italic;margin-bottom:6px} " +
                                ".basic-structure-table td .hide-condition,.questionnaireStructureContent .basic-structure-table td .hide-condition{background-color:#fff;display:block;margin-bottom:4px} " +
                                ".basic-structure-table td span.true,.questionnaireStructureContent .basic-structure-table td span.true{background-image:url('../../Images/Icons/Sprites/generalIcons15x15.png');background-position:-30px -120px;display:inline-block;height:15px;width:15px} " +
                                ".basic-structure-table td span.true span,.questionnaireStructureContent .basic-structure-table td span.true span{display:none} " +
                                ".basic-structure-table td span.false span,.questionnaireStructureContent .basic-structure-table td span.false span{display:none} " +
                                ".basic-structure-table td .action-selection-description,.questionnaireStructureContent .basic-structure-table td .action-selection-description{margin-bottom:5px;padding:4px} " +
                                ".basic-structure-table tr.odd td,.questionnaireStructureContent .basic-structure-table tr.odd td{background:#f5f5f5} " +
                                ".basic-structure-table tr:last-child td,.questionnaireStructureContent .basic-structure-table tr:last-child td{border-bottom:0} " +
                                ".basic-structure-table tbody tr th,.questionnaireStructureContent .basic-structure-table tbody tr th{color:#818389;padding:0;padding-left:0 !important;text-align:center !important} " +
                                ".block-panel .block-content{background-color:#FFF;padding-left:0;} " +
                                ".block-panel .block-content .simple-section-title,.questionnaireStructureContent .block-panel .block-content .simple-section-title{font-size:16px;font-weight:bold;border-bottom:1px solid #000;line-height:25px;margin:10px 0} " +
                                ".block-panel .block-content .simple-item,.questionnaireStructureContent .block-panel .block-content .simple-item{line-height:25px;} " +
                                ".block-panel .block-content .simple-item div,.questionnaireStructureContent .block-panel .block-content .simple-item div{display:inline; width: 40%;} " +
                                ".simple-item .label{font-weight:bold; width: 20%; padding-right: 10px; } " +
                                ".block-panel .block-content .simple-item .label,.questionnaireStructureContent .block-panel .block-content .simple-item .label{font-weight:bold; width: 20%; display: inline;} " +
                                ".block-panel .block-header{padding:10px 15px 8px 15px;background-color:#727272;margin-bottom:10px;color:#fff} " +
                                ".block-panel .block-header .inline-options .options-list,.questionnaireStructureContent .block-panel .block-header .inline-options .options-list{-webkit-border-bottom-right-radius:5px;-moz-border-radius-bottomright:5px;-moz-border-radius-topright:5px;-webkit-border-top-right-radius:5px;border-top-right-radius:5px;border-bottom-right-radius:5px;-moz-background-clip:padding-box;-webkit-background-clip:padding-box;background-clip:padding-box} " +
                                ".block-panel .block-header .inline-options .options-list .block-more-options,.questionnaireStructureContent .block-panel .block-header .inline-options .options-list .block-more-options{-webkit-border-bottom-right-radius:5px;-moz-border-radius-bottomright:5px;-moz-border-radius-topright:5px;-webkit-border-top-right-radius:5px;border-top-right-radius:5px;border-bottom-right-radius:5px;-moz-background-clip:padding-box;-webkit-background-clip:padding-box;background-clip:padding-box} " +
                                ".block-panel>.logic-container,.questionnaireStructureContent .block-panel>.logic-container{margin:15px} " +
                                ".block-panel>.logic-container .logic-table,.questionnaireStructureContent .block-panel>.logic-container .logic-table{width:100%} " +
                                ".block-panel .questions-container{background:none;min-height:10px; margin-top: 15px;} " +
                                ".block-panel .questions-container .block-item-panel,.questionnaireStructureContent .block-panel .questions-container .block-item-panel{background-color:#fff;margin-bottom:20px;} " +
                                ".block-panel .questions-container .block-item-panel .question-structure-display.questionNameItemHighlighted,.questionnaireStructureContent .block-panel .questions-container .block-item-panel .question-structure-display.questionNameItemHighlighted{border:#287bbf solid 2px;-moz-box-shadow:0 0 3px 1px #287bbf;-webkit-box-shadow:0 0 3px 1px #287bbf;box-shadow:0 0 3px 1px #287bbf} " +
                                ".block-panel .questions-container .block-item-panel .page-break,.questionnaireStructureContent .block-panel .questions-container .block-item-panel .page-break{width:100%} " +
                                ".block-panel .questions-container .logic-container,.questionnaireStructureContent .block-panel .questions-container .logic-container{background-color:#fff !important;margin:5px 0px;padding:15px} " +
                                ".block-panel .questions-container .logic-container .block-logic-label,.questionnaireStructureContent .block-panel .questions-container .logic-container .block-logic-label{display:block;font-size:1.2em;margin-bottom:10px} " +
                                ".item-header {background-color:#287bbf;color:#fff; font-size:18px; margin: 10px 10px 10px 0px;} " +
                                ".block-panel .questions-container .item-header .question-type-info{float:right; } " +
                                ".block-panel .questions-container .item-header .inline-options,.questionnaireStructureContent .block-panel .questions-container .item-header .inline-options{margin-top:-5px} " +
                                ".block-panel .questions-container .item-header .inline-options .expand-question,.questionnaireStructureContent .block-panel .questions-container .item-header .inline-options .expand-question{background:none} " +
                                ".block-panel .questions-container .item-header .inline-options .expand-question .img-collapse,.questionnaireStructureContent .block-panel .questions-container .item-header .inline-options .expand-question .img-collapse{-webkit-filter:invert(100%)} " +
                                ".block-panel .questions-container .structure-question-content .panel-row,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .panel-row{zoom:1;width:100%} " +
                                ".block-panel .questions-container .structure-question-content .panel-row:before,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .panel-row:before, .block-panel .questions-container .structure-question-content .panel-row:after,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .panel-row:after{display:table;content:''} " +
                                ".block-panel .questions-container .structure-question-content .panel-row:after,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .panel-row:after{clear:both} " +
                                ".block-panel .questions-container .structure-question-content .panel-row .panel-col,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .panel-row .panel-col{width:100%} " +
                                ".block-panel .questions-container .structure-question-content .panel-row .panel-col table,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .panel-row .panel-col table{width:99%} " +
                                ".block-panel .questions-container .structure-question-content .basic-question-panel,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .basic-question-panel{margin-bottom:10px} " +
                                ".block-panel .questions-container .structure-question-content .basic-question-panel .question-text,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .basic-question-panel .question-text{margin-top:15px} " +
                                ".block-panel .questions-container .structure-question-content .basic-question-panel table,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .basic-question-panel table{width:100%} " +
                                ".block-panel .questions-container .structure-question-content .question-logic-panel,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .question-logic-panel{zoom:1;padding-bottom:20px} " +
                                ".block-panel .questions-container .structure-question-content .question-logic-panel:before,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .question-logic-panel:before, .block-panel .questions-container .structure-question-content .question-logic-panel:after,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .question-logic-panel:after{display:table;content:''} " +
                                ".block-panel .questions-container .structure-question-content .question-logic-panel:after,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .question-logic-panel:after{clear:both} " +
                                ".block-panel .questions-container .structure-question-content .question-logic-panel td.condition-grouping,.questionnaireStructureContent .block-panel .questions-container .structure-question-content .question-logic-panel td.condition-grouping{color:#8c8d93;font-weight:bold;font-style:italic}" +
                                ".question-selector .library .structure-options .options{padding:10px}.question-selector .library .structure-options .options .option{margin:5px 0}.question-selector .library .structure-options .button{display:block;margin:5px auto}" +
                                ".question-selector .library .structure-options .button.print-selected,.question-selector .library .structure-options .button.print-all{padding-left:10px;text-align:left}" +
                                ".question-selector .library .structure-options .button.print-selected span,.question-selector .library .structure-options .button.print-all span{background-image:url('../../Images/Icons/Sprites/generalIcons15x15.png');background-position:-15px -30px;display:inline-block;height:15px;margin:0 5px -2px 0;width:15px}" +
                                "@media print{.page-break{border-bottom:#1b1c1f solid 2px}.page-break span{background:none}input[type=checkbox]{display:none}.force-print{display:block !important}.force-noprint{display:none !important}} " +
                                "</style></head><body>";
                string htmlFooter = "</body></html>";

                // The document is header, rendered view and footer, concatenated in that order.
                docBuilder.Append(htmlHeader);
                docBuilder.Append(content);
                docBuilder.Append(htmlFooter);

                // Clears anything already buffered so the response holds only the document.
                Response.Clear();
                Response.Charset = "UTF-8";
                Response.ContentEncoding = Encoding.UTF8;
                // The application/msword type lets Word open the HTML body as a .doc file.
                Response.ContentType = "application/msword";
                // Uses the RFC 5987 filename* form with a UTF-8 charset, and "inline" rather than
                // "attachment" as the disposition.
                Response.AddHeader("Content-Disposition", "inline;filename*=UTF-8''" + questionnaireName + ".doc");
                // Response.Write is passed the StringBuilder itself, which is written out through
                // its ToString.
                Response.Write(docBuilder);
                // HttpResponse.End sends the buffered output and ends the request by raising
                // ThreadAbortException, so code after it in this method is not reached normally.
                Response.End();
                Response.Flush();
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetSurveyVersions(int surveyId, DataTableParamsDTO tableParams)
        {
            // The "Evsano_Versions" setting caps how many published versions are listed, with a
            // default of 10.
            int number = ConfigManager.ApplicationConfig.GetInt("Evsano_Versions", 10);
            // The current culture is captured once and used to format each published date.
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;
            ArrayList versionsList = new ArrayList();

            UserFacade userFacade = DataContext.Current.User;
            DataContext context = DataContext.Get(StateManagement.Context.Current.Session.ClientId);

            // A survey id of 0 is replaced by the latest survey of the session user, so the table
            // can load without an explicit survey.
            if (surveyId == 0)
            {
                surveyId = context.Survey.GetUserLatestSurveyId(StateManagement.Context.Current.Session.User.Id);
            }

            // The management context is disposed when the using block ends, after all rows have
            // been built.
            using (Evsano.API.SAT.IQuestionnaireManagementContext qContext = ContextProvider.GetQuestionnaireManagementContext(StateManagement.Context.Current.Session.ClientId))
            {
                IQuestionnaire questionnaire = qContext.GetQuestionnaire(surveyId);

                // An unknown survey id yields an empty list rather than an error.
                if (questionnaire != null)
                {                    
                    // Only versions with a published date are kept. They are taken newest first by
                    // version number, up to the configured cap: with a cap of 10 and 25 published
                    // versions, versions 25 down to 16 are kept.
                    var results = questionnaire.Versions.Where(q => q.PublishedDate != null).OrderByDescending(q => q.Version).Take(number);                    
                    // Without a sort request the rows are sorted on the "Version" property.
                    string sortField = tableParams.IsSort ? tableParams.SortColumn : "Version";
                    
                    // The sort reads the named property by reflection and compares its string
                    // form, so ordering is textual: ascending on Version puts "10" before "9".
                    // SortColumn must name a public property of the version's runtime type, or
                    // GetProperty returns null and the sort throws. A property value of null sorts
                    // as a null string.
                    foreach (IQuestionnaireVersion qVersion in tableParams.SortAscending 
                        ? results.OrderBy(v => v.GetType().GetProperty(sortField).GetValue(v, null)?.ToString()) 
                        : results.OrderByDescending(v => v.GetType().GetProperty(sortField).GetValue(v, null)?.ToString()))
                    {
                        DateTime publishedDate = qVersion.PublishedDate ?? qVersion.CreationDate.Value;
                        // Dates are converted from UTC into the session's time zone, then
                        // formatted with the "g" pattern (short date, short time) of the captured
                        // culture.
                        string publishedDateStr = TimeZoneInfo.ConvertTimeFromUtc(publishedDate, Session.TimeZone).ToString("g", cultureInfo); 
                        // A version without a creator id gets an empty user name rather than a
                        // lookup.
                        string username = (!qVersion.CreatedBy.HasValue) ? "" : userFacade.GetUserName(qVersion.CreatedBy.Value);

                        versionsList.Add(new SurveyVersionDTO
                        {
                            Version = qVersion.Version.ToString(), 
                            PublishedDate = publishedDateStr, 
                            CreatedBy = username
                        });
                    }
                }
            }

            // Both counts equal the rows returned: the whole capped list is sent at once, with no
            // server-side paging, and Echo is passed back for the data table.
            DataTableResultDTO dataResult = new DataTableResultDTO()
            {
                Data = versionsList,
                Echo = tableParams.Echo,
                TotalRecords = versionsList.Count,
                TotalDisplayedRecords = versionsList.Count,
            };
            return new JsonNetActionResult(dataResult, true);
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult RestoreSurveyVersion(int surveyId, int versionNb)
        {
            IQuestionnaireVersion selectedVersion = null;
            IQuestionnaireVersion newVersion = null;
            int version = 0;

            try
            {
                // This permission check runs in addition to the ModifyQuestionnaire filter. When
                // it fails, no restore happens and version stays 0, which is returned as a normal
                // result.
                if (DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Session.User.Id))
                {
                    // The read context is disposed before the management context is opened; only
                    // the version object obtained from it is carried across.
                    using (Evsano.API.SAT.IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                    {
                        // Because the integer argument is non-null, GetSelectedVersion uses it and
                        // ignores the string. An unknown number throws ApplicationException, which
                        // lands in the catch below.
                        selectedVersion = GetSelectedVersion(context, versionNb.ToString(), versionNb);
                    }
                    using (Evsano.API.SAT.IQuestionnaireManagementContext mContext = ContextProvider.GetQuestionnaireManagementContext(Session.ClientId))
                    {
                        // The management context creates a new version from the selected one,
                        // recorded against the session user.
                        newVersion = mContext.RestoreQuestionnaireVersion(selectedVersion, Session.User.Id);
                    }

                    // The number returned to the client is that of the newly created version, not
                    // the one that was restored.
                    version = newVersion.Version;
                }

                // JsonNetActionResult wraps the version number, or 0 when permission was refused.
                return new JsonNetActionResult(version, true);
            }
            catch (Exception e)
            {
                // The full exception and the requested version number go to the log. The caller
                // receives only the resource message SelectedVersionDeployError, whatever the
                // cause was.
                Torrira.Diagnostic.Logger.Error(e, "Could not restore questionnaire version {0} : {1}", versionNb.ToString(), e.ToString());
                throw new Exception(ErrorMessages.SelectedVersionDeployError);
            }
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        public void ExportSurveyVersion(int surveyId, int id = 0)
        {
            // Applies the Aspose.Cells license from "Aspose.Cells.lic" before any workbook is
            // built.
            Aspose.Cells.License licence = new Aspose.Cells.License();
            licence.SetLicense("Aspose.Cells.lic");

            IQuestionnaireVersion selectedVersion = null;

            try
            {
                using (Evsano.API.SAT.IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    // id defaults to 0, so a request without an id looks for version 0. If there
                    // is no such version GetSelectedVersion throws, and selectedVersion stays null
                    // for the catch below.
                    selectedVersion = GetSelectedVersion(context, null, id);
                    // This one dictionary is passed to all three worksheet exports and then to the
                    // compressor, so every workbook built here ends up in the same zip.
                    Dictionary<string, MemoryStream> streams = new Dictionary<string, MemoryStream>();

                    string filename = context.Questionnaire.Name.Replace(' ', '_');
                    // "[2]" is a placeholder filled per workbook: for "Customer Survey" version 4
                    // the pattern "Customer_Survey_[2]_v4.xlsx" gives
                    // "Customer_Survey_Questionnaire_v4.xlsx", "Customer_Survey_Look and
                    // Feel_v4.xlsx" and "Customer_Survey_Translation_v4.xlsx".
                    string fileFormat = $"{filename}_[2]_v{selectedVersion.Version.ToString()}.xlsx";

                    // Export Questionnaire
                    ExportHelper.CreateWorksheetFromDataTable(new Torrira.SAT.BLL.DataServices.QuestionnaireDataService(context, Session.User.Id).Export(selectedVersion), fileFormat.Replace("[2]", "Questionnaire"), "Questionnaire", new int[5] { 0, 0, 50, 0, 50 }, streams);

                    // Export Theme
                    ExportHelper.CreateWorksheetFromDataTable(new Torrira.SAT.BLL.DataServices.ThemeDataService(context).Export(selectedVersion), fileFormat.Replace("[2]", "Look and Feel"), "Look and Feel", new int[3] { 30, 30, 30 }, streams);

                    // Export Translation
                    ExportHelper.CreateWorksheetFromDataTable(new Torrira.SAT.BLL.DataServices.TranslationDataService(context).Export(selectedVersion), fileFormat.Replace("[2]", "Translation"), "Translation", new int[5] { 25, 0, 0, 100, 100 }, streams);

                    // Spaces are replaced after formatting, across the whole name: "Customer
                    // Survey" version 4 gives "Customer_Survey_v4.zip".
                    string filenameZip = string.Format("{0}_v{1}.zip", context.Questionnaire.Name, selectedVersion.Version.ToString()).Replace(' ', '_');

                    Response.ContentType = "application/x-zip-compressed";
                    // The file name is wrapped in double quotes inside the Content-Disposition
                    // header.
                    Response.AppendHeader("Content-Disposition", $"attachment; filename={"\"" + filenameZip + "\""}");

                    MemoryStream memoryStreamFinal = new MemoryStream();
                    // The workbook streams are compressed into memoryStreamFinal, and the whole
                    // archive is then written to the response as a single byte array.
                    Torrira.Util.Compresser.CompressStreams(memoryStreamFinal, streams);
                    Response.BinaryWrite(memoryStreamFinal.ToArray());
                    // Response.End ends the request by raising ThreadAbortException. The empty
                    // catch below absorbs it so a completed download is neither logged nor turned
                    // into an error.
                    Response.End();
                }
            }
            catch (ThreadAbortException)
            {

            }
            catch (Exception e)
            {
                Torrira.Diagnostic.Logger.Error(e);
                // If the failure came before a version was resolved, the original message (such as
                // the missing-version message) is rethrown. Once a version is known, any failure
                // is reported with the generic DeployExportError message, and the details stay in
                // the log.
                throw new Exception(selectedVersion == null ? e.Message : ErrorMessages.DeployExportError);
            }
        }

        /// <summary>
        /// Resolves a version number against the context's questionnaire versions and throws
        /// ApplicationException with CantRetreiveSelectedVersion when no version matches, so
        /// callers never receive null.
        /// </summary>
        private static IQuestionnaireVersion GetSelectedVersion(Evsano.API.SAT.IQuestionnaireContext context, string selectedVersion = null, int? providedVersionNb = null)
        {
            IQuestionnaireVersion questionnaireVersion = null;
            // Seeds versionNb with the provided number, or 0 when none is given.
            int versionNb = providedVersionNb ?? 0;

            // The || short-circuits: when an integer is provided, TryParse never runs and
            // versionNb keeps that integer. Only when providedVersionNb is null is the string
            // parsed. So (context, "3") looks for version 3, (context, null, 5) for version 5, and
            // (context, "abc") leaves the result null.
            if (providedVersionNb != null || int.TryParse(selectedVersion, out versionNb))
            {
                // Picks the first version whose number matches.
                questionnaireVersion = context.Questionnaire.Versions.FirstOrDefault(x => x.Version == versionNb);
            }

            // Both a failed parse and a number with no matching version end here.
            if (questionnaireVersion == null)
            {
                throw new ApplicationException(ErrorMessages.CantRetreiveSelectedVersion);
            }

            return questionnaireVersion;
        }

        public ActionResult History(int surveyId)
        {
            HistoryModel model = new HistoryModel();
            model.SurveyId = surveyId;
            return View(model);
        }

        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public ActionResult ImportChoices(int lastCode = 0)
        {
            // The GET form starts with no imported rows and overwrite off; lastCode is passed
            // through to the view.
            return View(new ImportChoicesModel(string.Empty, false, lastCode));
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public ActionResult ImportChoices(HttpPostedFileBase file, bool overwrite, int lastCode = 0)
        {
            List<ValueLabelDTO<string>> importedRows = new List<ValueLabelDTO<string>>();

            // Checks run in order: a missing file, then a content type that is not csv. Either
            // adds a model-level error and leaves importedRows empty.
            if (file == null)
            {
                ModelState.AddModelError("", ErrorMessages.FileRequired);
            }
            else if (!ImportHelper.ValidateContentType(file, "csv"))
            {
                ModelState.AddModelError("", ErrorMessages.WrongFileExtension);
            }
            else
            {
                // The file is read with Encoding.Default. On .NET Framework this is the system
                // ANSI code page, so UTF-8 files with non-ASCII characters may be decoded
                // differently. overwrite and lastCode are handed to the CSV parser.
                importedRows = Evsano.Framework.Utilities.CsvHelper.ParseCSV(new StreamReader(file.InputStream, Encoding.Default), overwrite, lastCode);
            }

            // The count check covers all parsed rows, but only rows with a non-empty Value are
            // serialized. A file whose rows all have empty values therefore yields "[]" rather
            // than an empty string. With no rows at all, the view gets an empty string and any
            // model errors.
            return View("ImportChoices", new ImportChoicesModel(importedRows.Count > 0 ? JsonConvert.SerializeObject(importedRows.Where(x => !string.IsNullOrEmpty(x.Value))) : string.Empty, overwrite, lastCode));
        }

        public ActionResult ImportLinkedChoices()
        {
            return View(new ImportLinkedChoicesModel { FileType = "csv" });
        }

        [HttpPost]
        public ActionResult ImportLinkedChoices(ImportLinkedChoicesModel model)
        {
            if (ModelState.IsValid)
            {
                List<ValueLabelDTO<string>> importedRows = new List<ValueLabelDTO<string>>();
                // The uploaded file is read line by line with the system default encoding; the
                // reader is not disposed here.
                StreamReader sr = new StreamReader(model.File.InputStream, Encoding.Default);
                string rowParsed = string.Empty;

                // Each line becomes one choice: no CSV splitting is done, so commas stay part of
                // the label.
                while (!sr.EndOfStream)
                {
                    rowParsed = sr.ReadLine();

                    // Only empty lines are skipped. A line of spaces passes this check and becomes
                    // a choice whose label is empty after Trim.
                    if (!string.IsNullOrEmpty(rowParsed))
                    {
                        // Choices get an empty value and the trimmed line as label, leaving the
                        // codes to be assigned later.
                        importedRows.Add(new ValueLabelDTO<string>(string.Empty, rowParsed.Trim()));
                    }
                }

                // No imported lines, or an invalid model state, leaves ImportedRows as it was
                // bound or as an empty string.
                model.ImportedRows = importedRows.Count > 0 ? JsonConvert.SerializeObject(importedRows) : string.Empty;
            }

            // Clearing ModelState makes the view's HTML helpers render the model's values instead
            // of the posted ones, and also drops any validation errors before the view is shown.
            ModelState.Clear();
            return View(model);
        }

        #endregion
    }
}
