/*
 * Serves a project's callback pages: assigning callback cases, plain rules, ordered extended
 * rules, shifts, time slots, and the interviewer and result-code lists behind autocomplete boxes.
 * Nearly every action resolves the per-project callback service with
 * MultiModeContext.Current.CallBack[projectId], or ProjectSettings[projectId] for settings, and
 * only shapes that service's input and output. GET edit actions build a model from a stored item
 * when its id is above zero, and the matching POST actions save only when ModelState is valid,
 * then re-render the same view with the model. Exports take two requests: the first writes a CSV
 * or XLSX file under a GUID name in the configured temp folder and returns that name as JSON, and
 * a later file request passes it to ExportHelper.
 */
#region Using Directives

using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.BLL.Reporting;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Aspose.Cells;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Label = Evsano.Resources.Labels;
using Torrira.Diagnostic;
#endregion




namespace A4Survey.Controllers.Project.CallBacks
{
	[Authorize]
	[CommandCenterFilter]
	public partial class CallBacksController : Controller
	{
		public CallBacksController()
		{
		}

		#region Callback assignment history

		/// <summary>
		/// Opens the callback assignment page with a case filter preset to all cases and the
		/// callback filter type, and records a view entry in the access log before rendering.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult Index(int projectId)
		{
			var model = new CallbackAssignmentsModel { ProjectId = projectId };
			model.CaseFilter = new CaseFilterModel();
			model.CaseFilter.RespondentCase = CaseEnumeration.All;
			model.CaseFilter.CaseFilterType = CaseFilterTypeEnum.Callback;
			// The summary text is built from the filter as it stands at this point, before
			// IsCallBack is set on the next line.
			model.CaseFilter.Summary = CaseFilterHelper.GetCaseFilterSummary(model.CaseFilter);
			model.CaseFilter.IsCallBack = true; 
			AccessLog log = new ProjectDataAccessLog(DataLogTypes.ViewCallBackAssignment, Session, projectId);
			Logger.CreateAccessLog(log);
			return View(model);
		}

		/// <summary>
		/// Grid data source for the assignment page: returns the cases matched by the posted
		/// filter, paged and sorted by tableParams.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public JsonNetGridActionResult GetCasesSelection(int projectId, DataTableParamsDTO tableParams,
			CaseFilterModel caseFilter)
		{
			// When the filter is null, a new one built for the project takes its place, so Convert
			// below has an object to work on.
			if (caseFilter == null)
			{
				caseFilter = new CaseFilterModel(projectId);
			}
			// The route projectId overwrites whatever ProjectId the posted filter carried, so the
			// converted filter and the service picked by CallBack[projectId] refer to the same
			// project.
			caseFilter.ProjectId = projectId;
			return new JsonNetGridActionResult(
				MultiModeContext.Current.CallBack[projectId].GetCasesSelection(tableParams, caseFilter.Convert()), false);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult CallbackAssignmentHistory(int projectId)
		{
			return View();
		}

		/// <summary>
		/// Returns the grid of past callback assignments, with each entry's stored filter turned
		/// into readable text.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public JsonNetGridActionResult GetCallbackAssignmentHistory(int projectId, DataTableParamsDTO tableParams)
		{
			var history = MultiModeContext.Current.CallBack[projectId]
				.GetCaseActionHistory(CaseActionTypes.CBAssignment, tableParams);
			// Each DTO is changed in place before serialization. Example: an entry whose stored
			// filter summarizes to an empty string gets the CaseFilterDetails label, a colon and
			// the None label; a non-empty summary takes the place of None.
			foreach (CaseActionDTO ca in history.Data)
			{
				var caseFilterDetails = CaseFilterHelper.GetCaseFilterSummary(new CaseFilterModel(ca.CaseFilter));
				ca.CaseFilterDetails = Labels.CaseFilterDetails + ": " +
										(string.IsNullOrEmpty(caseFilterDetails) ? Labels.None : caseFilterDetails);
			}
			return new JsonNetGridActionResult(history);
		}

    /// <summary>
    /// Shows the dialog for changing the assignment of all cases, one case or the selected cases;
    /// type carries the integer value of AssignmentSelectionModificationTypeEnum.
    /// </summary>
    [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult CallbackAssignmentModifySelection(int projectId, int type = 0, string caseIds = "")
		{
			// A type outside the three handled values leaves ViewBag.Title unset.
			switch ((AssignmentSelectionModificationTypeEnum)type)
			{
            case AssignmentSelectionModificationTypeEnum.All:
                    ViewBag.Title = Titles.CallBackAssignmentSelectionAll;
					break;
            case AssignmentSelectionModificationTypeEnum.SingleCase:
                    ViewBag.Title = string.Format(Titles.CallBackAssignmentSelection, caseIds);
					break;
            case AssignmentSelectionModificationTypeEnum.MultipleCases:
                    ViewBag.Title = Titles.CallBackAssignmentSelectionSelected;
					break;
			}

			CallbackAssignmentModel model = new CallbackAssignmentModel();
			int caseId = 0;
			// The stored case is loaded only when caseIds parses as a single integer and is not
			// the text "0". Example: "15" loads case 15 and sets CaseIds to ["15"]; "15,16", "" or
			// "0" keep the empty model.
			if (!caseIds.Equals("0") && int.TryParse(caseIds, out caseId))
			{
				model = new CallbackAssignmentModel(MultiModeContext.Current.CallBack[projectId].GetCase(caseId));
				model.CaseIds = new string[] { caseIds };
			}
			
			// Set after the branch so these values are kept when the model above has been replaced
			// by one built from a case.
			model.ModificationType = (AssignmentSelectionModificationTypeEnum)type;
			model.ProjectId = projectId;
			return View(model);
		}

		/// <summary>
		/// Applies the posted assignment through the callback service and returns its step count to
		/// the client as stepsCount.
		/// </summary>
		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult ApplySelection(int projectId, CallbackAssignmentDTO assignment)
		{
			var completeJson = new
			{
				stepsCount = MultiModeContext.Current.CallBack[projectId].ApplySelection(assignment)
			};
            return new JsonNetActionResult(completeJson, true);
        }

		/// <summary>
		/// Writes the cases matched by the filter to a CSV file and returns only the generated file
		/// name; the client then fetches the file through GetRespondentsFile.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult ExportRespondentsToCsv(int projectId, CaseFilterModel caseFilter)
		{
			// The TempFolder setting is used when present, otherwise a fixed fallback folder. The
			// folder is not created here, so it must already exist for the StreamWriter to open
			// the file.
			string path = ConfigManager.ApplicationConfig.GetString("TempFolder",
									"C:\\Windows\\Temp\\Torrira");
			// A new GUID per request keeps concurrent exports from writing to the same file; the
			// name without the folder is what the action returns.
			string fileName = Guid.NewGuid().ToString() + ".csv";
			string filePath = path + "\\" + fileName;
			// The file is opened for overwrite with UTF-8 encoding, and the using block closes it
			// before the log entry is written.
			using (TextWriter csv = new StreamWriter(filePath, false, Encoding.UTF8))
			{
                // A default DataTableParamsDTO is passed, so any paging or sorting comes from that
                // type's defaults.
                var tableParams = new DataTableParamsDTO();
				var respondents = MultiModeContext.Current.CallBack[projectId].GetCasesSelection(tableParams, caseFilter.Convert()).Data;
				Dictionary<string, string> columnsMapping = new Dictionary<string, string>();
				// The user's saved column layout for the callback assignment grid decides which
				// columns are written.
				DataTableConfigDTO tableColumnsConfig = DataContext.Current.Configuration.GetUserPageConfiguration<DataTableConfigDTO>(Session.User.Id,
					0, UserPageConfigurationType.CallbackAssignment, 45);
				// Without a saved layout, a fixed set of thirteen columns is exported, each mapped
				// to a header of the same name.
				if (tableColumnsConfig == null)
				{
					columnsMapping.Add("Id", "Id");
					columnsMapping.Add("Active", "Active");
					columnsMapping.Add("Phone", "Phone");
					columnsMapping.Add("AgentName", "AgentName");
					columnsMapping.Add("CodeResult", "CodeResult");
					columnsMapping.Add("StrataOpened", "StrataOpened");
					columnsMapping.Add("LastCallDate", "LastCallDate");
					columnsMapping.Add("CallCount", "CallCount");
					columnsMapping.Add("Priority", "Priority");
					columnsMapping.Add("DialingMode", "DialingMode");
					columnsMapping.Add("CallbackDate", "CallbackDate");
					columnsMapping.Add("TimeSlot", "TimeSlot");
					columnsMapping.Add("CyclePhoneNumber", "CyclePhoneNumber");
				}
				else
				{
					// With a saved layout, only the columns marked visible are exported; hidden
					// ones are left out.
					foreach (var visibleColumn in tableColumnsConfig.Columns)
					{
						if (visibleColumn.Value.Visible)
						{
							columnsMapping.Add(visibleColumn.Key, visibleColumn.Key);
						}
					}
				}

                // Cast runs over the service's untyped rows while the file is being written, so a
                // row that is not a RespondentDTO fails with an invalid cast partway through.
                // Translate is turned on for this export.
                CsvHelper.GenerateCSV(respondents.Cast<RespondentDTO>(), csv, new CsvHelperExportOptions { Translate = true, ColumnsMapping = columnsMapping });
            }
			// The access log entry is reached only after the file has been written and closed, so
			// an export that throws leaves no log entry.
			AccessLog log = new ProjectDataAccessLog(DataLogTypes.ExportCallBackAssignment, Session, projectId);
			Logger.CreateAccessLog(log);
			return new JsonNetActionResult(fileName);
		}

		/// <summary>
		/// Builds an XLSX of every case matched by the filter, keeping the grid's sort but not its
		/// paging, and returns the file name for the later download.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult ExportRespondents(int projectId, string tableParams, CaseFilterModel caseFilter, string columns)
		{
			string path = ConfigManager.ApplicationConfig.GetString("TempFolder",
									"C:\\Windows\\Temp\\Torrira");
			string fileName = Guid.NewGuid().ToString() + ".xlsx";
			string filePath = path + "\\" + fileName;
			// Both columns and tableParams are required. columns is a comma-separated list, and
			// each part becomes one exported column.
			var columnsSplit = columns.Split(new char[] { ',' });
			DataTableParamsDTO deserializedParams = JsonConvert.DeserializeObject<DataTableParamsDTO>(tableParams);
			// Only the sort column and direction come from the client's grid state. Start 0 and
			// length int.MaxValue ask for all matching rows rather than the page on screen, and
			// dates use the session time zone.
			var tp = new DataTableParamsDTO
			{
				UserTimeZone = Session.TimeZone,
				PageStart = 0,
				PageLength = int.MaxValue,
				SortColumn = deserializedParams.SortColumn,
				SortAscending = deserializedParams.SortAscending
			};
            var exportConfig = new ExcelExportConfig
			{
				ProjectId = 0,
				Columns = columnsSplit,
				SheetName = "CallbackAssignment",
				LabelPrefix = "Callback",
				IsCSV = false,
				ExportExtraColumns = false,
				TimeZone = Session.TimeZone
			};

            // The case list is fetched once, and ReportDataService turns it into a workbook using
            // the column list and sheet settings above.
            var callbackList = MultiModeContext.Current.CallBack[projectId].GetCasesSelection(tp, caseFilter.Convert());

            var workbook = new ReportDataService().ExportExcel<RespondentDTO>(callbackList, exportConfig);

			// The Aspose.Cells license is applied before the workbook is saved.
			var license = new Aspose.Cells.License();
			license.SetLicense("Aspose.Cells.lic");

			OoxmlSaveOptions saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
			workbook.Save(filePath, saveOptions);
			
			return new JsonNetActionResult(fileName);
		}

		/// <summary>
		/// Second step of the case exports: hands the client-supplied path and name, together with
		/// the current Response, to ExportHelper.GetProjectExcelFile.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public void GetRespondentsFile(int projectId, string filePath, string fileName)
		{
			ExportHelper.GetProjectExcelFile(filePath, Response, fileName, projectId);
		}

		/// <summary>
		/// Shows the stored filter of one assignment history entry as summary text.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult HistoryCaseFilterDetails(int projectId, int id)
		{
			// The entry is looked for only among the rows the history query returns for a default
			// DataTableParamsDTO; if none has this id, the view gets an empty model.
			var ca =
				MultiModeContext.Current.CallBack[projectId].GetCaseActionHistory(CaseActionTypes.CBAssignment,
					new DataTableParamsDTO()).Data.Cast<CaseActionDTO>().FirstOrDefault(x => x.Id == id);
			var model = new HistoryDetailModel();
			if (ca != null)
			{
				model.CaseFilterDetails = CaseFilterHelper.GetCaseFilterSummary(new CaseFilterModel(ca.CaseFilter));
			}
			return View(model);

		}
		/// <summary>
		/// Shows the description of one history entry, found the same way as in
		/// HistoryCaseFilterDetails.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_ASGMNT)]
		public ActionResult HistoryDescriptionDetails(int projectId, int id)
		{
			var ca =
				MultiModeContext.Current.CallBack[projectId].GetCaseActionHistory(CaseActionTypes.CBAssignment,
					new DataTableParamsDTO()).Data.Cast<CaseActionDTO>().FirstOrDefault(x => x.Id == id);
			var model = new HistoryDetailModel();
			if (ca != null)
			{
				// Semicolons become HTML line breaks so each part shows on its own line.
				// Description must not be null for an entry that was found.
				model.Description = ca.Description.Replace(";", "<br/>");
			}
			return View(model);
		}
		#endregion

		#region Rules

		/// <summary>
		/// Rules section: plain callback rules and the project's rule settings.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult Rules(int projectId)
		{
			return View();
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public JsonNetGridActionResult GetRules(int projectId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(MultiModeContext.Current.CallBack[projectId].GetRules(tableParams));
		}

		/// <summary>
		/// Deletes the rules with one service call per id, in the order sent; an exception stops
		/// the loop, and the ids before it stay deleted.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public JsonNetActionResult DeleteRules(int projectId, int[] ruleIds)
		{
			foreach (int id in ruleIds)
			{
				MultiModeContext.Current.CallBack[projectId].DeleteRule(id);
			}
			return new JsonNetSuccessActionResult("");

		}

		/// <summary>
		/// Opens the rule editor with a stored rule when ruleId is above zero, otherwise with an
		/// empty model.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult EditRule(int projectId, int ruleId = 0)
		{
			ProjectDTO project = MultiModeContext.Current.Project.GetProject(projectId);
			SystemSettingsDTO generalSettings = MultiModeContext.System.GetSystemSettings();
			var model = ruleId > 0
				? new RuleModel(MultiModeContext.Current.CallBack[projectId].GetRule(ruleId))
				: new RuleModel();
			// Each flag needs both a wider switch and the project's own switch. Example: CAPI
			// enabled system-wide but EnableCAPI false on the project gives HasCAPI false. HasA4S
			// needs the cloud mode flag on the session and EnableA4S on the project.
			model.HasCAPI = generalSettings.CAPIEnabled && project.EnableCAPI;
			model.HasA4S = StateManagement.Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.EVSANOSURVEY_CLOUD) && project.EnableA4S;
			return View(model);
		}

		/// <summary>
		/// Saves an edited rule, then re-renders the view with the model, including any errors
		/// added below.
		/// </summary>
		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult EditRule(RuleModel model)
		{
			if (ModelState.IsValid)
			{
				try
				{
					var rule = model.Convert();
					// Id 0 marks a new rule. The id returned by CreateRule is written back to the
					// model, so the re-rendered form refers to the saved rule and posting it again
					// updates it rather than creating another.
					if (model.Id == 0)
					{
						model.Id = MultiModeContext.Current.CallBack[(int)model.ProjectId].CreateRule(rule);
					}
					else
					{
						MultiModeContext.Current.CallBack[(int)model.ProjectId].UpdateRule(rule);
					}
				}
				catch (ItemAlreadyExistsException ex)
				{
					// A duplicate is reported under the Result field key.
					ModelState.AddModelError("Result", ex.Message);
				}
				catch (PermissionDeniedException)
				{
				}
				catch (ApplicationException appException)
				{
					// Any ApplicationException that the earlier catch clauses do not match is
					// reported under the Count key.
					ModelState.AddModelError("Count", appException.Message);
				}
			}
			return View(model);
		}

		/// <summary>
		/// Saves a batch of rules, as posted, in one service call.
		/// </summary>
		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public JsonNetActionResult UpdateRules(int projectId, IEnumerable<RuleDTO> rules)
		{
            MultiModeContext.Current.CallBack[projectId].UpdateRules(rules);
            return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// CSV export of the rules in the form the service prepares for export, with Translate on;
		/// returns the file name for GetRulesFile.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult ExportRulesToCsv(int projectId)
		{
			string path = ConfigManager.ApplicationConfig.GetString("TempFolder",
									"C:\\Windows\\Temp\\Torrira");
			string fileName = Guid.NewGuid().ToString() + ".csv";
			string filePath = path + "\\" + fileName;
			using (TextWriter csv = new StreamWriter(filePath, false, Encoding.UTF8))
			{
				CsvHelper.GenerateCSV(MultiModeContext.Current.CallBack[projectId].GetRulesForExport(), csv,
				new CsvHelperExportOptions { Translate = true });
			}
			return new JsonNetActionResult(fileName);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult ExportRules(int projectId, string columns)
		{
			string path = ConfigManager.ApplicationConfig.GetString("TempFolder",
									"C:\\Windows\\Temp\\Torrira");
			string fileName = Guid.NewGuid().ToString() + ".xlsx";
			string filePath = path + "\\" + fileName;
			// Each comma-separated name in columns becomes an exported column.
			var columnsSplit = columns.Split(new char[] { ',' });
			var tp = new DataTableParamsDTO();
			tp.UserTimeZone = Session.TimeZone;
			// Unlike the case export, paging is given as -1 for both start and length; how -1 is
			// read is up to GetRules.
			tp.PageStart = -1;
			tp.PageLength = -1;
			var exportConfig = new ExcelExportConfig
			{
				ProjectId = projectId,
				Columns = columnsSplit,
				SheetName = "CallbackRule",
				LabelPrefix = "Callback",
				IsCSV = false,
				ExportExtraColumns = false,
				TimeZone = Session.TimeZone
			};

            var ruleList = MultiModeContext.Current.CallBack[projectId].GetRules(tp);

            var workbook = new ReportDataService().ExportExcel<RuleDTO>(ruleList, exportConfig);

			var license = new Aspose.Cells.License();
			license.SetLicense("Aspose.Cells.lic");

			OoxmlSaveOptions saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
			// Cell names are exported for the rules workbook; the case export does not set this
			// option.
			saveOptions.ExportCellName = true;
			workbook.Save(filePath, saveOptions);

			return new JsonNetActionResult(fileName);
		}

		/// <summary>
		/// Second step of the rule exports: hands the named file and the current Response to
		/// ExportHelper.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public void GetRulesFile(int projectId, string filePath, string fileName)
		{
			ExportHelper.GetProjectExcelFile(filePath, Response, fileName, projectId);
		}

		/// <summary>
		/// Copies the rules of sourceProjectId into projectId in one service call.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public JsonNetActionResult CopyRules(int projectId, int sourceProjectId)
		{
			MultiModeContext.Current.CallBack[projectId].CopyRulesFromAnotherProject(new CopyRuleDTO() { ProjectId = projectId, SourceId = sourceProjectId });
			return new JsonNetSuccessActionResult("");
		}


		/// <summary>
		/// Loads the project's callback rule settings into the settings dialog; only the four
		/// fields copied here are edited.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult RuleSettings(int projectId)
		{
			CallBackRuleSettingsDTO settings = MultiModeContext.Current.ProjectSettings[projectId].GetCallBackRuleSettings();
			RuleSettingsModel model = new RuleSettingsModel()
			{
				ProjectId = projectId,
				CircularCycle = settings.CircularCycle,
				CounterMaximum = settings.CounterMaximum,
				CyclePhoneNumbers = settings.CyclePhoneNumbers,
				PriorityForFreshSample = settings.PriorityForFreshSample,
			};
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES)]
		public ActionResult RuleSettings(RuleSettingsModel model)
		{
			// Saves the four settings only when the model is valid; the view is returned either
			// way.
			if (ModelState.IsValid)
			{
				CallBackRuleSettingsDTO settings = new CallBackRuleSettingsDTO()
				{
					CircularCycle = model.CircularCycle,
					CounterMaximum = model.CounterMaximum,
					CyclePhoneNumbers = model.CyclePhoneNumbers,
					PriorityForFreshSample = model.PriorityForFreshSample,
				};
				MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCallBackRuleSettings(settings);
			}
			return View(model);
		}
		#endregion

		#region Extended Rules

		/// <summary>
		/// Extended rules section: numbered rules that can be moved to a new position, plus copy
		/// and export.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public ActionResult ExtendedRules(int projectId)
		{
			return View();
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public JsonNetGridActionResult GetExtendedRules(int projectId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(
					MultiModeContext.Current.CallBack[projectId].GetExtendedRules(tableParams));
		}

		/// <summary>
		/// Deletes extended rules with one call per id, from the highest id to the lowest whatever
		/// order was sent; deletions already made stay if a later call throws.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public JsonNetActionResult DeleteExtendedRules(int projectId, int[] extendedRuleIds)
		{
			foreach (int id in extendedRuleIds.OrderByDescending(o => o))
			{
				MultiModeContext.Current.CallBack[projectId].DeleteExtendedRule(id);
			}
			return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// Opens the extended rule editor; position, when above zero, overrides the rule number.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public ActionResult EditExtendedRule(int projectId, int extendedRuleId = 0, int position = 0)
		{
			ProjectDTO project = MultiModeContext.Current.Project.GetProject(projectId);
			SystemSettingsDTO generalSettings = MultiModeContext.System.GetSystemSettings();
			ExtendedRuleModel model = extendedRuleId > 0
				? new ExtendedRuleModel(MultiModeContext.Current.CallBack[projectId].GetExtendedRule(extendedRuleId))
				: new ExtendedRuleModel();
			// Example: position 3 sets Number to 3 for a new or loaded rule; position 0 keeps the
			// loaded number, or the new model's default.
			model.Number = position > 0 ? position : model.Number;
			// Same flag rules as EditRule: each flag needs the system or session switch and the
			// project's own switch.
			model.HasCAPI = generalSettings.CAPIEnabled && project.EnableCAPI;
			model.HasA4S = StateManagement.Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.EVSANOSURVEY_CLOUD) && project.EnableA4S;
            return View(model);
		}

		/// <summary>
		/// Moves one extended rule by loading the stored rule and saving it again with the
		/// requested position. The edit and batch paths pass 0 as the position instead.
		/// </summary>
		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public JsonNetActionResult MoveExtendedRules(int projectId, int extendedRuleId, int position = 0)
		{
            ExtendedRuleDTO extRule = MultiModeContext.Current.CallBack[projectId].GetExtendedRule(extendedRuleId);
            MultiModeContext.Current.CallBack[projectId].UpdateExtendedRule(extRule, position);
            return new JsonNetSuccessActionResult("");
		}
        
		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public ActionResult EditExtendedRule(ExtendedRuleModel model)
		{
			if (ModelState.IsValid)
			{
				try
				{
					var extRule = model.Convert();
                    // Id 0 creates the rule and stores the returned id on the model; an existing
                    // rule is updated with position 0.
                    if (model.Id == 0)
					{
						model.Id = MultiModeContext.Current.CallBack[(int)model.ProjectId]
                            .CreateExtendedRule(extRule);
					}
					else
					{
                        MultiModeContext.Current.CallBack[(int)model.ProjectId].UpdateExtendedRule(extRule, 0);
                    }
				}
				catch (ItemAlreadyExistsException ex)
				{
					// Duplicates are reported under the NewResult key.
					ModelState.AddModelError("NewResult", ex.Message);
				}
				catch (PermissionDeniedException)
				{
				}
			}

			return View(model);
		}

		/// <summary>
		/// Saves a batch of extended rules. An invalid model state is raised as
		/// InvalidModelStateException instead of being shown in a view.
		/// </summary>
		[HttpPost]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public JsonNetActionResult UpdateExtendedRules(IEnumerable<ExtendedRuleModel> extendedRules)
		{
			if (!ModelState.IsValid)
			{
				throw new InvalidModelStateException(ModelState);
			}

            // Select is deferred, so each rule is converted just before its own update, and a
            // failure stops the loop with the earlier rules already saved. Each rule picks its
            // service by its own ProjectId, since this action has no projectId parameter.
            var convertedExtendedRules = extendedRules.Select(model => model.Convert());
            foreach (var exRule in convertedExtendedRules)
            {
                MultiModeContext.Current.CallBack[(int) exRule.ProjectId].UpdateExtendedRule(exRule, 0);
            }

			return new JsonNetSuccessActionResult("");
		}
		/// <summary>
		/// CSV export of extended rules with default options, so Translate is not turned on as it
		/// is for the rule CSV.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public ActionResult ExportExtendedRulesToCsv(int projectId)
		{
			string path = ConfigManager.ApplicationConfig.GetString("TempFolder",
									"C:\\Windows\\Temp\\Torrira");
			string fileName = Guid.NewGuid().ToString() + ".csv";
			string filePath = path + "\\" + fileName;
			using (TextWriter csv = new StreamWriter(filePath, false, Encoding.UTF8))
			{
				CsvHelper.GenerateCSV(MultiModeContext.Current.CallBack[projectId].GetExtendedRulesForExport(), csv,
				new CsvHelperExportOptions());
			}
			return new JsonNetActionResult(fileName);
		}

		/// <summary>
		/// XLSX export of extended rules: the same steps as ExportRules, but with the extended rule
		/// list and the CallbackExtended sheet name.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public ActionResult ExportExtendedRules(int projectId, string columns)
		{
			string path = ConfigManager.ApplicationConfig.GetString("TempFolder",
									"C:\\Windows\\Temp\\Torrira");
			string fileName = Guid.NewGuid().ToString() + ".xlsx";
			string filePath = path + "\\" + fileName;
			var columnsSplit = columns.Split(new char[] { ',' });
			var tp = new DataTableParamsDTO();
			tp.UserTimeZone = Session.TimeZone;
			tp.PageStart = -1;
			tp.PageLength = -1;
			var exportConfig = new ExcelExportConfig
			{
				ProjectId = projectId,
				Columns = columnsSplit,
				SheetName = "CallbackExtended",
				LabelPrefix = "Callback",
				IsCSV = false,
				ExportExtraColumns = false,
				TimeZone = Session.TimeZone
			};

            var ruleList = MultiModeContext.Current.CallBack[projectId].GetExtendedRules(tp);

            var workbook = new ReportDataService().ExportExcel<ExtendedRuleDTO>(ruleList, exportConfig);

			var license = new Aspose.Cells.License();
			license.SetLicense("Aspose.Cells.lic");

			OoxmlSaveOptions saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
			saveOptions.ExportCellName = true;
			workbook.Save(filePath, saveOptions);

			return new JsonNetActionResult(fileName);
		}

		/// <summary>
		/// Second step of the extended rule exports: hands the named file and the current Response
		/// to ExportHelper.
		/// </summary>
		public void GetExtendedRulesFile(int projectId, string filePath, string fileName)
		{
			ExportHelper.GetProjectExcelFile(filePath, Response, fileName, projectId);
		}

		/// <summary>
		/// Copies the extended rules of sourceProjectId into projectId in one service call.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_RULES_EX)]
		public JsonNetActionResult CopyExtendedRules(int projectId, int sourceProjectId)
		{
            MultiModeContext.Current.CallBack[projectId].CopyExtendedRulesFromAnotherProject(new CopyExtendedRuleDTO() { ProjectId = projectId, SourceId = sourceProjectId });
            return new JsonNetSuccessActionResult("");
		}
		#endregion

		#region Shifts

		/// <summary>
		/// Shows the shift list. HasRequiredSettings is true only when the project's callback
		/// settings carry a non-blank time zone.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public ActionResult Shifts(int projectId)
		{
			CallBackSettingsDTO settings = MultiModeContext.Current.ProjectSettings[projectId].GetCallBackSettings();
			ShiftsModel model = new ShiftsModel()
			{
				HasRequiredSettings = !string.IsNullOrWhiteSpace(settings.TimeZone)
			};
			return View(model);
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public JsonNetGridActionResult GetShifts(int projectId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(MultiModeContext.Current.CallBack[projectId].GetShifts(tableParams));
		}

		/// <summary>
		/// Deletes shifts with one call per id, highest id first.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public JsonNetActionResult DeleteShifts(int projectId, int[] shiftIds)
		{
			foreach (int id in shiftIds.OrderByDescending(x => x))
			{
				MultiModeContext.Current.CallBack[projectId].DeleteShift(id);
			}
			return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// Opens the shift editor with a stored shift when shiftId is above zero, otherwise with an
		/// empty model.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public ActionResult EditShift(int projectId, int shiftId = 0)
		{
			ShiftModel model = shiftId > 0
				? new ShiftModel(MultiModeContext.Current.CallBack[projectId].GetShift(shiftId))
				: new ShiftModel();
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public ActionResult EditShift(ShiftModel model)
		{
			// The times arrive as text and are parsed with DateTime.TryParse under the current
			// culture. A failure adds an InvalidTime error, which makes ModelState invalid so
			// nothing is saved. Example: "08:30" parses to today's date at 08:30.
			DateTime startTime = DateTime.MinValue;
			DateTime endTime = DateTime.MinValue;
			if (!DateTime.TryParse(model.StartTimeFormatted, out startTime))
			{
				ModelState.AddModelError("StartTimeFormatted", ErrorMessages.InvalidTime);
			}
			if (!DateTime.TryParse(model.EndTimeFormatted, out endTime))
			{
				ModelState.AddModelError("EndTimeFormatted", ErrorMessages.InvalidTime);
			}

			if (ModelState.IsValid)
			{
				try
				{
					// The DTO is built field by field here, while UpdateShifts relies on
					// ShiftModel.Convert.
					ShiftDTO shift = new ShiftDTO()
					{
						Id = model.Id,
						WeekDay = model.WeekDay,
						StartTime = startTime,
						EndTime = endTime,
						ProjectId = model.ProjectId,
						ModifiedBy = model.ModifiedBy,
						Modified = model.Modified,
					};
					// Id 0 creates the shift and writes the new id back to the model; any other id
					// updates the stored shift.
					if (model.Id == 0)
					{
						model.Id = MultiModeContext.Current.CallBack[(int)model.ProjectId].CreateShift(shift);
					}
					else
					{
						MultiModeContext.Current.CallBack[(int)model.ProjectId].UpdateShift(shift);
					}
				}
				catch (ItemAlreadyExistsException ex)
				{
					// A duplicate is reported under the WeekDay key.
					ModelState.AddModelError("WeekDay", ex.Message);
				}
				catch (PermissionDeniedException)
				{
				}
			}

			return View(model);
		}

		/// <summary>
		/// Saves a batch of shifts. Convert is deferred and runs as UpdateShifts enumerates the
		/// sequence, and a null shifts list fails in Select.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public JsonNetActionResult UpdateShifts(int projectId, IEnumerable<ShiftModel> shifts)
		{
			var convertedShifts = shifts.Select(s => s.Convert());
			MultiModeContext.Current.CallBack[projectId].UpdateShifts(convertedShifts);
            return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// Copies the shifts of sourceProjectId into projectId in one service call.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public JsonNetActionResult CopyShifts(int projectId, int sourceProjectId)
		{
			MultiModeContext.Current.CallBack[projectId].CopyShiftsFromAnotherProject(new CopyShiftDTO() { ProjectId = projectId, SourceId = sourceProjectId });
            return new JsonNetSuccessActionResult("");
        }


		/// <summary>
		/// Loads the shift settings dialog; HasShifts tells the view whether the project already
		/// has shifts.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public ActionResult ShiftSettings(int projectId)
		{
			CallBackShiftSettingsDTO settings = MultiModeContext.Current.ProjectSettings[projectId].GetCallBackShiftSettings();
			bool hasShifts = MultiModeContext.Current.CallBack[projectId].HasShifts();
			ShiftSettingsModel model = new ShiftSettingsModel()
			{
				ProjectId = projectId,
				TimeZone = settings.TimeZone,
				HasShifts = hasShifts
			};
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SHIFTS)]
		public ActionResult ShiftSettings(ShiftSettingsModel model)
		{
			if (ModelState.IsValid)
			{
				// Only the time zone is saved, and only for a valid model.
				CallBackShiftSettingsDTO settings = new CallBackShiftSettingsDTO()
				{
					TimeZone = model.TimeZone,
				};
				MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCallBackShiftSettings(settings);
			}
			return View(model);
		}
		#endregion

		#region Time Slots

		/// <summary>
		/// Time slots section: slots with per-level counters, plus their settings.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public ActionResult TimeSlots(int projectId)
		{
			return View();
		}

		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public JsonNetGridActionResult GetTimeSlots(int projectId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(
					MultiModeContext.Current.CallBack[projectId].GetTimeSlots(tableParams));
		}

		/// <summary>
		/// Deletes all the given time slots in one service call, whereas rules and shifts are
		/// deleted one id at a time.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public JsonNetActionResult DeleteTimeSlots(int projectId, int[] timeslotIds)
		{
			MultiModeContext.Current.CallBack[projectId].DeleteTimeSlots(timeslotIds);
            return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// Opens the time slot editor with a stored slot when timeslotId is above zero, otherwise
		/// with an empty model.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public ActionResult EditTimeSlot(int projectId, int timeslotId = 0)
		{
			TimeSlotModel model = timeslotId > 0
				? new TimeSlotModel(MultiModeContext.Current.CallBack[projectId].GetTimeSlot(timeslotId))
				: new TimeSlotModel();

			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public ActionResult EditTimeSlot(TimeSlotModel model)
		{
			if (ModelState.IsValid)
			{
				try
				{
					TimeSlotDTO timeSlot = model.Convert();
					// Counters are appended to the list returned by Convert, skipping any marked
					// Deleted and any with a RespondentLevel of zero or less. Example: levels 0, 2
					// (Deleted) and 3 add only the level 3 counter. TimeSlotCounters must be
					// non-null on both the model and the DTO.
					foreach (var tsc in model.TimeSlotCounters.Where(timeSlotCounterModel =>
							timeSlotCounterModel.ObjectState != ObjectState.Deleted).Where(timeSlotCounterModel =>
							timeSlotCounterModel.RespondentLevel > 0))
					{
						timeSlot.TimeSlotCounters.Add(new TimeSlotCounterDTO()
						{
							Id = tsc.Id,
							MaxCounter = tsc.MaxCounter,
							Number = tsc.Number,
							RespondentLevel = tsc.RespondentLevel
						});
					}
					if (model.Id == 0)
					{
						MultiModeContext.Current.CallBack[(int)model.ProjectId].CreateTimeSlot(timeSlot);
					}
					else
					{
						MultiModeContext.Current.CallBack[(int)model.ProjectId].UpdateTimeSlot(timeSlot);
					}
				}
				catch (PermissionDeniedException)
				{
				}
			}

			return View(model);
		}

		/// <summary>
		/// Saves a batch of time slots through Convert alone; the counter filtering done in
		/// EditTimeSlot does not happen here.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public JsonNetActionResult UpdateTimeSlots(int projectId, IEnumerable<TimeSlotModel> timeSlots)
		{
			var convertedTimeSlots = timeSlots.Select(s => s.Convert());
			MultiModeContext.Current.CallBack[projectId].UpdateTimeSlots(convertedTimeSlots);
			return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// Copies the time slots of sourceProjectId into projectId in one service call.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public JsonNetActionResult CopyTimeSlots(int projectId, int sourceProjectId)
		{
			MultiModeContext.Current.CallBack[projectId].CopyTimeSlotsFromAnotherProject(new CopyTimeSlotDTO() { ProjectId = projectId, SourceId = sourceProjectId });
			return new JsonNetSuccessActionResult("");
		}

		/// <summary>
		/// Loads and saves the single OnTimeSlotsCounterFull setting.
		/// </summary>
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public ActionResult TimeSlotSettings(int projectId)
		{
			CallBackTimeSlotSettingsDTO settings = MultiModeContext.Current.ProjectSettings[projectId].GetCallBackTimeSlotSettings();
			TimeSlotSettingsModel model = new TimeSlotSettingsModel()
			{
				ProjectId = projectId,
				OnTimeSlotsCounterFull = settings.OnTimeSlotsCounterFull,
			};
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		[ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_CB_SLOTS)]
		public ActionResult TimeSlotSettings(TimeSlotSettingsModel model)
		{
			if (ModelState.IsValid)
			{
				CallBackTimeSlotSettingsDTO settings = new CallBackTimeSlotSettingsDTO()
				{
					OnTimeSlotsCounterFull = model.OnTimeSlotsCounterFull
				};
				MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCallBackTimeSlotsSettings(settings);
			}
			return View(model);
		}
		#endregion

		/// <summary>
		/// Result codes for an autocomplete box, passed through unchanged from the callback
		/// service.
		/// </summary>
		public JsonNetActionResult GetResultCodesForAutoComplete(int projectId)
		{
			var resultCodes = MultiModeContext.Current.CallBack[projectId].GetResultCodes();

			return new JsonNetActionResult(resultCodes);
		}
		/// <summary>
		/// Interviewers for the rule editors' autocomplete; the shared flag passed to
		/// GetInterviewers is true when the project's sample assignment mode is Group.
		/// </summary>
		public JsonNetActionResult GetInterviewersForAutoComplete(int projectId)
		{
			ProjectDTO project = MultiModeContext.Current.Project.GetProject(projectId);
			var interviewers = MultiModeContext.Current.CallBack[projectId].GetInterviewers(project.SampleAssignmentMode == SampleAssignmentModeType.Group).ToList();
			// Each insert goes to index 0, so the final order reverses these lines: Same
			// interviewer (empty id), All ("***"), Same rules ("---"), then the real interviewers.
			interviewers.Insert(0, new InterviewerDTO { Id = "---", Name = Labels.SameRules });
			interviewers.Insert(0, new InterviewerDTO { Id = "***", Name = Labels.All });
			interviewers.Insert(0, new InterviewerDTO { Id = string.Empty, Name = Labels.SameInterviewer });

			return new JsonNetActionResult(interviewers);
		}

		/// <summary>
		/// Interviewers for the case filter autocomplete.
		/// </summary>
		public JsonNetActionResult GetCaseFilterInterviewersForAutoComplete(int projectId, bool isCallback = false)
		{
			var bQuotaSettings = MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings();
			// For callbacks, the quota settings' sample assignment mode decides the shared flag;
			// for other lists it is true.
			var SharedAssignment = isCallback ? bQuotaSettings.SampleAssignmentMode == SampleAssignmentModeType.Group : true;
			var interviewers = MultiModeContext.Current.CallBack[projectId].GetInterviewers(SharedAssignment).ToList();
			// A callback list gets one extra entry at the top: Any interviewer, with id "***".
			if(isCallback)
				interviewers.Insert(0, new InterviewerDTO { Id = "***", Name = Labels.AnyInterviewer });
			else
			{
				// Both inserts go to index 0, so other lists start with Unassigned cases (id
				// "NULL,") followed by All ("***").
				interviewers.Insert(0, new InterviewerDTO { Id = "***", Name = Labels.All });
				interviewers.Insert(0, new InterviewerDTO { Id = "NULL,", Name = Labels.UnassignedCases });
			}
			return new JsonNetActionResult(interviewers);
		}
	}
}
