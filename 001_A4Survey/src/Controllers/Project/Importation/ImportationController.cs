/*
 * Serves the pages and AJAX endpoints for a project's data-import tasks: listing, creating,
 * copying, running and previewing imports, and mapping imported fields to questionnaire questions.
 * Most actions resolve the project's importation service through
 * MultiModeContext.Current.Importation[projectId] and wrap what it returns in a view, a JSON
 * result or a grid result. The controller keeps no state of its own between requests; task
 * definitions, uploaded files and mappings all live behind that service and the file manager. The
 * usual order is to upload a file, read its mapping fields, build the question mapping, then save
 * the task through the wizard post.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Resources;


namespace A4Survey.Controllers.Project.Importation
{
	/// <summary>
	/// These three filters sit on the class, so they apply to every action below.
	/// </summary>
	[Authorize]
	[CommandCenterFilter]
	[ProjectAuthorizationFilter(Evsano.API.MultiMode.ObjectPermission.USM_CC_USE_IMPORT)]
	public class ImportationController : Controller
	{
		/// <summary>
		/// Returns the offline partial when the project's task service reports it is not running,
		/// and empty content otherwise, so the caller can insert the response into the page as it
		/// is.
		/// </summary>
		public ActionResult VerifyServiceServerStatus(int projectId)
		{
			ActionResult result;
			if (!MultiModeContext.Current.Tasks[projectId].GetTaskStatus())
			{
				result = PartialView("_ServiceOffline", Resources.InlineTexts.TaskServiceStopped);
			}
			else
			{
				result = Content(string.Empty);
			}
			return result;
		}

		public ActionResult Index(int projectId)
		{
			TaskModel model = new TaskModel
			{
				ReadOnly = false,
				ProjectId = projectId
			};
			return View(model);
		}

		/// <summary>
		/// The grid's paging and sorting parameters pass straight to the service.
		/// </summary>
		public JsonNetGridActionResult GetTasks(int projectId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(MultiModeContext.Current.Importation[projectId].GetTasks(tableParams), true, "g");
		}

		/// <summary>
		/// Deletions run in array order, and an exception from one ends the request with the
		/// earlier deletions already done.
		/// </summary>
		public JsonNetActionResult DeleteTasks(int projectId, string[] taskIds)
		{
			foreach (string taskId in taskIds)
			{
				MultiModeContext.Current.Importation[projectId].DeleteTask(taskId);
			}
			return new JsonNetActionResult(new { success = true }, true, "G", false, false);
		}

		/// <summary>
		/// Any exception becomes success=false here, whereas StartImportation and StopImportation
		/// let exceptions propagate.
		/// </summary>
		public ActionResult CancelLastWave(int projectId)
		{
			ActionResult result;
			try
			{
				MultiModeContext.Current.Importation[projectId].CancelLastWave();
				result = new JsonNetActionResult(new { success = true }, true, "G", false, false);
			}
			catch (Exception)
			{
				result = new JsonNetActionResult(new { success = false }, true, "G", false, false);
			}
			return result;
		}

		public JsonNetActionResult StartImportation(int projectId, string taskId)
		{
			MultiModeContext.Current.Importation[projectId].StartImportation(taskId);
			return new JsonNetActionResult(new { success = true }, true, "G", false, false);
		}

		public JsonNetActionResult StopImportation(int projectId, string taskId)
		{
			MultiModeContext.Current.Importation[projectId].StopImportation(taskId);
			return new JsonNetActionResult(new { success = true }, true, "G", false, false);
		}

		/// <summary>
		/// Both parameters are ignored; the history rows are loaded separately through
		/// GetImportationHistory.
		/// </summary>
		public ActionResult ImportHistory(int projectId, string taskId)
		{
			return View();
		}

		public JsonNetGridActionResult GetImportationHistory(int projectId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(MultiModeContext.Current.Importation[projectId].GetImportationHistory(tableParams), true, "g");
		}

		/// <summary>
		/// Shows the wizard for an existing task when taskId names one, or for a new task of the
		/// given format otherwise. With copyTask, the title is wrapped in the CopyOf format and Id
		/// is reset to Guid.Empty, so the later post creates a new task. readOnly and
		/// ViewData["DtsType"] are set only in the new-task branch.
		/// </summary>
		public ActionResult ImportWizard(int projectId, DtsTypes format, string taskId = "", bool copyTask = false, bool readOnly = false)
		{
			TaskModel model = null;
			TaskDTO importTask = null;
			if (!string.IsNullOrEmpty(taskId))
			{
				importTask = MultiModeContext.Current.Importation[projectId].GetTask(taskId);
			}
			if (importTask != null)
			{
				model = new TaskModel(importTask);
				if (copyTask)
				{
					model.Title = string.Format(Resources.Labels.CopyOf, model.Title);
					model.Id = Guid.Empty;
				}
			}
			else
			{
				long maxRespondentReached = 0;
				string fileServerPath = string.Empty;
				// The last imported respondent can arrive with double quotes, which are stripped
				// before parsing. For example "\"1520\"" gives 1520, while an empty or non-numeric
				// value gives 0.
				if (!long.TryParse(MultiModeContext.Current.Importation[projectId].GetLastImportedRespondent().Replace("\"", string.Empty), out maxRespondentReached))
				{
					maxRespondentReached = 0;
				}
				fileServerPath = MultiModeContext.Current.Importation[projectId].GetFilesServerPath();
				
				// The new task gets the remote import class name, the file server path and an
				// empty Access table list for the view to fill.
				model = new TaskModel(format)
				{
					TaskClassName = "dtsremoteimporttask",
					ImportTaskConfiguration =
					{
						MaxRespondentReached = maxRespondentReached.ToString(),
						FileServerPath = fileServerPath,
						AccessTables = new List<SelectListItem>()
					}
				};
				ViewData["DtsType"] = model.DtsType;
				model.ReadOnly = readOnly;
			}
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		public ActionResult ImportWizard(TaskModel importModel)
		{
			// A case-generator task needs at least one record to import. This is checked only when
			// the rest of the model is already valid.
			if (ModelState.IsValid && importModel.DtsType == DtsTypes.CaseGenerator && importModel.ImportTaskConfiguration.NumberOfRecordsToImport < 1)
			{
				ModelState.AddModelError("ImportTaskConfiguration.NumberOfRecordsToImport", Resources.ErrorMessages.NumberOfRecordsToImportLess);
			}
			if (ModelState.IsValid)
			{
				try
				{
					// Clears settings that do not apply before saving: the base field unless only
					// responses are updated, and the pin question when no pin is used. Access
					// imports always take all fields.
					if (!importModel.ImportTaskConfiguration.UpdateResponsesOnly)
					{
						importModel.ImportTaskConfiguration.UpdateResponsesBaseField = string.Empty;
					}
					if (importModel.ImportTaskConfiguration.PinOption == PinOptions.NoPin)
					{
						importModel.ImportTaskConfiguration.PinQuestion = string.Empty;
					}
					if (importModel.DtsType == DtsTypes.Access)
					{
						importModel.ImportTaskConfiguration.ImportAllFields = true;
					}
					// Guid.Empty marks a new task. The id returned by CreateTask is stored on the
					// model that is rendered back.
					if (importModel.Id == Guid.Empty)
					{
						importModel.Id = MultiModeContext.Current.Importation[importModel.ProjectId].CreateTask(importModel.Convert());
					}
					else
					{
						MultiModeContext.Current.Importation[importModel.ProjectId].UpdateTask(importModel.Convert());
					}
				}
				catch (Exception exp)
				{
					// A duplicate name is recognised only by this exact message text; any other
					// failure is shown as a generic error on Title.
					if (exp.Message == "##Importation_TaskNameExists##")
					{
						ModelState.AddModelError("Title", Resources.ErrorMessages.NameAlreadyExists);
					}
					else
					{
						ModelState.AddModelError("Title", Resources.ErrorMessages.UnexpectedError);
					}
				}
			}
			// This runs whether or not the save succeeded, so the re-rendered view gets its Access
			// table list rebuilt from the comma-separated string. For example, "A,B" becomes two
			// items with Text and Value A and B.
			if (!string.IsNullOrWhiteSpace(importModel.ImportTaskConfiguration.AccessTablesString))
			{
				importModel.ImportTaskConfiguration.AccessTables = importModel.ImportTaskConfiguration.AccessTablesString.Split(',').Select(s => new SelectListItem
				{
					Text = s,
					Value = s
				}).ToList();
			}
			return View(importModel);
		}

		public JsonNetActionResult GetQuestionnaireQuestions(int projectId, DtsTypes dtsType, Evsano.API.Projects.QuestionTypesEnum questionType)
		{
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetQuestionnaireQuestions(dtsType, questionType), true, "G", false, false);
		}

		public JsonNetActionResult GetImportationFiles(int projectId, DtsTypes dtsType)
		{
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetImportationFiles(dtsType), true, "G", false, false);
		}

		public ActionResult UploadImportationFile(int projectId, DtsTypes dtsType)
		{
			List<string> uploadedFiles = new List<string>();
			// validExtensions is one string, and a file passes when its extension occurs in it as
			// a substring, ignoring case.
			string validExtensions = System.Web.Mvc.Html.ImportationHelper.GetDtsTypeFileExtensions(dtsType) + ",.zip";
			if (Request.Files != null)
			{
				for (int i = 0; i < Request.Files.Count; i++)
				{
					HttpPostedFileBase file = Request.Files[i];
					if (file != null)
					{
						string fileName = Path.GetFileName(file.FileName);
						string fileExtension = Path.GetExtension(fileName);
						// The flag starts true, so a rejected extension and an empty name returned
						// by the file manager both end in the same ApplicationException. Files
						// handled earlier in the loop stay posted.
						bool exceptionThrown = true;
						if (validExtensions.IndexOf(fileExtension, StringComparison.OrdinalIgnoreCase) > -1)
						{
							exceptionThrown = false;
							// The reader is used only to reach the underlying stream, which is
							// copied whole into a byte array.
							StreamReader reader = new StreamReader(file.InputStream, true);
							byte[] content;
							using (var memoryStream = new MemoryStream())
							{
								reader.BaseStream.CopyTo(memoryStream);
								content = memoryStream.ToArray();
							}
							UploadingFileDTO file2Upload = new UploadingFileDTO()
							{
								FileName = fileName,
								FileContent = content,
								FileType = FileTypes.Imported,
								DtsType = dtsType
							};
							reader.Close();
							// fileName is replaced by the name the file manager returns, and that
							// name, not the client's, goes into the response.
							fileName = MultiModeContext.Current.FileManager[projectId].PostFileData(file2Upload);
							if (string.IsNullOrWhiteSpace(fileName))
							{
								exceptionThrown = true;
							}
							else
							{
								uploadedFiles.Add(fileName);
							}
						}
						if (exceptionThrown)
						{
							throw new ApplicationException(Resources.ErrorMessages.WrongFileExtension);
						}
					}
				}
			}
			// The response is the stored names joined by commas, or an empty string when no file
			// was posted.
			return Content(string.Join(",", uploadedFiles));
		}

		public JsonNetActionResult GetDataMappingFields(int projectId, DtsTypes dtsType, string filePath, string selectedValue = "", string delimiter = "")
		{
			// Quotes are removed and the path is trimmed before HTML decoding. For example,
			// "\"a&amp;b.csv\" " becomes a&b.csv.
			ImportationFieldMappingDTO mappingData = new ImportationFieldMappingDTO()
			{
				ProjectId = projectId,
				FilePath = HttpUtility.HtmlDecode(filePath.Replace("\"", string.Empty).Trim()),
				DtsType = dtsType,
				SelectedSourceValue = selectedValue,
				Delimiter = delimiter
			};
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetDataMappingFields(mappingData), true, "G", false, false);
		}

		/// <summary>
		/// Merges the existing mapping with the current question selection. Rows whose field is
		/// still selected are kept, already mapped names are dropped from the selection, and each
		/// remaining name that matches a field-mapping question gets a new row. With selection
		/// "Q1,Q2" and existing rows Q1 and Q4, Q1 is kept, Q4 is dropped and Q2 is added. An empty
		/// selection yields an empty table even when the JSON has rows.
		/// </summary>
		public JsonNetActionResult GetQuestionsEditorData(int projectId, DtsTypes dtsType, string importationDataMapJSON, string selectedQuestions)
		{
			List<ImportationDataMapModel> importationDataMap = new List<ImportationDataMapModel>();
			if (!string.IsNullOrWhiteSpace(selectedQuestions))
			{
				IEnumerable<QuestionDTO> questions = MultiModeContext.Current.Importation[projectId].GetQuestionnaireQuestions(dtsType, QuestionTypesEnum.FieldMapping);
				string[] selectedQuestionsArray = !string.IsNullOrWhiteSpace(selectedQuestions) ? selectedQuestions.Split(',') : Array.Empty<string>();
				if (!string.IsNullOrWhiteSpace(importationDataMapJSON))
				{
					importationDataMap = JsonConvert.DeserializeObject<List<ImportationDataMapModel>>(importationDataMapJSON);
					importationDataMap = importationDataMap.Where(x => selectedQuestionsArray.Any(y => y.Equals(x.InterviewerFieldName, StringComparison.OrdinalIgnoreCase))).ToList();
					selectedQuestionsArray = selectedQuestionsArray.Where(x => !importationDataMap.Any(y => y.InterviewerFieldName.Equals(x, StringComparison.OrdinalIgnoreCase))).ToArray();
				}
				foreach (string questionName in selectedQuestionsArray)
				{
					// Matching ignores case. Names with no matching question are skipped, and
					// IsQuestion is copied from the match.
					QuestionDTO question = questions.FirstOrDefault(x => x.Name.Equals(questionName, StringComparison.OrdinalIgnoreCase));
					if (question != null)
					{
						importationDataMap.Add(new ImportationDataMapModel() { InterviewerFieldName = questionName, IsQuestion = question.IsQuestion });
					}
				}
			}
			return new JsonNetActionResult(System.Web.Mvc.Html.ImportationHelper.ConvertToDataTable(importationDataMap), true, "G", false, false);
		}

		public ActionResult ImportSortSample(int projectId)
		{
			ImportationSortSampleModel model = new ImportationSortSampleModel
			{
				ProjectId = projectId
			};
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		public ActionResult ImportSortSample(ImportationSortSampleModel model)
		{
			if (ModelState.IsValid)
			{
				try
				{
					MultiModeContext.Current.Importation[model.ProjectId].ImportSortSample(model.Convert());
				}
				catch (Exception ex)
				{
					// The service's exception message is shown under the Sort key of the
					// re-rendered form.
					ModelState.AddModelError("Sort", ex.Message);
				}
			}
			return View(model);
		}

		public ActionResult ImportPreview(int projectId, string taskId = "")
		{
			ImportationPreviewModel model = new ImportationPreviewModel
			{
				ProjectId = projectId,
				TaskId = taskId
			};
			return View(model);
		}

		public JsonNetActionResult GetImportPreviewData(int projectId, string taskId, ImportTaskConfigurationModel importTaskConfiguration = null)
		{
			ImportTaskConfigurationDTO importTask = new ImportTaskConfigurationDTO();
			Guid id = Guid.Empty;
			// A parseable taskId wins, and only the id is sent. Otherwise the posted configuration
			// is converted, and if neither is present an empty configuration is sent.
			if (Guid.TryParse(taskId, out id))
			{
				importTask.TaskId = id;
			}
			else if (importTaskConfiguration != null)
			{
				importTask = importTaskConfiguration.Convert();
			}
			// The access log entry is written before the preview data is fetched.
			Logger.CreateAccessLog(new ProjectDataAccessLog(DataLogTypes.ViewImportationPreview, Session, projectId, string.Empty, string.Empty));
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetImportPreviewData(importTask), true, "G", false, false);
		}

		public JsonNetActionResult GetAccessTables(int projectId, string fileName)
		{
			// The first case-sensitive ".mdb" is cut out, so "survey.mdb" becomes "survey". A name
			// without it makes IndexOf return -1, and Remove then throws
			// ArgumentOutOfRangeException.
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetAccessTables(fileName.Remove(fileName.IndexOf(".mdb", StringComparison.Ordinal), 4)).ToList(), true, "G", false, false);
		}

		public JsonNetActionResult GetAccessTableFields(int projectId, string fileName, string tableName)
		{
			// The lambda captures this counter, and ToList enumerates once, so field ids run 0, 1,
			// 2 in the order the service returns the fields.
			int i = 0;
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetAccessTableFields(fileName.Remove(fileName.IndexOf(".mdb", StringComparison.Ordinal), 4), tableName).Select(s =>
																																																				new AccessTableFieldDTO
																																																				{
																																																					Id = i++,
																																																					Name = s
																																																				}).ToList(), true, "G", false, false);
		}

		public ActionResult CopyImportationFrom(int projectId, DtsTypes? dtsType)
		{
			CopyImportationFromModel model = new CopyImportationFromModel
			{
				ProjectId = projectId,
				DtsType = dtsType
			};
			return View(model);
		}

		[HttpPost]
		[CloseDialogFilter]
		public ActionResult CopyImportationFrom(CopyImportationFromModel model)
		{
			// ImportationIds is comma-separated. Entries that do not parse as a Guid are skipped,
			// and each valid one is copied into the current project.
			if (ModelState.IsValid && !string.IsNullOrWhiteSpace(model.ImportationIds))
			{
				Guid importationId = Guid.Empty;
				foreach (string id in model.ImportationIds.Split(','))
				{
					if (Guid.TryParse(id, out importationId))
					{
						MultiModeContext.Current.Importation[model.ProjectId].CopyImportationFrom(importationId);
					}
				}
			}
			return View(model);
		}

		public JsonNetGridActionResult GetImportationsForCopy(int projectId, int sourceProjectId, DataTableParamsDTO tableParams)
		{
			// The tasks listed come from sourceProjectId; projectId plays no part in the lookup.
			return new JsonNetGridActionResult(MultiModeContext.Current.Importation[sourceProjectId].GetTasks(tableParams), true, "g");
		}

		public JsonNetActionResult GetProjectsForAutocomplete(int projectId, DtsTypes dtsType = DtsTypes.None)
		{
			// Projects are sorted by Name before serialization.
			return new JsonNetActionResult(MultiModeContext.Current.Importation[projectId].GetProjectsForAutocomplete(dtsType).OrderBy(p => p.Name), true, "G", false, false);
		}

		public ActionResult CopyFieldMappingFrom(int projectId, DtsTypes dtsType, string selectedSourceValue = "", string fileDelimiter = "", string filePath = "")
		{
			// Carries the wizard's current source value, delimiter and file path into the copy
			// dialog.
			CopyImportationDataMapModel importationModel = new CopyImportationDataMapModel
			{
				ProjectId = projectId,
				DtsType = dtsType,
				SelectedSourceValue = selectedSourceValue,
				FileDelimiter = fileDelimiter,
				FilePath = filePath
			};
			return View(importationModel);
		}

		[HttpPost]
		public ActionResult CopyFieldMappingFrom(CopyImportationDataMapModel dataMapModel)
		{
			if (ModelState.IsValid)
			{
				// The copied mapping is serialized to JSON for the view, and FullCopy records the
				// service's flag.
				CopyImportationMappingData dataMapping = MultiModeContext.Current.Importation[dataMapModel.ProjectId].CopyImportationDataMap(dataMapModel.Convert());
				dataMapModel.ImportationDataMapJson = JsonConvert.SerializeObject(dataMapping.MappingData);
				dataMapModel.FullCopy = dataMapping.FullCopy;
				// Clearing ModelState makes the view's HTML helpers show these updated model
				// values instead of the values originally posted.
				ModelState.Clear();
			}
			return View(dataMapModel);
		}
	}
}
