/*
 * Serves the project data area: open-end coding and recoding, respondent browsing and editing,
 * bulk case operations, Excel exports, data views, and per-user question selections. Nearly every
 * action reads the current multi-mode context, picks that project's response, questionnaire or
 * project service, and builds a parameter DTO, usually from a CaseFilterModel via Convert. It then
 * calls the service and returns a view, a JSON grid result or a JSON success result. Many actions
 * write a ProjectDataAccessLog after the service call, so a failing call leaves no log entry.
 * Excel exports save a workbook under the temp folder and return only its generated name, and the
 * client then downloads it through GetBrowseFile.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model.ClientDatabase;
using Resources;
using Torrira.Diagnostic;
using A4Survey.Areas.Project.Models;
using A4Survey.Areas.Projects.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Aspose.Cells;
using Newtonsoft.Json;
using Evsano.API.Enums;

#endregion

namespace A4Survey.Controllers.Project.Data
{
	[Authorize]
	[CommandCenterFilter]
	public class DataController : Controller
	{
		/// <summary>
		/// The location GetBrowseRecodeAnswers writes onto its case filter, replacing any location
		/// the client posted.
		/// </summary>
		private const string BROWSE_LOCATION_TYPE = "server";

		public DataController()
		{
		}

		#region OpenEnd Coding

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public ActionResult OpenEndCoding(int projectId)
		{
			// Each project language becomes a name/value/label entry with the language Id as
			// value. RenderJavascriptEnumList turns the list into a "Language" enum definition
			// that the view embeds as a string.
			var languageOptions = MultiModeContext.Current.Project.GetLanguages(projectId).Select(v => new NameValueLabelDTO<object>
			{
				Name = v.Name,
				Value = v.Id,
				Label = v.Name
			});
			var strLanguageOptions = EnumHelpers.RenderJavascriptEnumList("Language", languageOptions).ToString();

			// Despite its name, this is simply the current multi-mode context; the permission
			// checks below all go through its Security service.
			var globalPermissions = MultiModeContext.Current;
			var canModify = globalPermissions.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_MODIFY_CODE);
			// Each flag comes from one project permission, except CanImport, which needs both the
			// modify and the import permission. ContainsOpenEndQuestion asks only whether the
			// open-end-including question list has any entry.
			var openEndCodingModel = new OpenEndCodingModel()
			{
				ProjectId = projectId,
				LanguageOptions = strLanguageOptions,
				ContainsOpenEndQuestion = GetQuestions(projectId, OpenEndQuestionIncludeType.Yes).Any(),
				CanCreate = globalPermissions.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CREATE_CODE),
				CanModify = canModify,
				CanDelete = globalPermissions.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_DELETE_CODE),
				CanFindAndReplace = globalPermissions.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CAN_USE_FIND_AND_REPLACE),
				CanImport = canModify && globalPermissions.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CAN_USE_IMPORT_OEC),
				CanExport = globalPermissions.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CAN_USE_EXPORT_OEC),
			};

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewOpenEndCoding, Session, projectId));

			return View(openEndCodingModel);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetGridActionResult GetOpenEndCodingAnswers(int projectId, DataTableParamsDTO tableParams, CaseFilterModel caseFilter, string questionName, string variables = null, bool notRecoded = false)
		{
			// A missing filter is replaced by a default one for the project. ProjectId is then
			// stamped in both cases, so the filter always names the project whose response service
			// is queried.
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId);
			}
			caseFilter.ProjectId = projectId;

			// This grid call and the CSV export both use matrix 0, while the not-recoded count and
			// the recode actions fix it to 1.
			var openEndParams = new OpenEndParamsDTO()
			{
				CaseFilter = caseFilter.Convert(),
				NotRecoded = notRecoded,
				CurrentMatrix = 0,
				Variables = variables,
				Language = 0
			};

			DataTableResultDTO dataTable;
			// With no question selected, the service is skipped and an empty page is returned that
			// still carries the request's Echo value.
			if (!string.IsNullOrEmpty(questionName))
			{
				dataTable = MultiModeContext.Current.Response[projectId].GetOpenEndCodingAnswers(questionName, tableParams, openEndParams);
			}
			else
			{
				dataTable = new DataTableResultDTO
				{
					Echo = tableParams.Echo,
					Data = Enumerable.Empty<OpenEndCodingDTO>()
				};
			}

			return new JsonNetGridActionResult(dataTable, true, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetActionResult UpdateOpenEndCodingAnswers(int projectId, string questionName, IEnumerable<OpenEndCodingDTO> openEndCodings)
		{
			// Updates run one coding at a time. A CaseId that int.Parse rejects throws there,
			// leaving the earlier codings in the loop already saved.
			foreach (var openEndCoding in openEndCodings)
			{
				MultiModeContext.Current.Response[projectId].UpdateOpenEndCoding(questionName, openEndCoding.Matrix, int.Parse(openEndCoding.CaseId), openEndCoding);
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetActionResult GetNotRecodedCount(int projectId, string questionName, CaseFilterModel caseFilter, string variables = null)
		{
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId);
			}
			caseFilter.ProjectId = projectId;

			var openEndParams = new OpenEndParamsDTO()
			{
				CaseFilter = caseFilter.Convert(),
				NotRecoded = true,
				CurrentMatrix = 1, // By default there should be only the "expanded_mentions" matrix,
				Variables = variables,
				Language = 0
			};
			// An empty question name answers 0 without touching the response service.
			return new JsonNetActionResult(string.IsNullOrEmpty(questionName) ? 0 : MultiModeContext.Current.Response[projectId].GetNotRecodeCount(questionName, openEndParams));
		}

		#endregion

		#region Responses

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public ActionResult Responses(int projectId, string respondentId)
		{
			var responsesModel = new ResponsesModel()
			{
				ProjectId = projectId,
				RespondentId = respondentId
			};
			return View(responsesModel);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetGridActionResult GetResponses(int projectId, DataTableParamsDTO tableParams, string respondentId, bool mergeMentions = false, string variables = "", bool preLoadQuestionChoices = false)
		{
			// The list is fetched first and the view is logged next, so a failed fetch leaves no
			// access log.
			var responses = MultiModeContext.Current.Response[projectId].GetRespondentResponses(tableParams, respondentId, mergeMentions, variables);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewRespondentResponses, Session, projectId, respondentId));

			// Used to get and send the list of the possible choices and the possible masks for new responses to save multiple requests and speed up the starting time of the responses editing
			if (preLoadQuestionChoices)
			{
				// The masks and variables below come from the project's default questionnaire in
				// its default language.
				var project = MultiModeContext.Current.Project.GetProject(projectId);
				var defaultLanguage = MultiModeContext.Current.Questionnaire.GetQuestionnaire(project.DefaultQuestionnaireId).DefaultLanguage;

				// Using '.ToHashSet<string>()' to removes any duplicates from the query otherwise it resolves in a Dictionary key error (when creating it later) as 2 keys with the same value are added
				var questions = responses.TData.Select(response => response.Question).ToHashSet<string>();
				var variableByVariableName = MultiModeContext.Current.Questionnaire.GetVariables(project.DefaultQuestionnaireId, defaultLanguage)
					.ToDictionary(variable => variable.Name, variable => variable);
				// Only the first mask met for each question is kept; later responses on the same
				// question are skipped by the ContainsKey check.
				var maskByQuestion = new Dictionary<string, ResponseMaskDTO>(questions.Count);

				foreach (var response in responses.TData)
				{
					if (!maskByQuestion.ContainsKey(response.Question))
						maskByQuestion.Add(response.Question, response.Mask);
				}

				// Setting the additional values
				responses.AdditionalData = new Dictionary<string, object>
				{
					{ "Questions", string.Join(",", questions) },
					{ "QuestionVariables", variableByVariableName},
					{ "QuestionMasks", maskByQuestion}
				};
			}

			return new JsonNetGridActionResult(responses, true, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult UpdateRespondentResponses(int projectId, IEnumerable<ResponseDTO> responses)
		{
			// Each response is saved separately with its Id parsed as an int. The single access
			// log is written only after the whole loop finishes without an exception.
			foreach (var response in responses)
			{
				MultiModeContext.Current.Response[projectId].UpdateRespondentResponse(int.Parse(response.Id), response);
			}

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.EditRespondentResponses, Session, projectId));

			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult AddRespondentResponse(int projectId, ResponseDTO response)
		{
			// The mention is added under the id parsed from the posted response, and the call is
			// logged as a respondent response edit.
			MultiModeContext.Current.Response[projectId].AddResponseMention(int.Parse(response.Id), response);
			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.EditRespondentResponses, Session, projectId));
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult AddRespondentRow(int projectId, int respondentId, string question, string row)
		{
			// The new row holds only the question and row names, and no access log is written for
			// it.
			var respondentRow = new ResponseRowDTO()
			{
				Question = question,
				Row = row
			};
			MultiModeContext.Current.Response[projectId].CreateRespondentRow(respondentId, respondentRow);
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetGridActionResult GetRespondentHistory(int projectId, DataTableParamsDTO tableParams, string respondentId)
		{
			var history = MultiModeContext.Current.Response[projectId].GetRespondentHistory(tableParams, respondentId);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewRespondentHistory, Session, projectId, respondentId));

			return new JsonNetGridActionResult(history);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetActionResult GetRespondentDetails(int projectId, string respondentId)
		{
			// Respondent details, strata, project and the modify permission are combined in
			// RespondentDetailsModel. The "RespondentDetails" partial is rendered to a string on
			// the server and returned inside JSON for the client to insert.
			var respondent = MultiModeContext.Current.Response[projectId].GetRespondentDetails(respondentId);
			var stratas = MultiModeContext.Current.Response[projectId].GetRespondentStratas(respondentId);
			var project = MultiModeContext.Current.Project.GetProject(projectId);

			var canModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.Modify);

			var respondentDetailsModel = new RespondentDetailsModel(stratas, project, respondent, canModify);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewRespondentDetails, Session, projectId, respondentId));

			return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "RespondentDetails", respondentDetailsModel));
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult UpdateRespondentDetails(RespondentDetailsModel model)
		{
			// The dialing mode is posted at the model level and copied onto the respondent before
			// saving. A null IntervCall is sent as an empty string.
			model.Respondent.DialingMode = model.DialingMode;
			model.Respondent.IntervCall = model.Respondent.IntervCall ?? string.Empty;

			MultiModeContext.Current.Response[model.Project.Id].UpdateRespondentDetails(model.Respondent.Id, model.Respondent);

			var resultMessage = string.Format(InlineTexts.BrowseCaseUpdated, model.Respondent.Id);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.EditRespondentDetails, Session, model.Project.Id, model.Respondent.Id));

			return new JsonNetActionResult(new
			{
				result = resultMessage
			});
		}

		#endregion


		#region Notes

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetGridActionResult GetRespondentNotes(int projectId, DataTableParamsDTO tableParams, string respondentId)
		{
			var notes = MultiModeContext.Current.Response[projectId].GetRespondentNotes(tableParams, respondentId);
			return new JsonNetGridActionResult(notes);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public ActionResult RespondentNotesPrint(int projectId, string respondentId)
		{
			var globalPermissions = MultiModeContext.Current;

			// A default DataTableParamsDTO is passed so the print view asks for notes without the
			// grid's paging or sorting input.
			var notes = globalPermissions.Response[projectId].GetRespondentNotes(new DataTableParamsDTO(), respondentId);
			var respondent = globalPermissions.Response[projectId].GetRespondentDetails(respondentId);
			var project = globalPermissions.Project.GetProject(projectId);
			var resultCodes = globalPermissions.CallBack[projectId].GetResultCodes();

			// The printed result is the name of the result code whose Id equals the respondent's
			// CodeResult. When no code matches, the raw CodeResult is printed.
			var respondentResultCode = resultCodes.Any(x => x.Id.Equals(respondent.CodeResult)) ?
				resultCodes.FirstOrDefault(x => x.Id.Equals(respondent.CodeResult)).Name :
				respondent.CodeResult;

			// Notes.Data is cast element by element to NoteDTO before it goes to the print model.
			var model = new RespondentNoteModel(notes.Data.Cast<NoteDTO>().ToList(), respondentResultCode, project.Name);
			return View("RespondentPrint", model);
		}

		#endregion


		#region Logs

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetGridActionResult GetRespondentLogs(int projectId, DataTableParamsDTO tableParams, string respondentId)
		{
			var logs = MultiModeContext.Current.Response[projectId].GetRespondentLogs(tableParams, respondentId);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewRespondentLogs, Session, projectId, respondentId));

			return new JsonNetGridActionResult(logs, true, "g");
		}

		#endregion

		#region OpenEnd Recoding

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public ActionResult ApplyRecode(int projectId, string questionName, string respondentCasesJSON)
		{
			// The dialog's recode mode follows the strongest permission held: modify code gives
			// Replace, otherwise create code gives AddCode, and otherwise FindAndReplace. A JSON
			// "null" deserializes to null, which is replaced by an empty list.
			var deserializedRespondentCases = JsonConvert.DeserializeObject<List<RespondentCaseDTO>>(respondentCasesJSON);

			var recodeType = RecodeType.FindAndReplace;
			if (MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_MODIFY_CODE))
			{
				recodeType = RecodeType.Replace;
			}
			else if (MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CREATE_CODE))
			{
				recodeType = RecodeType.AddCode;
			}

			var applyRecodeModel = new OpenEndReCodingModel
			{
				ApplyToSelection = true,
				SearchInType = SearchInType.Code,
				ProjectId = projectId,
				QuestionName = questionName,
				RespondentAndMentions = deserializedRespondentCases ?? new List<RespondentCaseDTO>(),
				RecodeType = recodeType
			};

			return View(applyRecodeModel);
		}

		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_MODIFY_CODE)]
		public JsonNetActionResult ApplyRecode(int projectId, string questionName, bool applyToSelection, RecodeType recodeType, SearchInType searchInType, string findCode, string replaceCode, string respondentCasesJSON, CaseFilterModel caseFilter)
		{
			string resultMessage = null;

			// The posted cases are the mentions picked in the grid. They are used when
			// applyToSelection is true, which is sent inverted as ApplyToAllFilteredAnswers=false.
			var deserializedRespondentCases = JsonConvert.DeserializeObject<List<RespondentCaseDTO>>(respondentCasesJSON);

			// Unlike the other filter handlers, ProjectId is stamped only on the default filter
			// built here; a posted filter keeps whatever ProjectId it carried.
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId);
				caseFilter.ProjectId = projectId;
			}

			var openEndParams = new OpenEndParamsDTO()
			{
				CaseFilter = caseFilter.Convert(),
				NotRecoded = false,
				CurrentMatrix = 1,// we fix it to '1'
				Variables = "",
				Language = 0
			};

			// SelectedRespondentAndMentions is always an empty Hashtable here; the chosen cases
			// travel in RespondentAndMentions.
			var openEndRecode = new OpenEndRecodeDTO()
			{
				ApplyToAllFilteredAnswers = !applyToSelection,
				RecodeType = recodeType,
				SearchInType = searchInType,
				Code = findCode,
				NewCode = replaceCode,
				OpenEndParams = openEndParams,
				SelectedRespondentAndMentions = new Hashtable(),
				RespondentAndMentions = deserializedRespondentCases ?? new List<RespondentCaseDTO>()
			};

			MultiModeContext.Current.Response[projectId].Recode(openEndRecode, questionName);

			ViewBag.CloseDialog = true;

			return new JsonNetSuccessActionResult(resultMessage);
		}

		public ActionResult AddCodeToQuestion(int projectId, string questionName, int codeWidth)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);

			// Every existing choice is marked Updated, so the POST action acts only on rows the
			// client switched to New or Deleted.
			var codes = MultiModeContext.Current.Questionnaire.GetVariableChoices(project.DefaultQuestionnaireId, questionName)
				.Select(s => new CodeTextDTO
				{
					Code = s.Code,
					Name = s.Label,
					CanBeDeleted = s.CanDelete,
					ObjectState = ObjectState.Updated
				}).ToList();
			var codeModel = new CodeOpenEndCodingModel
			{
				ProjectId = projectId,
				QuestionName = questionName,
				ListCode = codes,
				TotalCode = codes.Count,
				CodeWidth = codeWidth,
				CanCreate = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CREATE_CODE),
				CanDelete = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_DELETE_CODE)
			};

			return View(codeModel);
		}

		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_CREATE_CODE)]
		public ActionResult AddCodeToQuestion(CodeOpenEndCodingModel model)
		{
			try
			{
				var project = MultiModeContext.Current.Project.GetProject(model.ProjectId);

				// New choices with a non-empty code are added before deleted ones are removed. A
				// code that was created and then deleted in the same dialog is NewlyCreated, so it
				// is neither added nor deleted.
				model.ListCode.Where(x => x.ObjectState == ObjectState.New && !string.IsNullOrEmpty(x.Code))
					.Select(s => new MultiModeChoiceDTO()
					{
						Code = s.Code,
						Label = s.Name
					}).ToList().ForEach(s => { MultiModeContext.Current.Questionnaire.AddVariableChoice(project.DefaultQuestionnaireId, model.QuestionName, string.Empty, s); });

				model.ListCode.Where(x => x.ObjectState == ObjectState.Deleted && !x.NewlyCreated).ToList().ForEach(s => { MultiModeContext.Current.Questionnaire.DeleteVariableChoice(project.DefaultQuestionnaireId, model.QuestionName, s.Code); });

				ViewBag.CloseDialog = true;
			}
			catch (ApplicationException ex)
			{
				// An ApplicationException from the questionnaire service becomes a QuestionName
				// model error, and CloseDialog stays unset, so the dialog re-renders. Choices
				// changed before the exception stay changed.
				ModelState.AddModelError("QuestionName", ex.Message);
			}

			return View(model);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public ActionResult RecodeFromCodeList(int projectId, string questionName)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);

			// This list is the one the user picks the replacement code from; it carries only code
			// and label, with no delete state.
			var codes = MultiModeContext.Current.Questionnaire.GetVariableChoices(project.DefaultQuestionnaireId, questionName)
				.Select(s => new RecodeTextDTO
				{
					Code = s.Code,
					Name = s.Label
				}).ToList();
			var codeModel = new CodeOpenEndCodingModel
			{
				ProjectId = projectId,
				QuestionName = questionName,
				ListRecode = codes,
				TotalCode = codes.Count,
				CanCreate = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_CREATE_CODE),
				CanDelete = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_DELETE_CODE)
			};

			// The view is named explicitly, so this action renders the same view whichever route
			// reached it.
			return View(nameof(RecodeFromCodeList), codeModel);
		}

		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetActionResult RecodeFromCodeList(int projectId, string questionName, string codeSelected, List<RespondentCaseDTO> respondentCases)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);
			// A fresh default filter is used because the recode applies only to the posted cases
			// (ApplyToAllFilteredAnswers=false), with Replace to the chosen code.
			var caseFilter = new CaseFilterModel(projectId);

			var openEndParams = new OpenEndParamsDTO()
			{
				CaseFilter = caseFilter.Convert(),
				NotRecoded = false,
				CurrentMatrix = 1,
				Variables = null,
				Language = 0
			};

			var openEndRecode = new OpenEndRecodeDTO()
			{
				ApplyToAllFilteredAnswers = false,
				RecodeType = RecodeType.Replace,
				NewCode = codeSelected,
				OpenEndParams = openEndParams,
				RespondentAndMentions = respondentCases
			};

			MultiModeContext.Current.Response[projectId].Recode(openEndRecode, questionName);

			ViewBag.CloseDialog = true;
			return new JsonNetSuccessActionResult(string.Empty);
		}

		#endregion

		#region OpenEnd Import/Export

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetActionResult GetOpenEndQuestions(int projectId)
		{
			// The same open-end question query that sets ContainsOpenEndQuestion in OpenEndCoding
			// is returned here as a grid.
			return new JsonNetGridActionResult(GetQuestions(projectId, OpenEndQuestionIncludeType.Yes), true, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetActionResult GetOpenEndKeywords(int projectId, string questionName, bool notRecoded, int language = 0)
		{
			var keywords = MultiModeContext.Current.Response[projectId].GetOpenEndCodingKeywords(questionName, notRecoded, language);
			return new JsonNetActionResult(keywords);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public JsonNetActionResult ExportOpenEndCodingCSV(int projectId, string tableParams, CaseFilterModel caseFilter, string questionName, string variables = null, bool notRecoded = false)
		{
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId);
			}
			caseFilter.ProjectId = projectId;

			// These parameters mirror GetOpenEndCodingAnswers, so the export covers the same
			// filtered answers the grid shows.
			var openEndParams = new OpenEndParamsDTO
			{
				CaseFilter = caseFilter.Convert(),
				NotRecoded = notRecoded,
				CurrentMatrix = 0,
				Variables = variables,
				Language = 0
			};

			return new JsonNetGridActionResult(MultiModeContext.Current.Response[projectId].ExportOpenEnds(questionName, openEndParams), true, "g");
		}

		/// <summary>
		/// The exported file is copied into memory. The caller uses ToArray, which returns the
		/// whole buffer whatever the stream position, so no rewind is needed.
		/// </summary>
		private MemoryStream GetFileStream(int projectId, string fileName, string taskId = "")
		{
			var fileContent = MultiModeContext.Current.FileManager[projectId].GetFileData(fileName, FileTypes.Exported, taskId);
			var stream = new MemoryStream();
			fileContent.CopyTo(stream);
			return stream;
		}

		public void GetOpenEndCodingFile(int projectId, string fileName)
		{
			// CR and LF are removed from the file name before it enters the Content-Disposition
			// header, so the value cannot split the header into extra lines.
			fileName = InputSanitizer.RemoveCRLFSequences(fileName);

			Response.AppendHeader(
				InputSanitizer.RemoveCRLFSequences("Content-Disposition"),
				InputSanitizer.RemoveCRLFSequences($"attachment; filename={fileName}")
			);
			Response.ContentType = InputSanitizer.RemoveCRLFSequences("application/octet-stream");

			// The file is written whole, then the response is flushed and ended, so no view or
			// later output follows the download.
			Response.BinaryWrite(GetFileStream(projectId, fileName, null).ToArray());
			Response.Flush();
			Response.End();
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public ActionResult ImportOpenEndCoding(int projectId, string questionName)
		{
			var ooEndCoding = new ImportOpenEndCoding
			{
				ProjectId = projectId,
				QuestionName = questionName,
				FileType = "csv"
			};
			return View(ooEndCoding);
		}

		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_DATA_CODIFICATION)]
		public async Task<ActionResult> ImportOpenEndCoding(ImportOpenEndCoding model)
		{
			// When validation fails, nothing is uploaded and the view comes back with its errors.
			// Otherwise the file is stored first, and its returned name becomes the import source.
			if (ModelState.IsValid)
			{
				var importOeParams = new OpenEndImportParams
				{
					SourceFileName = await GenerateFileAsync(model.ProjectId, model.File)
				};

				MultiModeContext.Current.Response[model.ProjectId].ImportOpenEndCoding(model.QuestionName, importOeParams);

				ViewBag.CloseDialog = true;
			}
			return View(model);
		}

		private async Task<string> GenerateFileAsync(int projectId, HttpPostedFileBase file)
		{
			var inpuFile = file;
			// Path.GetFileName keeps only the last segment of the client-supplied path; for
			// example "C:\\data\\codes.csv" becomes "codes.csv".
			var fileName = Path.GetFileName(inpuFile.FileName);

			byte[] fileContent;
			// The using block disposes the upload's input stream after it is read into memory.
			using (Stream fileStream = inpuFile.InputStream)
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					await fileStream.CopyToAsync(memoryStream);
					fileContent = memoryStream.ToArray();
				}
			}

			var uploadFile = new UploadingFileDTO
			{
				FileName = fileName,
				FileContent = fileContent,
				FileType = FileTypes.Imported,
			};
			// The file manager stores the bytes as an imported file and returns the name that
			// ImportOpenEndCoding then reads from.
			return MultiModeContext.Current.FileManager[projectId].PostFileData(uploadFile);
		}

		#endregion

		#region Browse

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public ActionResult Browse(int projectId, int stratumId = 0)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);

			// The location options carry only name and label, no value, and become a "Location"
			// JavaScript enum for the grid.
			var locationOptions = new[] { new NameValueLabelDTO<object> { Name = Labels.Client, Label = Labels.Client }, new NameValueLabelDTO<object> { Name = Labels.Server, Label = Labels.Server } };
			var strLocationOptions = EnumHelpers.RenderJavascriptEnumList("Location", locationOptions).ToString();

			var model = new BrowseModel
			{
				ProjectId = projectId,
				CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.Modify),
				CanUseDataProcessing = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_DATAPROCESSING),
				CanFindAndReplace = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_FINDREPL_BROWSER),
				HasA4S = project.EnableA4S,
				HasA4SActive = project.A4SModuleActive && project.WebSurveyId > 0 && DataContext.Current.Survey.SurveyExists(project.WebSurveyId) && (DataContext.Current.Survey.GetSurveyStatus(project.WebSurveyId) != SurveyStatus.NotOnline),
				HasCAPI = project.EnableCAPI,
				HasCATI = project.EnableCATI,
				StratumId = stratumId,
				IsInterviewerActive = project.IsInterviewerActive,
				LocationOptions = strLocationOptions,
			};

			// A stratum id of 0 means no stratum; otherwise the stratum's criterion is shown on
			// the page.
			if (stratumId != 0)
			{
				var stratum = MultiModeContext.Current.Quotas[projectId].GetStratum(stratumId);
				model.Criterion = stratum.Criterion;
			}

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewRespondentResponses, Session, projectId));

			return View(model);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetGridActionResult GetRespondents(int projectId, DataTableParamsDTO tableParams, CaseFilterModel caseFilter, string variables = null, int stratumId = 0)
		{
			// The default filter used when none is posted covers all respondent cases.
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId, false);
				caseFilter.RespondentCase = CaseEnumeration.All;
			}
			caseFilter.ProjectId = projectId;

			// A stratum's criterion replaces any posted equation. A stratum id that finds no
			// stratum leaves the equation as it was.
			if (stratumId != 0)
			{
				var stratum = MultiModeContext.Current.Quotas[projectId].GetStratum(stratumId);
				if (stratum != null)
				{
					caseFilter.Equation = stratum.Criterion;
				}
			}

			var browseParams = new BrowseParamsDTO
			{
				CaseFilter = caseFilter.Convert(),
				CurrentMatrix = 1,
				Variables = variables
			};

			// The result is returned with false as the second argument, where the other grid
			// actions pass true.
			var respondents = MultiModeContext.Current.Response[projectId].GetRespondents(tableParams, browseParams);

			return new JsonNetGridActionResult(respondents, false, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult UpdateRespondentAnswers(int projectId, IEnumerable<BrowseRespondentDTO> respondents)
		{
			// All ten variable fields are trimmed before saving, and null values stay null.
			foreach (var respondent in respondents)
			{
				respondent.Variable0 = respondent.Variable0?.Trim();
				respondent.Variable1 = respondent.Variable1?.Trim();
				respondent.Variable2 = respondent.Variable2?.Trim();
				respondent.Variable3 = respondent.Variable3?.Trim();
				respondent.Variable4 = respondent.Variable4?.Trim();
				respondent.Variable5 = respondent.Variable5?.Trim();
				respondent.Variable6 = respondent.Variable6?.Trim();
				respondent.Variable7 = respondent.Variable7?.Trim();
				respondent.Variable8 = respondent.Variable8?.Trim();
				respondent.Variable9 = respondent.Variable9?.Trim();
				MultiModeContext.Current.Response[projectId].UpdateRespondent(int.Parse(respondent.Id), respondent);
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult UpdateRespondentNotes(int projectId, IEnumerable<NoteDTO> notes)
		{
			foreach (var note in notes)
			{
				// Each note is saved under its own RespondentId, parsed as an int.
				MultiModeContext.Current.Response[projectId].UpdateRespondentNote(int.Parse(note.RespondentId), note);
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public ActionResult Respondent(int projectId, string respondentId, RespondentTab tab, int rowIndex)
		{
			// Interviewer display names serve as name, value and label of the "ModifiedBy"
			// JavaScript enum used by the respondent tabs.
			var interviewers = MultiModeContext.Current.Project.GetInterviewers(projectId, false);
			var respondent = MultiModeContext.Current.Response[projectId].GetRespondent(respondentId);

			var interviewerOptions = interviewers.Select(v => new NameValueLabelDTO<object>
			{
				Name = v.DisplayName,
				Value = v.DisplayName,
				Label = v.DisplayName
			});
			var strInterviewerOptions = EnumHelpers.RenderJavascriptEnumList("ModifiedBy", interviewerOptions).ToString();

			var model = new RespondentViewModel
			{
				ProjectId = projectId,
				Interviewers = strInterviewerOptions,
				RespondentId = respondentId,
				CurrentTab = (int)tab,
				Result = respondent.CodeVerbose,
				CallbackDate = respondent.CallbackDate.HasValue && respondent.CallbackDate.Value != DateTime.MinValue
					? respondent.CallbackDate.Value.ToString("G")
					: Labels.None,
				Blocked = respondent.Blocked,
				Online = respondent.Online,
				Locked = respondent.Online || respondent.Location.ToLower() == "capiclient",
				RowIndex = rowIndex,
				Location = respondent.Location
			};

			return View(model);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public ActionResult GetRespondent(int projectId, string respondentId)
		{
			return new JsonNetActionResult(MultiModeContext.Current.Response[projectId].GetRespondent(respondentId));
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult ActivateRespondents(int projectId, int numberOfCases, BrowseSelectionEnum selection, CaseFilterModel caseFilter, string sortColumn, bool sortAscending = true, string selectedVariables = "")
		{
			// Activate, deactivate, assign and pre-assign all build their filter through
			// ValidateCaseFilterForQuery and pass the sort and count options straight through to
			// the service.
			var activateParams = new BrowseActivateParamsDTO
			{
				CaseFilter = ValidateCaseFilterForQuery(projectId, caseFilter),
				NumberOfCases = numberOfCases,
				Selection = selection,
				SortColumn = sortColumn,
				SortAscending = sortAscending,
				SelectedVariables = selectedVariables
			};
			MultiModeContext.Current.Response[projectId].ActivateRespondents(activateParams);
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult DeactivateRespondents(int projectId, int numberOfCases, BrowseSelectionEnum selection, CaseFilterModel caseFilter, string sortColumn, bool sortAscending = true, string selectedVariables = "")
		{
			var deactivateParams = new BrowseDeactivateParamsDTO
			{
				CaseFilter = ValidateCaseFilterForQuery(projectId, caseFilter),
				NumberOfCases = numberOfCases,
				Selection = selection,
				SortColumn = sortColumn,
				SortAscending = sortAscending,
				SelectedVariables = selectedVariables
			};
			MultiModeContext.Current.Response[projectId].DeactivateRespondents(deactivateParams);
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult DeleteFilteredRespondents(int projectId, CaseFilterModel caseFilter)
		{
			MultiModeContext.Current.Response[projectId].DeleteFilteredRespondents(ValidateCaseFilterForQuery(projectId, caseFilter));
			return new JsonNetSuccessActionResult(string.Empty);
		}

		/// <summary>
		/// These two actions are gated by the anonymization feature and by a modify permission
		/// check on the "projectId" argument, not by ProjectAuthorizationFilter.
		/// </summary>
		[MultiModeFeatureFilter(FeaturePermission.Anonymization)]
		[MultiModePermissionFilter(ObjectType.Project, ObjectPermission.Modify, "projectId")]
		public JsonNetActionResult AnonymizeRespondents(int projectId, IEnumerable<int> respondentIds)
		{
			foreach (var respondentId in respondentIds)
			{
				MultiModeContext.Current.Response[projectId].AnonymizeRespondent(respondentId);
			}

			// The logged ids are joined by commas; for example respondents 4, 7 and 9 are logged
			// as "4,7,9".
			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.AnonymizeResponses, Session, projectId, string.Join(",", respondentIds)));

			return new JsonNetSuccessActionResult(string.Empty);
		}

		[MultiModeFeatureFilter(FeaturePermission.Anonymization)]
		[MultiModePermissionFilter(ObjectType.Project, ObjectPermission.Modify, "projectId")]
		public JsonNetActionResult AnonymizeFilteredRespondents(int projectId, CaseFilterModel caseFilter)
		{
			MultiModeContext.Current.Response[projectId].AnonymizeFilteredRespondents(ValidateCaseFilterForQuery(projectId, caseFilter));

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.AnonymizeResponses, Session, projectId, string.Empty, "Filtered project respondents"));

			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_CAN_USE_BROWSER_UNFLAGCOMPLETEDCASES)]
		public JsonNetActionResult UnflagRespondents(int projectId, CaseFilterModel caseFilter)
		{
			MultiModeContext.Current.Response[projectId].UnflagRespondents(ValidateCaseFilterForQuery(projectId, caseFilter));
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult AssignRespondents(int projectId, int agentId, int numberOfCases, BrowseSelectionEnum selection, CaseFilterModel caseFilter, string sortColumn, bool sortAscending = true, string selectedVariables = "")
		{
			var assignParams = new BrowseAssignParamsDTO
			{
				CaseFilter = ValidateCaseFilterForQuery(projectId, caseFilter),
				NumberOfCases = numberOfCases,
				Selection = selection,
				AgentId = agentId,
				SortColumn = sortColumn,
				SortAscending = sortAscending,
				SelectedVariables = selectedVariables
			};
			MultiModeContext.Current.Response[projectId].AssignRespondents(assignParams);
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult PreAssignRespondents(int projectId, int agentId, int numberOfCases, BrowseSelectionEnum selection, CaseFilterModel caseFilter, string sortColumn, bool sortAscending = true, string selectedVariables = "")
		{
			var preAssignParams = new BrowsePreAssignParamsDTO
			{
				CaseFilter = ValidateCaseFilterForQuery(projectId, caseFilter),
				NumberOfCases = numberOfCases,
				Selection = selection,
				AgentId = agentId,
				SortColumn = sortColumn,
				SortAscending = sortAscending,
				SelectedVariables = selectedVariables
			};
			MultiModeContext.Current.Response[projectId].PreAssignRespondents(preAssignParams);
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetActionResult UploadRespondentsToA4S(int projectId, int nbDays, CaseFilterModel caseFilter)
		{
			var uploadParams = new BrowseUploadToA4SParamsDTO
			{
				CaseFilter = ValidateCaseFilterForQuery(projectId, caseFilter),
				NumberOfDaysInactiveBeforeRespondentAutoDelete = nbDays
			};
			MultiModeContext.Current.Response[projectId].UploadRespondentsToA4S(uploadParams);

			return new JsonNetActionResult(new
			{
				success = true,
				message = InlineTexts.UploadCasesTask
			});
		}

		/// <summary>
		/// Shared by the bulk actions: a missing filter becomes one covering all respondent cases,
		/// the project id is always stamped, and the converted DTO is returned.
		/// </summary>
		private CaseFilterDTO ValidateCaseFilterForQuery(int projectId, CaseFilterModel caseFilter)
		{
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId, false);
				caseFilter.RespondentCase = CaseEnumeration.All;
			}
			caseFilter.ProjectId = projectId;

			return caseFilter.Convert();
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_FINDREPL_BROWSER)]
		public ActionResult FindRecode(int projectId)
		{
			var model = new FindRecodeModel { ProjectId = projectId };
			return View(model);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult DeleteRespondents(int projectId, IEnumerable<int> respondentIds)
		{
			foreach (var respondentId in respondentIds)
			{
				MultiModeContext.Current.Response[projectId].DeleteRespondent(respondentId);
			}

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.DeleteRespondent, Session, projectId));

			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult ResetRespondents(int projectId, IEnumerable<int> respondentIds)
		{
			foreach (var respondentId in respondentIds)
			{
				MultiModeContext.Current.Response[projectId].ResetRespondent(respondentId);
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetActionResult DNCRespondents(int projectId, IEnumerable<int> respondentIds)
		{
			// Without PII read access, the loop is skipped and success is still returned.
			if (MultiModeContext.Current.Security.CanReadPII())
			{
				foreach (var respondentId in respondentIds)
				{
					MultiModeContext.Current.Response[projectId].DNCRespondent(respondentId);
				}
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult ResetLocationRespondents(int projectId, IEnumerable<int> respondentIds)
		{
			foreach (var respondentId in respondentIds)
			{
				MultiModeContext.Current.Response[projectId].ResetLocation(respondentId);
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult BringToServerRespondents(int projectId, IEnumerable<int> respondentIds)
		{
			foreach (var respondentId in respondentIds)
			{
				MultiModeContext.Current.Response[projectId].BringRespondentToServer(respondentId);
			}
			return new JsonNetSuccessActionResult(string.Empty);
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetGridActionResult GetBrowseRecodeAnswers(int projectId, string questionName, DataTableParamsDTO tableParams, CaseFilterModel caseFilter, bool isCaseResult, string findCode, string replaceCode)
		{
			// A parameterless filter is used when none is posted, and no ProjectId is stamped
			// here. The location is always forced to the server value.
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel();
			}
			caseFilter.Location = BROWSE_LOCATION_TYPE;

			var findReplaceParams = new BrowseFindReplaceParamsDTO
			{
				CaseFilter = caseFilter.Convert(),
				CaseResult = isCaseResult,
				VariableName = questionName,
				Find = findCode,
				Replace = replaceCode
			};

			var respondents = MultiModeContext.Current.Response[projectId].GetFindAndReplaceRespondents(tableParams, findReplaceParams);

			// The view is logged only when at least one respondent matched.
			if (respondents.TotalDisplayedRecords > 0)
			{
				Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewRespondentResponses, Session, projectId));
			}

			return new JsonNetGridActionResult(respondents, true, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult ApplyBrowseRecode(int projectId, string questionName, bool applyToAllSelection, DataTableParamsDTO tableParams, CaseFilterModel caseFilter, bool isCaseResult, string findCode, string replaceCode, string respondentCasesJSON, int iTotalRecord)
		{
			string resultMessage = null;
			bool needCalculateQuotas = false;

			var deserializedRespondentCases = JsonConvert.DeserializeObject<List<RespondentCaseDTO>>(respondentCasesJSON);

			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel();
			}

			// Replace-all is a single service call whose boolean result says whether quotas must
			// be recalculated. The message count comes from the client's iTotalRecord, since the
			// service returns no count.
			if (applyToAllSelection)
			{
				var findReplaceParams = new BrowseFindReplaceParamsDTO
				{
					CaseFilter = caseFilter.Convert(),
					CaseResult = isCaseResult,
					VariableName = questionName,
					Find = findCode,
					Replace = replaceCode,
					ReplaceAll = applyToAllSelection
				};
				needCalculateQuotas = MultiModeContext.Current.Response[projectId].FindAndReplaceRespondents(findReplaceParams);
				resultMessage = InlineTexts.UpdatedResponsesMessage.Replace("{count}", iTotalRecord.ToString());
			}
			else
			{
				// For selected cases, the quota check is done per question before the
				// replacements, and each case is replaced with its own mention and matrix. With
				// three posted cases, "{count}" becomes "3".
				needCalculateQuotas = MultiModeContext.Current.Quotas[projectId].IsNeedCalculateQuotas(questionName);
				deserializedRespondentCases.ForEach(s =>
				{
					MultiModeContext.Current.Response[projectId].FindAndReplaceRespondent(s.CaseId, new BrowseFindReplaceParamsDTO
					{
						CaseFilter = caseFilter.Convert(),
						CaseResult = isCaseResult,
						VariableName = questionName,
						Find = findCode,
						Replace = replaceCode,
						ReplaceAll = applyToAllSelection,
						Mention = s.Mention,
						Matrix = s.Matrix
					});
				});
				resultMessage = InlineTexts.UpdatedResponsesMessage.Replace("{count}", deserializedRespondentCases.Count.ToString());
			}

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.EditRespondentValueWithReplace, Session, projectId));

			return new JsonNetActionResult(new
			{
				result = resultMessage,
				needCalculateQuotas = needCalculateQuotas
			});
		}

		[ProjectAuthorizationFilter(ObjectPermission.View)]
		public JsonNetActionResult ExportBrowse(int projectId, string table, CaseFilterModel caseFilter, string columns, string variables = null)
		{
			// The temp folder comes from configuration, falling back to a fixed Windows path. The
			// Guid makes each export's file name unique, and only that name goes back to the
			// client.
			var tempFolderPath = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
			var uniqName = $"Browse_{Guid.NewGuid()}_.xlsx";
			var filePath = tempFolderPath + "\\" + uniqName;

			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel();
				caseFilter.RespondentCase = CaseEnumeration.All;
			}
			caseFilter.ProjectId = projectId;

			string[] cols = columns.Split(',');

			// A page start and length of -1 are passed instead of the grid's page window, using
			// the session time zone.
			var tableParams = new DataTableParamsDTO
			{
				UserTimeZone = Session.TimeZone,
				PageStart = -1,
				PageLength = -1
			};

			var browseParams = new BrowseParamsDTO
			{
				CaseFilter = caseFilter.Convert(),
				CurrentMatrix = 1,
				Variables = variables
			};

			var respondents = MultiModeContext.Current.Response[projectId].GetRespondents(tableParams, browseParams);

			// We create the workbook
			var reportDataService = new Evsano.BLL.Reporting.ReportDataService();
			var config = new ExcelExportConfig
			{
				ProjectId = projectId,
				Columns = cols,
				SheetName = "Browse",
				IsCSV = false,
				ExportExtraColumns = false,
				TimeZone = Session.TimeZone
			};
			var project = reportDataService.ExportExcel<BrowseRespondentDTO>(respondents, config);

			// The Aspose license is applied before saving. ExportCellName is set on the XLSX save
			// options.
			new Aspose.Cells.License().SetLicense("Aspose.Cells.lic");
			var opts = new OoxmlSaveOptions(SaveFormat.Xlsx)
			{
				ExportCellName = true
			};

			//Save
			project.Save(filePath, opts);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ExcelExportBrowse, Session, projectId));

			return new JsonNetActionResult(uniqName);
		}

		public void GetBrowseFile(int projectId, string filePath, string fileName)
		{
			// Only the last path segment is kept, so a posted "..\\x\\Browse_1_.xlsx" reaches the
			// export helper as "Browse_1_.xlsx".
			filePath = Path.GetFileName(filePath);
			ExportHelper.GetProjectExcelFile(filePath, Response, fileName, projectId);
		}



		[ActiveInterviewersFilter]
		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult ValidateDNCSamples(int projectId)
		{
			MultiModeContext.Current.Response[projectId].ValidateDNCSamples();

			return new JsonNetSuccessActionResult(InlineTexts.ValidateDNCSamplesSuccess);
		}

		[ActiveInterviewersFilter]
		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult RecomputeTimeZones(int projectId)
		{
			MultiModeContext.Current.Response[projectId].RecomputeTimeZones();

			return new JsonNetSuccessActionResult(InlineTexts.RecomputeTimeZoneSuccess);
		}

		[ActiveInterviewersFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_CAN_USE_BROWSER_DELETEALL)]
		public JsonNetActionResult ResetProjectData(int projectId)
		{
			MultiModeContext.Current.Response[projectId].ResetProjectData();

			return new JsonNetSuccessActionResult(InlineTexts.ResetProjectDataSuccess);
		}

		[ActiveInterviewersFilter]
		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public ActionResult BrowseSortSamples(int projectId)
		{
			// The sort dialog opens with Random selected.
			var model = new SortSampleModel
			{
				ProjectId = projectId,
				BrowseSortEnumValue = BrowseSortEnum.Random
			};

			return View(model);
		}

		[HttpPost]
		[ActiveInterviewersFilter]
		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public ActionResult BrowseSortSamples(int projectId, SortSampleModel model)
		{
			if (ModelState.IsValid)
			{
				// Sorting runs only for a valid model, and the dialog closes only then.
				MultiModeContext.Current.Response[projectId].SortSamples(model.Convert());

				ViewBag.CloseDialog = true;
			}

			return View(model);
		}

		public JsonNetActionResult GetBrowseSortSampleQuestions(int projectId)
		{
			// The five system codes are inserted at indexes 0 to 4 in order, so the list reads $A,
			// $I, $N, $Q, $Z and then the questionnaire questions.
			var items = GetQuestions(projectId)
				.Select(s => new MultiModeChoiceDTO { Label = s.Name, Code = s.Name })
				.ToList();
			items.Insert(0, new MultiModeChoiceDTO { Code = "$A", Label = $"$A ({Labels.CallCount})" });
			items.Insert(1, new MultiModeChoiceDTO { Code = "$I", Label = $"$I ({Labels.Interviewer})" });
			items.Insert(2, new MultiModeChoiceDTO { Code = "$N", Label = $"$N ({Labels.Phone})" });
			items.Insert(3, new MultiModeChoiceDTO { Code = "$Q", Label = $"$Q ({Labels.CaseId})" });
			items.Insert(4, new MultiModeChoiceDTO { Code = "$Z", Label = $"$Z ({Labels.TimeZone})" });
			return new JsonNetGridActionResult(items, true, "g");
		}

		public JsonNetActionResult GetRespondentInterviewers(int projectId)
		{
			// Both entries are inserted at index 0, so the list ends as None (empty id), then
			// "***", then the project's interviewers.
			var items = MultiModeContext.Current.Project.GetInterviewers(projectId, false)
				.Select(s => new { s.UserName, Id = s.Id.ToString() })
				.ToList();
			items.Insert(0, new { UserName = "***", Id = "***" });
			items.Insert(0, new { UserName = Labels.None, Id = string.Empty });
			return new JsonNetGridActionResult(items, true, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult ExportResponsesExcel(int projectId, string respondentId, string sortColumn, bool sortAscending, string columns, string variables = null)
		{
			var tempFolderPath = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
			var uniqName = $"RespondentResponses_{Guid.NewGuid()}_.xlsx";
			var filePath = tempFolderPath + "\\" + uniqName;

			string[] cols = columns.Split(',');

			var tableParams = new DataTableParamsDTO
			{
				UserTimeZone = Session.TimeZone,
				PageStart = -1,
				PageLength = -1,
				SortColumn = sortColumn,
				SortAscending = sortAscending
			};
			// Responses are exported with mentions merged, sorted by the client's column and
			// direction, without paging.
			var data = MultiModeContext.Current.Response[projectId].GetRespondentResponses(tableParams, respondentId, true, variables);

			// We create the workbook
			var reportDataService = new Evsano.BLL.Reporting.ReportDataService();
			var config = new ExcelExportConfig
			{
				ProjectId = projectId,
				Columns = cols,
				SheetName = "RespondentResponses",
				IsCSV = false,
				ExportExtraColumns = false,
				TimeZone = Session.TimeZone
			};
			var project = reportDataService.ExportExcel<ResponseDTO>(data, config);

			new Aspose.Cells.License().SetLicense("Aspose.Cells.lic");
			var opts = new OoxmlSaveOptions(SaveFormat.Xlsx)
			{
				ExportCellName = true
			};

			//Save
			project.Save(filePath, opts);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ExcelExportResponses, Session, projectId, respondentId));

			return new JsonNetActionResult(uniqName);
		}

		#endregion

		#region Case Listings

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public ActionResult CaseListings(int projectId, int numberCases)
		{
			// Every questionnaire question is offered for the listing, with none selected at
			// first.
			var questions = GetQuestions(projectId);
			var caseListingsModel = new CaseListingsModel
			{
				ProjectId = projectId,
				CaseListingSelected = new List<string>(),
				CaseListings = questions
					.Select(s => new SelectListItem { Text = s.Name, Value = s.Name })
					.ToList(),
				NumberOfCases = numberCases
			};

			return View(caseListingsModel);
		}

		[ProjectAuthorizationFilter(ObjectPermission.Modify)]
		public JsonNetActionResult GenerateCaseListings(CaseListingsModel model, CaseFilterModel caseFilters)
		{
			// The posted filter, when present, replaces whatever filter Convert put on the
			// parameters. The service returns the name of the file it will produce, which goes
			// into the user message.
			var browseCaseListingParams = model.Convert();
			if (caseFilters != null)
			{
				browseCaseListingParams.CaseFilter = caseFilters.Convert();
			}

			var filename = MultiModeContext.Current.Response[model.ProjectId].CaseListing(browseCaseListingParams);
			var strMessage = string.Format(InlineTexts.FileWillBeGenerated, filename);

			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.GenerateCaseListing, Session, model.ProjectId));

			return new JsonNetSuccessActionResult(strMessage);
		}

		#endregion

		#region Data Views

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_ACCESSTO_PROJECT_DATA_VIEW)]
		public ActionResult DataViews(int projectId)
		{
			var model = new DataViewsModel() { ProjectId = projectId, DataViewId = 0 };
			return View(model);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_ACCESSTO_PROJECT_DATA_VIEW)]
		public JsonNetGridActionResult GetDataViewFolders(int projectId)
		{
			var folders = MultiModeContext.Current.Project.GetDataViewFolders(projectId);
			// A null folder list is sent as an empty list so the grid always receives an array.
			return new JsonNetGridActionResult(folders ?? new List<DataViewsDTO>(), true, "g");
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_ACCESSTO_PROJECT_DATA_VIEW)]
		public JsonNetActionResult GetDataView(int projectId, int dataViewId)
		{
			var dataView = MultiModeContext.Current.Project.GetDataView(projectId, dataViewId);

			return new JsonNetActionResult(new
			{
				html = dataView
			});
		}

		public void ExportToExcel(int projectId, int dataViewId)
		{
			// The view is fetched in export mode, and its Html string is written as the response
			// body under an Excel content type and a fixed .xlsx file name, with caching disabled.
			var dataView = MultiModeContext.Current.Project.GetDataView(projectId, dataViewId, exportToExcel: true);

			Response.ClearContent();
			Response.AddHeader("content-disposition", "attachment; filename = TorriraDataView.xlsx");
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
			Response.ContentType = "application/vnd.ms-excel";
			Response.Write(dataView.Html);
			Response.Flush();
			Response.End();
		}

		#endregion

		#region Analytics

		public JsonNetActionResult GetBrowseQuestions(int projectId)
		{
			var items = GetQuestions(projectId)
				.Select(s => new MultiModeChoiceDTO { Label = s.Name, Code = s.Name })
				.ToList();
			// A "CaseResult" pseudo-question is placed first so the case result can be chosen like
			// a question.
			items.Insert(0, new MultiModeChoiceDTO { Label = Labels.CaseResult, Code = "CaseResult" });
			return new JsonNetGridActionResult(items, true, "g");
		}

		public ActionResult Analytics(int projectId)
		{
			var project = MultiModeContext.Current.Project.GetProject(projectId);

			string datasetId = null;
			// A dataset id is sent only when publishing is enabled and the id is not blank;
			// otherwise null is passed. The user is redirected to the single sign-on URL built for
			// the session user.
			if (project.PublishInMarketSight && !string.IsNullOrWhiteSpace(project.MarketSightDatasetId))
			{
				datasetId = project.MarketSightDatasetId;
			}
			var singleSignOnUrl = DataContext.Current.MarketSight.GetSingleSignOnUrl(Session.User.Id, datasetId);

			return Redirect(singleSignOnUrl);
		}

		#endregion
		#region Misc

		public IEnumerable<MultiModeVariableDTO> GetQuestions(int projectId, OpenEndQuestionIncludeType type = OpenEndQuestionIncludeType.No)
		{
			// By default open-end questions are excluded; callers pass Yes or Only to change that.
			// The other selector arguments are fixed.
			var project = MultiModeContext.Current.Project.GetProject(projectId);
			return MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId, false, type, QuestionSelectorType.All, false, false, projectId, true);
		}

		#endregion

		public ActionResult GetAudioRecordingFile(int projectId, string file)
		{
			// The file argument is a JSON project file object whose Id selects the recording and
			// whose Name becomes the download name. Errors are logged and rethrown with their
			// original stack.
			var audioDTO = JsonConvert.DeserializeObject<ProjectFileDTO>(file);
			try
			{
				return File(MultiModeContext.Current.Project.GetAudioRecordingFile(projectId, audioDTO.Id), "audio/wav", audioDTO.Name);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				throw;
			}
		}

		public ActionResult OpenEndCodingQuestionsSelector(int projectId)
		{
			// The stored selection for this user, project and page is filtered against the current
			// questions before the selector is shown.
			var selectedQuestions = DataContext.Current.Configuration.GetUserPageConfiguration<string>(
				Session.User.Id, projectId,
				UserPageConfigurationType.OpenEndCoding
			);

			return View("QuestionsSelector", GetQuestionsSelectorModel(projectId, selectedQuestions, OpenEndQuestionIncludeType.Only));
		}

		public JsonNetActionResult GetOpenEndCodingPageConfiguration(int projectId)
		{
			// The open-end and browse pages keep at most 10 selected questions; the
			// respondent-responses page has no limit.
			return GetConfigurations(projectId, UserPageConfigurationType.OpenEndCoding, 10);
		}

		public JsonNetActionResult UpdateOpenEndCodingPageConfiguration(int projectId, string config)
		{
			// A null config skips the save, but the stored value is not reread: the null itself is
			// validated and returned. The selection is saved JSON-serialized, as a JSON string.
			if (config != null)
				DataContext.Current.Configuration.CreateOrUpdateConfiguration(UserPageConfigurationType.OpenEndCoding, Session.User.Id,
					projectId, null, JsonConvert.SerializeObject(config));

			return GetValidSelectedQuestions(projectId, config, 10);
		}

		/// <summary>
		/// Entries are kept only when they match a question alias, in their original order, and
		/// then cut to the limit when it is positive. For example "Q1,X,Q2,Q3" with X unknown and
		/// limit 2 gives "Q1,Q2".
		/// </summary>
		private string ValidateSelectedQuestions(int projectId, string selectedQuestions, int limit = 0)
		{
			if (!string.IsNullOrWhiteSpace(selectedQuestions))
			{
				var project = MultiModeContext.Current.Project.GetProject(projectId);
				var allQuestions = MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId, false, OpenEndQuestionIncludeType.No, QuestionSelectorType.All, false, false, projectId, true);
				var questions = selectedQuestions.Split(',').Where(q => allQuestions.Select(v => v.Alias).Contains(q));
				if (limit > 0)
					questions = questions.Take(limit);
				selectedQuestions = String.Join(",", questions);
			}

			return selectedQuestions;
		}

		private QuestionsSelectorModel GetQuestionsSelectorModel(int projectId, string selectedQuestions, OpenEndQuestionIncludeType openEndsIncludedType)
		{
			// No limit is passed here, so the selector receives every valid stored question, while
			// LimitCount 10 is given to the view separately.
			return new QuestionsSelectorModel
			{
				ProjectId = projectId,
				Questions = ValidateSelectedQuestions(projectId, selectedQuestions),
				LimitCount = 10,
				ShowFilters = true,
				OpenEndsIncludedType = openEndsIncludedType
			};
		}

		public ActionResult BrowseQuestionsSelector(int projectId)
		{
			var selectedQuestions = DataContext.Current.Configuration.GetUserPageConfiguration<string>(
				Session.User.Id, projectId,
				UserPageConfigurationType.Browse
			);

			return View("QuestionsSelector", GetQuestionsSelectorModel(projectId, selectedQuestions, OpenEndQuestionIncludeType.No));
		}

		public JsonNetActionResult GetBrowsePageConfiguration(int projectId)
		{
			return GetConfigurations(projectId, UserPageConfigurationType.Browse, 10);
		}

		public JsonNetActionResult UpdateBrowsePageConfiguration(int projectId, string config)
		{
			if (config != null)
				DataContext.Current.Configuration.CreateOrUpdateConfiguration(UserPageConfigurationType.Browse, Session.User.Id, projectId, null, JsonConvert.SerializeObject(config));

			return GetValidSelectedQuestions(projectId, config, 10);
		}

		public ActionResult ResponsesQuestionsSelector(int projectId)
		{
			var selectedQuestions = DataContext.Current.Configuration.GetUserPageConfiguration<string>(
				Session.User.Id, projectId,
				UserPageConfigurationType.RespondentResponses
			);

			return View("QuestionsSelector", GetQuestionsSelectorModel(projectId, selectedQuestions, OpenEndQuestionIncludeType.No));
		}

		public JsonNetActionResult GetRespondentResponsesConfiguration(int projectId)
		{
			return GetConfigurations(projectId, UserPageConfigurationType.RespondentResponses);
		}

		public JsonNetActionResult UpdateRespondentResponsesConfiguration(int projectId, string config)
		{
			if (config != null)
				DataContext.Current.Configuration.CreateOrUpdateConfiguration(UserPageConfigurationType.RespondentResponses, Session.User.Id, projectId,
					null, JsonConvert.SerializeObject(config));

			return GetValidSelectedQuestions(projectId, config);
		}

		private JsonNetActionResult GetConfigurations(int projectId, UserPageConfigurationType configType, int limit = 0)
		{
			var selectedQuestions = DataContext.Current.Configuration.GetUserPageConfiguration<string>(Session.User.Id, projectId, configType);

			return GetValidSelectedQuestions(projectId, selectedQuestions, limit);
		}

		private JsonNetActionResult GetValidSelectedQuestions(int projectId, string selectedQuestions, int limit = 0)
		{
			// A blank selection returns itself with two empty maps.
			IDictionary<string, int> maskWidthByQuestion = new Dictionary<string, int>();
			IDictionary<string, ResponseMaskDTO> maskByQuestion = new Dictionary<string, ResponseMaskDTO>();
			if (!string.IsNullOrWhiteSpace(selectedQuestions))
			{
				var project = MultiModeContext.Current.Project.GetProject(projectId);
				var allQuestions = MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId, false, OpenEndQuestionIncludeType.No, QuestionSelectorType.All, false, false, projectId, true);
				// Entries are filtered by alias, but the two maps below are keyed by question Name
				// matched against the filtered list.
				var questions = selectedQuestions.Split(',').Where(q => allQuestions.Select(v => v.Alias).Contains(q));
				if (limit > 0)
				{
					questions = questions.Take(limit);
				}

				selectedQuestions = string.Join(",", questions);

				// For each kept question, these maps give the code width and the mask with its
				// lower and upper bounds, which the client uses to edit responses.
				maskWidthByQuestion = allQuestions
						.Where(x => selectedQuestions.Split(',').Contains(x.Name))
						.ToDictionary(x => x.Name, x => x.CodeWidth);

				maskByQuestion = allQuestions
						.Where(x => selectedQuestions.Split(',').Contains(x.Name))
						.ToDictionary(x => x.Name, x => new ResponseMaskDTO
						{
							Mask = x.Mask,
							LowerBound = x.MaskLowerBound,
							UpperBound = x.MaskUpperBound
						});
			}

			return new JsonNetActionResult(new
			{
				Questions = selectedQuestions,
				MaskWidthByQuestion = maskWidthByQuestion,
				MaskByQuestion = maskByQuestion
			});
		}
	}
}
