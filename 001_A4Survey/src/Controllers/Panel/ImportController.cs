/*
 * Runs the import of panelists into a panel. CSV files arrive in chunks into a temp folder for
 * each client and user, get a header check, and are then handed to background tasks together with
 * an importation record that later stages read. After a task has analyzed a file, the validation
 * pages list imported rows by status, save each user's sort choices per tab, set resolutions on
 * rows or whole statuses, compare duplicates with existing panelists, export Excel reports, and
 * queue commit or re-analysis tasks. All data calls go through a panel services facade built for
 * the session's client and user. The upload must come before the import post, which deletes the
 * temp file once its content has been copied into the task store.
 */
using A4Survey.Areas.Panel.Models;
using A4Survey.Areas.Panel.ViewModels;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Panel;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.BLL.Reporting;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Data.Facades.Security;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using Aspose.Cells;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Newtonsoft.Json;
using Resources;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Torrira.A4Panel.Services;
using Task = System.Threading.Tasks.Task;
using TaskStatus = Evsano.API.Enums.TaskStatus;
using ErrorMessages = Resources.ErrorMessages;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Panel
{
    /// <summary>
    /// The whole controller requires the panel license feature; individual actions add panel
    /// permission filters or explicit permission checks on top.
    /// </summary>
    [LicenseFeatureFilter(FeatureType.Panel)]
    public class ImportController : Controller
    {
        /// <summary>
        /// Reads and writes per-user page settings, used here for the saved sort state of the
        /// validation tables.
        /// </summary>
        private readonly ConfigurationFacade configurationFacade;
        /// <summary>
        /// Answers permission and PII-read questions for the session user.
        /// </summary>
        private readonly SecurityFacade securityFacade;
        /// <summary>
        /// Reaches imports, panelists, groups, attributes and task creation, all bound to the
        /// client's panel database.
        /// </summary>
        private readonly PanelServicesFacade panelService;
        private const string TempFolderPath = @"C:\Windows\Temp\Torrira";
        /// <summary>
        /// Setting name for the upload size limit in megabytes, read both when the page model is
        /// built and when each chunk is checked.
        /// </summary>
        private const string KeyForMaxFileSize = "MaxFileSizeForPanelistImportInMB";
        /// <summary>
        /// Used when the setting is missing; it is a string because the config getter returns
        /// strings, which are then passed through Convert.ToInt32.
        /// </summary>
        private const string DefaultFileSizeForPanelistImportInMB = "200";

        /// <summary>
        /// The panel facade is created once per controller instance with the session client's panel
        /// connection string and the session user's id, so later calls act for that client and
        /// user.
        /// </summary>
        public ImportController()
        {
            configurationFacade = DataContext.Current.Configuration;
            securityFacade = DataContext.Current.Security;
            var panelConnectionString = DataContext.Config.GetClientPanelDBConnectionString(Session.ClientId);
            this.panelService = new PanelServicesFacade(panelConnectionString, securityFacade, DataContext.Current.License, DataContext.Current.Task, Session.User.Id);
        }

        /// <summary>
        /// Renders the import page with permission flags and a newly generated FileGuid, the same
        /// kind of key ImportUploadFile uses to name the temp file.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        [UpdateLastPanelFilter]
        public ActionResult Index(int id = 0)
        {
            return View(GetPanelImportModel(id));
        }

        /// <summary>
        /// Completes an import whose file was already assembled by ImportUploadFile under fileGuid.
        /// It creates an importation record, queues a task for either a new import or a batch
        /// update, stores the file with that task and deletes the temp copy. An error in ModelState
        /// re-renders the page; otherwise it redirects to the GET page.
        /// </summary>
        [HttpPost]
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        [UpdateLastPanelFilter]
        public ActionResult Index(int id = 0, Guid? fileGuid = null, string filename = null, char separator = ',', int groupId = 0, bool importIntoGroup = false, PanelistImportationType panelistImportationType = PanelistImportationType.ImportNew)
        {
            ImportViewModel model = null;
            // Same folder layout as ImportUploadFile, so the guid finds the assembled upload.
            var filepath = System.IO.Path.Combine(ConfigManager.ApplicationConfig.GetString("TempFolder", TempFolderPath), Session.ClientId.ToString(), Session.User.Id.ToString(), fileGuid.ToString());

            // A missing guid, a missing name or no file on disk all produce the same "file
            // required" error.
            if (!fileGuid.HasValue || filename == null || !System.IO.File.Exists(filepath))
            {
                ModelState.AddModelError("", ErrorMessages.FileRequired);
            }
            else
            {
                try
                {
                    //Obfuscate file path
                    filename = System.IO.Path.GetFileName(filename);

                    // The access log entry is written before anything is created, so it exists
                    // even when creation fails afterwards.
                    Logger.CreateAccessLog(new BatchImportLog(Session));

                    // The record starts with size 0 and an empty string; the group id is stored
                    // only when importIntoGroup is set, otherwise 0. A returned id of 0 queues
                    // nothing, and the request still redirects to the import page.
                    int importationId = panelService.PanelistImport.CreateImportationResult(Session.PanelId, Session.User.Id, filename, 0, String.Empty, importIntoGroup ? groupId : 0);
                    if (importationId != 0)
                    {
                        // The task name embeds the importation id: id 57 gives "Panelist
                        // Importation 57", or "Panelist Batch Update 57" for updates.
                        string taskName = panelistImportationType == PanelistImportationType.UpdateExisting ? string.Format("Panelist Batch Update {0}", importationId) : string.Format("Panelist Importation {0}", importationId);

                        // Only new imports have their header checked. The check runs after the
                        // record is created but before any task exists, so a header exception
                        // leaves a record with no task.
                        if (panelistImportationType == PanelistImportationType.ImportNew)
                            ValidatePanelistColumns(filepath);


                        // The separator reaches the background task only through this DTO; the
                        // header check splits on a comma.
                        var jsonDto = new PanelistImportationDTO { PanelId = Session.PanelId, ImportationId = importationId, UserId = Session.User.Id, Separator = separator };
                        // The importation type chooses which background application processes the
                        // file.
                        var taskApp = panelistImportationType == PanelistImportationType.ImportNew ? TaskApplication.ProcessPanelistImportation : TaskApplication.ProcessPanelistBatchUpdate;
                        var taskId = panelService.Panel.CreatePanelistImportTask(Session.PanelId, Session.User.Id, taskName, jsonDto, taskApp, DateTime.UtcNow, ScheduleType.ExecuteNow, TaskStatus.Pending);
                        // DeleteOnClose removes the temp upload when this stream is disposed,
                        // after CreateTaskFile has read it. The header check closed its own reader
                        // before this open.
                        using (var fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose))
                        {
                            DataContext.Current.Task.CreateTaskFile(taskId, filename, "csv", fs);
                        }
                        // The task was created Pending before a file existed; this status write
                        // follows the stored file.
                        DataContext.Current.Task.UpdateTaskStatus(taskId, Session.User.Id, taskApp, TaskStatus.Pending, DateTime.UtcNow);
                    }
                }
                catch (ApplicationException ex) when (ex is OutOfLicenseException || ex is PanelistMissingColumnsException || ex is PanelistMissingRequiredFieldsException || ex is DuplicateColumnHeaderException || ex is PanelistNoImportedDataException)
                {
                    // Only the listed import exceptions become page errors; any other exception
                    // propagates out of the action.
                    ModelState.AddModelError("", ex.Message);
                }
            }


            // GET Index rebuilds the model after a successful post.
            if (ModelState.IsValid) return RedirectToAction("Index");
            model = GetPanelImportModel(id);
            return View(model);
        }        

        /// <summary>
        /// Reads only the first line of the file at the given path. It throws when that line is
        /// blank or names a column twice.
        /// </summary>
        private void ValidatePanelistColumns(string filename)
        {
            char separator = ',';

            // The StreamReader below takes ownership of this stream and closes it when disposed.
            var fileStream = System.IO.File.OpenRead(filename);

            // Splits on a comma only when an even number of double quotes follows it, which means
            // outside quoted fields. For example, the header a,"b,c",d splits into a, "b,c" and d.
            var lookup = new Regex(String.Format("{0}(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))", separator), RegexOptions.Compiled);

            // Decodes with Encoding.Default, the system default code page, whatever encoding the
            // file was saved in.
            using (var streamReader = new System.IO.StreamReader(fileStream, Encoding.Default))
            {
                var header = streamReader.ReadLine();
                // Each field is trimmed before it is unescaped, so a quoted name with surrounding
                // spaces still loses its quotes.
                var columns = !String.IsNullOrWhiteSpace(header) ? lookup.Split(header).Select(p => CsvHelper.UnescapeCSVField(p.Trim())).ToArray() : null;

                // A blank or whitespace-only first line counts as missing required fields.
                if (columns == null)
                    throw new PanelistMissingRequiredFieldsException();

                // The comparison ignores case: the header Email,email has 2 columns but 1 distinct
                // name, so it throws. Only emptiness and duplicates are checked here.
                if (columns.Length > columns.Distinct(StringComparer.OrdinalIgnoreCase).Count())
                    throw new DuplicateColumnHeaderException();
            }
        }

        /// <summary>
        /// Builds the import page model. When no panel resolves, only CanReadPII and UserId are
        /// set, which leaves the flags false, FileGuid empty and MaxFileSize 0.
        /// </summary>
        private ImportViewModel GetPanelImportModel(int id = 0)
        {
            var canValidateImport = securityFacade.HasPermission(PanelPermissions.ValidateImport, Session.User.Id);
            var canCommitImport = securityFacade.HasPermission(PanelPermissions.CommitImport, Session.User.Id);
            var canDeleteImport = securityFacade.HasPermission(PanelPermissions.DeleteImport, Session.User.Id);

            // A null panel from PanelHelpers selects the bare model below.
            var panel = PanelHelpers.GetSessionPanelOrLoadLastModified(panelService, Session);
            // In the full branch, Convert.ToInt32 throws FormatException if the size setting is
            // not numeric.
            var importationModel = panel == null ?
                new ImportViewModel() :
                new ImportViewModel()
                {
                    PanelName = panel.Name,
                    CanValidateImport = canValidateImport,
                    CanCommitImport = canCommitImport,
                    CanDeleteImport = canDeleteImport,
                    FileGuid = Guid.NewGuid(),
                    MaxFileSize = Convert.ToInt32(ConfigManager.ApplicationConfig.GetString(KeyForMaxFileSize, DefaultFileSizeForPanelistImportInMB)),
                };

            // Set after both branches, so the PII flag is present even without a panel.
            importationModel.CanReadPII = securityFacade.CanReadPII(Session.User.Id);

            importationModel.UserId = Session.User.Id;

            return importationModel;
        }

        /// <summary>
        /// Receives one chunk of an upload. All chunks that share a guid go into one temp file:
        /// position 0 creates or truncates it and any other position appends, so chunks must arrive
        /// in order and one at a time. Failures are thrown as ApplicationException rather than
        /// returned as JSON.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> ImportUploadFile(Guid guid, HttpPostedFileBase blob, int position)
        {
            if (blob == null) throw new ApplicationException(ErrorMessages.FileRequired);

            // The content type is checked on every chunk, not only the first.
            if (!ImportHelper.ValidateContentType(blob, "csv"))
                throw new ApplicationException(ErrorMessages.IncorrectFileFormatForImport);

            var path = System.IO.Path.Combine(
                ConfigManager.ApplicationConfig.GetString("TempFolder", TempFolderPath),
                Session.ClientId.ToString(), Session.User.Id.ToString());

            // Creates the client and user folder on first use; CreateDirectory also creates any
            // missing parents.
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            path = System.IO.Path.Combine(path, guid.ToString());
            // The limit is re-read for each chunk and compared with the total file so far, not
            // with the chunk alone.
            int maxFileSizeInMB = Convert.ToInt32(ConfigManager.ApplicationConfig.GetString(KeyForMaxFileSize, DefaultFileSizeForPanelistImportInMB));
            using (Stream input = blob.InputStream)
            {
                using (FileStream temp = new FileStream(path, (position == 0 ? FileMode.Create : FileMode.Append)))
                {
                    await input.CopyToAsync(temp);
                    // Integer division drops the remainder. With a 200 MB limit, a 200.9 MB file
                    // gives 200 and passes, while a 201 MB file gives 201 and the partial file is
                    // deleted.
                    if (temp.Length / 1024 / 1024 > maxFileSizeInMB)
                    {
                        // The handle is closed first because File.Delete cannot remove a file this
                        // stream still holds open.
                        temp.Close();
                        System.IO.File.Delete(path);
                        throw new ApplicationException(string.Format(ErrorMessages.FileSizeLimitError, maxFileSizeInMB));
                    }
                }
            }

            // The payload is empty; a normal response means the chunk was stored.
            return new JsonNetSuccessActionResult("");
        }

        /// <summary>
        /// MaxFileSize here is httpRuntime maxRequestLength, which is measured in kilobytes, unlike
        /// the megabyte setting used by the import page.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ModifyPanelist)]
        public ActionResult EditMultiplePanelists()
        {
            var configuration = System.Configuration.ConfigurationManager.GetSection("system.web/httpRuntime") as HttpRuntimeSection;

            var model = new EditPanelistsModel
            {
                MaxFileSize = configuration.MaxRequestLength,
            };

            return View(model);
        }

        /// <summary>
        /// Batch-updates panelists from one posted file without a temp folder: the request stream
        /// goes straight into the task store and a ProcessPanelistBatchUpdate task is queued. No
        /// header check runs. The same view comes back in every case, with ImportationId and
        /// FileProcessed set only when a record was created.
        /// </summary>
        [HttpPost]
        [PanelAuthorizationFilter(PanelPermissions.ModifyPanelist)]
        public ActionResult EditMultiplePanelists(HttpPostedFileBase file = null, char separator = ',', int groupId = 0, bool importIntoGroup = false)
        {
            var model = new EditPanelistsModel();

            if (file == null)
            {
                ModelState.AddModelError("", ErrorMessages.FileRequired);
            }
            else if (!ImportHelper.ValidateContentType(file, "csv"))
            {
                ModelState.AddModelError("", ErrorMessages.IncorrectFileFormatForImport);
            }
            else
            {
                try
                {
                    Logger.CreateAccessLog(new BatchImportLog(Session));
                    var filename = System.IO.Path.GetFileName(file.FileName);

                    int importationId = panelService.PanelistImport.CreateImportationResult(Session.PanelId, Session.User.Id, filename, 0, String.Empty, importIntoGroup ? groupId : 0);
                    if (importationId != 0)
                    {
                        string taskName = string.Format("Panelist Batch Update {0}", importationId);
                        model.ImportationId = importationId;
                        var jsonDto = new PanelistImportationDTO { PanelId = Session.PanelId, ImportationId = importationId, UserId = Session.User.Id, Separator = separator };
                        var taskId = panelService.Panel.CreatePanelistImportTask(Session.PanelId, Session.User.Id, taskName, jsonDto, TaskApplication.ProcessPanelistBatchUpdate, DateTime.UtcNow, ScheduleType.ExecuteNow, TaskStatus.Pending);
                        DataContext.Current.Task.CreateTaskFile(taskId, filename, "csv", file.InputStream);
                        DataContext.Current.Task.UpdateTaskStatus(taskId, Session.User.Id, TaskApplication.ProcessPanelistBatchUpdate, TaskStatus.Pending, DateTime.UtcNow);
                        model.FileProcessed = true;
                    }
                }
                catch (ApplicationException ex) when (ex is OutOfLicenseException || ex is PanelistMissingColumnsException || ex is PanelistMissingRequiredFieldsException || ex is DuplicateColumnHeaderException || ex is PanelistNoImportedDataException)
                {
                    ModelState.AddModelError("", ex.Message);
                    // Unlike the Index post, these errors are also written to the error log.
                    Logger.Error(ex);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Report page for one importation. The stored summary is JSON, and a null deserialization
        /// result becomes an empty DTO. Update errors are copied into an EditPanelistsModel, with
        /// the import size used as the updated count.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public ActionResult ImportationReport(int importationId)
        {
            var panelImport = panelService.PanelistImport.GetPanelistImportDetails(importationId);
            var model = panelImport == null ?
                new ImportationReportModel() :
                new ImportationReportModel
                {
                    SummaryDTO = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(panelImport.Summary) ?? new PanelImportSummaryDTO(),
                    ImportationId = importationId,
                    Size = panelImport.Size
                };

            // Null-conditional because SummaryDTO stays null when no importation was found.
            if (model.SummaryDTO?.UpdateErrors != null)
            {
                var panelistModel = new EditPanelistsModel();
                foreach (var error in model.SummaryDTO.UpdateErrors)
                {
                    panelistModel.SetErrorMessage(error.ErrorType, error.Message);
                }
                panelistModel.FileProcessed = true;
                panelistModel.UpdatedPanelists = panelImport.Size;
                model.PanelistModel = panelistModel;
            }

            return View(model);
        }

        /// <summary>
        /// Summary partial. Created and modified times are stored in UTC and converted to the
        /// session time zone. The status text is looked up in the Types resources by enum name, and
        /// the summary's error message is passed through.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public ActionResult _ImportationSummaryReport(int importationId)
        {
            var panelImport = panelService.PanelistImport.GetPanelistImportDetails(importationId);
            var summary = panelImport == null ? new PanelImportSummaryDTO() : JsonConvert.DeserializeObject<PanelImportSummaryDTO>(panelImport.Summary) ?? new PanelImportSummaryDTO();
            var model = panelImport == null ?
                new ImportationReportSummaryModel() :
                new ImportationReportSummaryModel
                {
                    ImportationId = panelImport.Id,
                    ImportedBy = panelImport.CreatedBy,
                    ImportedOn = TimeZoneInfo.ConvertTimeFromUtc(panelImport.CreatedOn, Session.TimeZone),
                    FileName = panelImport.Filename,
                    Group = panelImport.Group,
                    LastModifiedBy = panelImport.ModifiedBy,
                    LastModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(panelImport.ModifiedOn, Session.TimeZone),
                    Size = panelImport.Size,
                    Status = Resources.Types.ResourceManager.GetString(panelImport.Status.ToString()),
                    ErrorMessage = summary.ErrorMessage
                };

            return PartialView("Controls/_ImportationReportSummary", model);
        }


        /// <summary>
        /// Validation page. Users who cannot read PII may open only the imports they created;
        /// anyone else is redirected to the import page for the current panel.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public ActionResult ValidateImport(int importationId)
        {
            var panel = PanelHelpers.GetSessionPanelOrLoadLastModified(panelService, Session);
            var panelImport = panelService.PanelistImport.GetPanelistImportDetails(importationId);

            if (!CanValidateImport(importationId))
                return RedirectToAction("Index", new { id = panel.Id });


            // The access log is written only after the permission check passes.
            Logger.CreateAccessLog(new ValidateImportLog(Session, importationId));
            var model = panel == null ?
                new ValidateImportModel() :
                new ValidateImportModel
                {
                    PanelName = panel.Name,
                    ImportationId = importationId,
                    ImportStatus = panelImport.Status,
                    CanCommit = securityFacade.HasPermission(PanelPermissions.CommitImport, Session.User.Id)
                };

            return View(model);
        }

        /// <summary>
        /// True for users who can read PII, or when the import exists and the session user created
        /// it. A missing import denies users without PII access.
        /// </summary>
        private bool CanValidateImport(int importId)
        {
            var panelImport = panelService.PanelistImport.GetPanelistImportDetails(importId);

            return securityFacade.CanReadPII(Session.User.Id) ||
                (panelImport != null && Session.User.Id == panelImport.CreatedById);
        }

        /// <summary>
        /// Loads the panelist and asks the facade for its duplicates; the sequence is materialized
        /// into an array before the view model is built.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public ActionResult DuplicatePanelistDetails(int panelistId)
        {
            var actualPanelist = panelService.Panelist.GetPanelist(panelistId, true, true);
            var duplicatePanelists = panelService.Panelist.GetDuplicatePanelists(actualPanelist).ToArray();
            var model = new DuplicatePanelistDetailsViewModel(actualPanelist, duplicatePanelists);

            return View(model);
        }

        /// <summary>
        /// Renders a side-by-side comparison. For users without PII access, only the existing
        /// panelist's private fields are replaced by the placeholder; the imported record is shown
        /// as loaded. Attributes come from the imported panelist's panel.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public ActionResult _PanelistsCompare(int importedPanelistId, int existingPanelistId)
        {
            var importedPanelist = panelService.Panelist.GetPanelist(importedPanelistId, true, true);
            var existingPanelist = panelService.Panelist.GetPanelist(existingPanelistId, true, true);
            if (!securityFacade.CanReadPII(Session.User.Id))
                existingPanelist.ObfuscatePrivateInformation(Resources.Labels.SecurePlaceholder);

            var panelAttributes = panelService.PanelAttribute.GetPanelAttributes(importedPanelist.PanelId);
            var model = new PanelistsCompareViewModel(importedPanelist, existingPanelist, panelAttributes);

            return PartialView("Controls/_PanelistsCompare", model);
        }

        /// <summary>
        /// Writes the importation outcome workbook directly into the HTTP response. The Aspose
        /// license is applied on every call before the workbook is built.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public void Export(int importationId)
        {
            try
            {
                var license = new Aspose.Cells.License();
                license.SetLicense("Aspose.Cells.lic");

                var reportGenerator = new ExcelReportExporter(null);
                var workbook = reportGenerator.ExportPanelImportationOutcomeReport(Session.ClientId, importationId, Session.Language, Session.TimeZone);

                workbook.Save(System.Web.HttpContext.Current.Response, "PanelImportationOutcome.xlsx", ContentDisposition.Attachment, new OoxmlSaveOptions(SaveFormat.Xlsx));

                Response.End(); // throws ThreadAbortException; no further processing will occur

            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.End aborts the thread to end the request; catching that exception here
                // keeps it out of the generic handler, so it is not logged as a failure.
                return;
            }
            catch (Exception e)
            {
                // Other failures are logged, then rethrown as ApplicationException carrying only
                // the message, which drops the original type and stack.
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public void ExportValidateImport(int importationId)
        {
            try
            {
                // An id of 0 goes through the generic catch below, so it is logged and rethrown as
                // ApplicationException.
                if (importationId == 0) throw new Exception(ErrorMessages.ExportError);
                var serializer = new JavaScriptSerializer();

                var license = new Aspose.Cells.License();
                license.SetLicense("Aspose.Cells.lic");
                var configuration = configurationFacade.GetUserPageConfiguration(Session.User.Id, 0, UserPageConfigurationType.ImportValidation);
                // Settings are stored per user under key 0; when none exist, defaults for the
                // session panel are used.
                var validation = configuration != null ? (PanelValidationDTO)serializer.Deserialize(configuration.Settings, typeof(PanelValidationDTO)) : new PanelValidationDTO(Session.PanelId);
                Logger.CreateAccessLog(new ExportValidationLog(Session, importationId));
                var reportGenerator = new ExcelReportExporter(null);
                var workbook = reportGenerator.ExportPanelValidationReport(Session.ClientId, importationId, validation, Session.Language, securityFacade.CanReadPII(Session.User.Id), Session.TimeZone);

                workbook.Save(System.Web.HttpContext.Current.Response, "ValidateImportation.xls", ContentDisposition.Attachment, new OoxmlSaveOptions(SaveFormat.Xlsx));

                Response.End(); // throws ThreadAbortException; no further processing will occur

            }
            catch (System.Threading.ThreadAbortException)
            {
                return;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Plain view; SaveGroup creates the group.
        /// </summary>
        public ActionResult AddGroup()
        {
            return View();
        }

        /// <summary>
        /// Queues the commit task, marks this importation Committing, then calls
        /// ResetNonCommittingPanelistImports for the same panel and importation, and logs the
        /// access. Without CommitImport permission it returns success=false and queues nothing.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult CommitImportation(int importationId)
        {
            if (securityFacade.HasPermission(PanelPermissions.CommitImport, Session.User.Id))
            {
                var jsonDto = new PanelistImportationDTO { PanelId = Session.PanelId, ImportationId = importationId, UserId = Session.User.Id };
                var taskName = string.Format("Commit Panelist Importation {0}", importationId);
                this.panelService.Panel.CreatePanelistImportTask(Session.PanelId, Session.User.Id, taskName, jsonDto, TaskApplication.CommitPanelistImportation, DateTime.UtcNow, ScheduleType.ExecuteNow, TaskStatus.Pending);

                this.panelService.PanelistImport.UpdateImportationStatus(Session.PanelId, importationId, ImportStatus.Committing);
                this.panelService.PanelistImport.ResetNonCommittingPanelistImports(Session.PanelId, importationId);
                Logger.CreateAccessLog(new CommitImportLog(Session, importationId));
                return new JsonNetSuccessActionResult("");
            }
            else
                return new JsonNetActionResult(new { success = false });
        }

        /// <summary>
        /// Queues a validation task under a random guid name and sets the importation back to
        /// Pending. Unlike the other task DTOs, this one carries no user id.
        /// </summary>
        public void ReanalyzeImportation(int importationId)
        {
            var jsonDto = new PanelistImportationDTO { PanelId = Session.PanelId, ImportationId = importationId };
            var taskName = Guid.NewGuid().ToString();
            this.panelService.Panel.CreatePanelistImportTask(Session.PanelId, Session.User.Id, taskName, jsonDto, TaskApplication.ValidatePanelistImportation, DateTime.UtcNow, ScheduleType.ExecuteNow, TaskStatus.Pending);
            this.panelService.PanelistImport.UpdateImportationStatus(Session.PanelId, importationId, ImportStatus.Pending);
        }

        /// <summary>
        /// Creates a group in the session panel. A null or empty name throws NameRequired. Every
        /// exception, that one included, is rethrown as ApplicationException with only its message.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult SaveGroup(string name, string description)
        {
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    this.panelService.PanelGroup.CreateGroup(name, description, Session.PanelId, Session.User.Id);
                    return new JsonNetSuccessActionResult("");
                }
                else
                    throw new ApplicationException(ErrorMessages.NameRequired);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        //Data
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetImports(DataTableParamsDTO tableParams)
        {
            // The table parameters go straight to the facade, and results are limited to the
            // session panel.
            return new JsonNetActionResult(panelService.PanelistImport.GetPanelistImports(Session.PanelId, tableParams));
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetGroups()
        {
            // With no panel in session the action returns null, which MVC sends as an empty
            // response.
            if (Session.PanelId == 0) return null;
            return new JsonNetActionResult(this.panelService.PanelGroup.GetGroupsForDropDown(Session.PanelId));
        }

        /// <summary>
        /// Deletes the given imports within the session panel when the user holds DeleteImport. Any
        /// failure is replaced by the generic unexpected-error message, and without the permission
        /// the result is success=false.
        /// </summary>
        public JsonNetActionResult DeleteSelected(int[] ids)
        {
            if (securityFacade.HasPermission(PanelPermissions.DeleteImport, Session.User.Id))
            {
                try
                {
                    panelService.PanelistImport.DeletePanelistImports(Session.PanelId, ids);
                    return new JsonNetSuccessActionResult("");
                }
                catch (Exception)
                {
                    throw new ApplicationException(ErrorMessages.UnexpectedError);
                }
            }
            else
                return new JsonNetActionResult(new { success = false });
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetImportData(int importationId)
        {
            return new JsonNetActionResult(panelService.PanelistImport.GetPanelistImportDetails(importationId));
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetImportedWithoutError(DataTableParamsDTO tableParams, int importationId)
        {
            // Each of these four wrappers pins one status tab and defers to GetImportedPanelists.
            return GetImportedPanelists(PanelistStatus.Valid, tableParams, importationId);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetImportedWithErrors(DataTableParamsDTO tableParams, int importationId)
        {
            return GetImportedPanelists(PanelistStatus.Error, tableParams, importationId);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetFileDuplicates(DataTableParamsDTO tableParams, int importationId)
        {
            return GetImportedPanelists(PanelistStatus.FileDuplicate, tableParams, importationId);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetPanelDuplicates(DataTableParamsDTO tableParams, int importationId)
        {
            return GetImportedPanelists(PanelistStatus.PanelDuplicate, tableParams, importationId);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetImportedPanelists(PanelistStatus status, DataTableParamsDTO tableParams, int importationId)
        {
            // The sort is saved before the query runs, so a failure while saving stops the data
            // from loading.
            SetPanelValidationDTO(tableParams, status);
            return new JsonNetActionResult(panelService.PanelistImport.GetImportedPanelists(importationId, status, tableParams));
        }

        /// <summary>
        /// Saves the user's sort choice for one validation tab, which the validation export later
        /// reads. It runs only for sort requests. Settings that belong to another panel are
        /// replaced by fresh defaults, dropping every tab's sort, before this tab's column and
        /// direction are set. An unlisted status changes nothing but is still written back.
        /// </summary>
        private void SetPanelValidationDTO(DataTableParamsDTO dto, PanelistStatus status)
        {
            if (dto.IsSort)
            {
                var serializer = new JavaScriptSerializer();
                var configuration = configurationFacade.GetUserPageConfiguration(Session.User.Id, 0, UserPageConfigurationType.ImportValidation);
                var validation = configuration != null ? (PanelValidationDTO)serializer.Deserialize(configuration.Settings, typeof(PanelValidationDTO)) : new PanelValidationDTO(Session.PanelId);


                if (validation.PanelId != Session.PanelId)
                    validation = new PanelValidationDTO(Session.PanelId);

                switch (status)
                {
                    case PanelistStatus.Valid:
                        validation.ValidSortColumn = dto.SortColumn;
                        validation.ValidSortAscending = dto.SortAscending;
                        break;
                    case PanelistStatus.Error:
                        validation.ErrorsSortColumn = dto.SortColumn;
                        validation.ErrorsSortAscending = dto.SortAscending;
                        break;
                    case PanelistStatus.FileDuplicate:
                        validation.FileDuplicateSortColumn = dto.SortColumn;
                        validation.FileDuplicateSortAscending = dto.SortAscending;
                        break;
                    case PanelistStatus.PanelDuplicate:
                        validation.PanelDuplicateSortColumn = dto.SortColumn;
                        validation.PanelDuplicateSortAscending = dto.SortAscending;
                        break;
                }

                string json = serializer.Serialize(validation);
                // Stored under the same type, user and key 0 that the reads use.
                configurationFacade.CreateOrUpdateConfiguration(UserPageConfigurationType.ImportValidation, Session.User.Id, 0, null, json);
            }
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult UpdatePanelistResolution(int panelistId, string resolution)
        {
            // The enum is parsed by name and case-sensitively; numeric strings also parse, even
            // when they fall outside the defined values. An unparsable value returns false without
            // calling the facade.
            if (Enum.TryParse(resolution, out PanelistResolution res))
            {
                return new JsonNetActionResult(panelService.Panelist.UpdatePanelistResolution(panelistId, res, Session.User.Id));
            }

            return new JsonNetActionResult(false);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult UpdatePanelistsResolution(int[] panelistIds, string resolution)
        {
            // Same parsing as the single-panelist action; all listed ids receive the same
            // resolution.
            if (Enum.TryParse(resolution, out PanelistResolution res))
            {
                return new JsonNetActionResult(panelService.Panelist.UpdatePanelistsResolution(panelistIds, res, Session.User.Id));
            }

            return new JsonNetActionResult(false);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult UpdateAllPanelistsResolution(string status, string resolution, int importationId)
        {
            // Every "All" is removed from the resolution before parsing, so a value of the form
            // XAll parses as X. Both strings must parse, or the result is false. This overload
            // updates by importation and status rather than by ids.
            if (Enum.TryParse(resolution.Replace("All", string.Empty), out PanelistResolution res) &&
                Enum.TryParse(status, out PanelistStatus stat))
            {
                return new JsonNetActionResult(panelService.Panelist.UpdatePanelistsResolution(importationId, stat, res, Session.User.Id));
            }

            return new JsonNetActionResult(false);
        }

        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult GetErrorsTooltip(int panelistId)
        {
            var panelist = this.panelService.Panelist.GetPanelist(panelistId, false, true);
            // Error types map to ErrorMessages resources by enum name; a missing resource gives
            // null, which string.Join renders as empty.
            var errorMessages = this.panelService.PanelistImport.GetPanelistImportErrors(panelistId).Select(x => x.ErrorType).Select(x => ErrorMessages.ResourceManager.GetString(x.ToString())).ToList();

            //If panelist is duplicated, add link to see more details
            if (panelist.Status == PanelistStatus.FileDuplicate || panelist.Status == PanelistStatus.PanelDuplicate)
            {
                // The span carries the panelist id in data-panelistid, and its label comes from
                // the Labels resources.
                errorMessages.Add(string.Format("<span class='moreDetails' data-panelistid='{0}'>{1}</span>", panelistId, Resources.Labels.MoreDetails));
            }
            // The messages are joined with HTML line breaks, so the result is HTML rather than
            // plain text.
            return new JsonNetActionResult(string.Join("<br>", errorMessages));
        }

        /// <summary>
        /// Same data and masking as _PanelistsCompare, but the partial is rendered to a string and
        /// returned inside JSON.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ImportPanelist)]
        public JsonNetActionResult LoadPanelistsCompare(int importedPanelistId, int existingPanelistId)
        {
            var importedPanelist = panelService.Panelist.GetPanelist(importedPanelistId, true, true);
            var existingPanelist = panelService.Panelist.GetPanelist(existingPanelistId, true, true);
            if (!securityFacade.CanReadPII(Session.User.Id))
                existingPanelist.ObfuscatePrivateInformation(Resources.Labels.SecurePlaceholder);

            var panelAttributes = panelService.PanelAttribute.GetPanelAttributes(importedPanelist.PanelId);
            var content = AjaxHelpers.RenderRazorViewToString(ControllerContext, "Controls/_PanelistsCompare", new PanelistsCompareViewModel(importedPanelist, existingPanelist, panelAttributes));
            return new JsonNetActionResult(content);
        }
    }
}
