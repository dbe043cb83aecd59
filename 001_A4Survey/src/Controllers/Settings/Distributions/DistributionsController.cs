/*
 * Serves the settings screens for survey distribution: recipient distribution lists, an exclusion
 * list of emails and phones with custom fields and CSV import and export, incoming mailboxes,
 * outgoing email servers and outgoing SMS accounts. Each area follows one pattern. A page action
 * builds a model that carries the user's modify permission. A GET editor loads a record by id, or
 * an empty model for id 0. A POST editor validates, creates when Id is 0 or updates otherwise, and
 * sets ViewBag.CloseDialog on success, while JSON actions feed grids and bulk deletes. Test
 * actions build a connection config from posted fields or a stored record, try it, and record the
 * outcome for saved records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evsano.API.DTO;
using System.Web.Mvc;
using System.Drawing;
using Newtonsoft.Json;
using Evsano.Data;
using Evsano.API.Security;
using A4Survey.Filters;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Utilities;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.Email;
using Torrira.Util;
using Evsano.Model.EvsanoDatabase;
using Evsano.API.Enums.Client;
using A4Survey.Areas.Settings.Models;
using Evsano.API.Survey;
using Evsano.Model.ClientDatabase;
using ClientHelper = Torrira.Util.ClientHelper;
using A4Survey.Areas.Admin.Models;
using System.IO;
using Torrira.Diagnostic;
using Resources;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Torrira.EmailManagement.Business;
using Torrira.EmailManagement.Business.Protocols.EmailClient;
using Torrira.SAT.BLL.SMS;
using Evsano.API.Enums;

namespace A4Survey.Controllers.Settings.Distributions
{
    /// <summary>
    /// Distribution list and exclusion data goes through DataContext.Current, while mailbox and SMS
    /// configurations go through DataContext.System with Session.ClientId passed on each call, so
    /// every configuration read and write is scoped to the session's client.
    /// </summary>
    public class DistributionsController : Controller
    {
        #region Distribution Lists

        [FeatureFilter(Features.ViewDistributionLists)]
        public ActionResult Index()
        {
            // CanModify is computed here so the view can hide or disable editing for users who may
            // only view lists; the POST actions enforce the same feature through their filters.
            DistributionListsModel model = new DistributionListsModel
            {
                CanModify = DataContext.Current.Security.HasPermission(Features.ModifyDistributionLists, Session.User.Id)
            };

            return View(model);
        }

        public ActionResult EditDistributionList(int listId = 0)
        {
            DistributionListModel model;
            // A listId of 0, which is also the default when the query string omits it, means a new
            // list, so the empty model below is rendered for creation.
            if (listId != 0)
            {
                var list = DataContext.Current.Distribute.GetRecipientList(listId);

                DateTime? createdOn = null;
                DateTime? lastModifiedOn = null;

                // The stored dates are converted from UTC into the session's time zone for
                // display; a missing date stays null rather than becoming a default value.
                if (list.CreationDate.HasValue)
                {
                    createdOn = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(list.CreationDate), Session.TimeZone);
                }

                if (list.ModificationDate.HasValue)
                {
                    lastModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(list.ModificationDate), Session.TimeZone);
                }

                model = new DistributionListModel
                {
                    Id = list.Id,
                    Name = list.Name,
                    RecipientsList = list.Recipients.Select(r => r.Email).ToArray(),
                    CreatedOn = createdOn,
                    LastModifiedOn = lastModifiedOn
                };

                // Creator and modifier ids are turned into user names for display and are left
                // null when the list has no recorded user.
                if (list.CreatedBy != null)
                {
                    model.CreatedBy = DataContext.Current.User.GetUserName(list.CreatedBy.Value);
                }

                if (list.ModifiedBy != null)
                {
                    model.LastModifiedBy = DataContext.Current.User.GetUserName(list.ModifiedBy.Value);
                }

            }
            else
            {
                model = new DistributionListModel();
            }

            return View(model);
        }

        [FeatureFilter(Features.ModifyDistributionLists)]
        [HttpPost]
        public ActionResult EditDistributionList(DistributionListModel model)
        {
            // On validation failure the posted model is returned as-is, so the user keeps what
            // they typed.
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            try
            {
                // Id 0 marks a new list; any other id updates that list, and the current user is
                // recorded as creator or modifier.
                if (model.Id == 0)
                {
                    DataContext.Current.Distribute.CreateDistributionList(model.Name, model.RecipientsList, Session.User.Id);
                }
                else
                {
                    DataContext.Current.Distribute.UpdateDistributionList(model.Id, model.Name, model.RecipientsList, Session.User.Id);
                }

                // CloseDialog tells the view that the save succeeded and the dialog can close;
                // when an exception below is caught it stays unset and the same view shows the
                // error.
                ViewBag.CloseDialog = true;
            }
            catch (ItemAlreadyExistsException)
            {
                // A duplicate list name is reported on the Name field, while an invalid address is
                // reported on Recipients with the exception's own message.
                ModelState.AddModelError("Name", ErrorMessages.DuplicateName);
            }
            catch (InvalidEmailException exc)
            {
                ModelState.AddModelError("Recipients", exc.Message);
            }

            return View(model);
        }

        public JsonNetActionResult GetDistributionLists(DataTableParamsDTO tableParams)
        {
            // Paging, sorting and filtering come from the grid's table parameters and are passed
            // through unchanged.
            var result = DataContext.Current.Distribute.GetDistributionLists(tableParams);
            return new JsonNetActionResult(result);
        }

        [FeatureFilter(Features.ModifyDistributionLists)]
        public JsonNetActionResult DeleteDistributionLists(int[] listIds)
        {
            try
            {
                // All ids are handed over in one call; any failure is logged and rethrown as an
                // ApplicationException that keeps only the original message.
                DataContext.Current.Distribute.DeleteRecipientLists(listIds);
                return new JsonNetActionResult(new { status = true });
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }
        }

        #endregion

        #region Exclusions

        [FeatureFilter(Features.ManageExclusionList)]
        public ActionResult Exclusions()
        {
            // The custom field definitions are loaded with the page so the grid can show the
            // client-defined exclusion columns.
            var model = new ExclusionsModel
            {
                CustomFields = DataContext.Current.Distribute.GetExclusionsCustomFields(),
                CanModifyExclusions = DataContext.Current.Security.HasPermission(Features.ManageExclusionList, Session.User.Id)
            };
            return View(model);
        }

        public ActionResult EditExclusion(int id = 0)
        {
            ExclusionModel model = null;
            // Custom fields are loaded for both the new and the edit case, because the editor
            // shows inputs for them either way.
            var customFields = DataContext.Current.Distribute.GetExclusionsCustomFields();

            if (id > 0)
            {
                model = new ExclusionModel(DataContext.Current.Distribute.GetExclusion(id), customFields);
                // A survey name is looked up only when the exclusion is tied to a survey, meaning
                // SurveyId is above 0.
                if (model.SurveyId > 0)
                {
                    model.SurveyName = DataContext.Current.Survey.GetSurveyName(model.SurveyId);
                }
            }
            else
            {
                // A new exclusion gets the custom field definitions and default values for
                // everything else.
                model = new ExclusionModel { CustomFields = customFields.ToArray() };
            }

            return View(model);
        }

        [HttpPost]
        [FeatureFilter(Features.ManageExclusionList)]
        public ActionResult EditExclusion(ExclusionListItemDTO item)
        {
            // At least one contact method is required; when both are empty a single model-level
            // error is added and neither format check runs.
            if (string.IsNullOrEmpty(item.Email) && string.IsNullOrEmpty(item.Phone))
            {
                ModelState.AddModelError(string.Empty, ErrorMessages.ContactInfoRequired);
            }
            else
            {
                // Each contact value that is present is format-checked on its own, so a valid
                // email with a bad phone still fails, on the Phone field.
                if (!string.IsNullOrEmpty(item.Email) && !Validator.ValidateEmail(item.Email, false))
                {
                    ModelState.AddModelError("Email", ErrorMessages.InvalidEmail);
                }
                if (!string.IsNullOrEmpty(item.Phone) && !Validator.ValidatePhone(item.Phone))
                {
                    ModelState.AddModelError("Phone", ErrorMessages.InvalidPhone);
                }
            }

            if (ModelState.IsValid)
            {
                // For a new exclusion, a missing survey id or a blank survey name both reset the
                // survey to 0, so a stale id left over from a cleared survey picker is not saved.
                if (item.Id == 0)
                {
                    if (!item.SurveyId.HasValue || string.IsNullOrWhiteSpace(item.SurveyName))
                    {
                        item.SurveyId = 0;
                    }
                }

                try
                {
                    if (item.Id > 0)
                    {
                        DataContext.Current.Distribute.UpdateExclusion(item, Session.User.Id);
                    }
                    else
                    {
                        DataContext.Current.Distribute.AddExclusion(item, Session.User.Id);
                    }

                    ViewBag.CloseDialog = true;
                }
                catch (ItemAlreadyExistsException exc)
                {
                    // The exception names the field that clashed, so the error is attached to that
                    // field in the form.
                    ModelState.AddModelError(exc.ItemName, exc.Message);
                }
            }

            // The view is rebuilt from the posted item with freshly loaded custom fields, on
            // success and on failure alike, so the custom field inputs are always present.
            return View("EditExclusion", new ExclusionModel(item, DataContext.Current.Distribute.GetExclusionsCustomFields()));
        }

        public ActionResult CustomFields()
        {
            // Passing false to the custom field lookup gives the editor a list that can differ
            // from the default call used by the other screens.
            var model = DataContext.Current.Distribute.GetExclusionsCustomFields(false);
            return View(model);
        }

        [HttpPost]
        [FeatureFilter(Features.ManageExclusionList)]
        public ActionResult CustomFields(ExclusionListCustomFieldDTO[] model)
        {
            // A custom field may be left unnamed only while it is disabled; every enabled field
            // needs a name.
            foreach (var customField in model)
            {
                if (customField.Enabled && string.IsNullOrWhiteSpace(customField.Name))
                {
                    // The key follows MVC array binding, so the error appears on the element whose
                    // index is ColumnNumber minus 1; for example, ColumnNumber 3 yields
                    // "[2].Name".
                    ModelState.AddModelError(string.Format("[{0}].Name", customField.ColumnNumber - 1), ErrorMessages.NameRequired);
                }
            }

            if (ModelState.IsValid)
            {
                DataContext.Current.Distribute.SaveCustomFields(model);
                // On success the dialog closes and the parent page is told to refresh, since the
                // exclusion grid's columns come from these fields.
                ViewBag.CloseDialog = ViewBag.RefreshParent = true;
            }

            return View("CustomFields", model);
        }

        public JsonNetActionResult ExportExclusions(string tableParams)
        {
            // The grid parameters arrive as a JSON string and are deserialized here so the export
            // uses the grid's current filters and sort.
            DataTableParamsDTO dtParams = JsonConvert.DeserializeObject<DataTableParamsDTO>(tableParams);

            // Paging is reset to start at row 0 with a page length of ExportFileBatchSize (default
            // 50000), so the export covers at most that many rows.
            dtParams.PageStart = 0;
            dtParams.PageLength = ConfigManager.ApplicationConfig.GetInt("ExportFileBatchSize", 50000);

            var exclusions = DataContext.Current.Distribute.GetExclusions(dtParams);

            string tempFolder = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            string fileName = "ExclusionList.csv";

            // The CSV is written to the configured temp folder under a fixed name, and
            // FileMode.Create overwrites any earlier export there.
            using (var fs = new FileStream(tempFolder + @"\" + fileName, FileMode.Create))
            using (var sw = new StreamWriter(fs))
            {
                CsvHelper.GenerateCSV(exclusions.TData, sw);
            }

            // Only the file name is returned; the client then calls GetExclusionsFile with it to
            // download the content.
            return new JsonNetActionResult(fileName);
        }

        public void GetExclusionsFile(string filename)
        {
            Response.ContentType = "text/csv";
            Response.AppendHeader("Content-Disposition", "attachment; filename=ExclusionList.csv");
            // Path.GetFileName strips any directory part from the requested name before the file
            // is read. The response headers are set first and always name the download
            // ExclusionList.csv.
            ExportHelper.GetFile(Path.GetFileName(filename), Response);
        }

        #region Import

        public ActionResult ImportExclusions()
        {
            return View();
        }

        [HttpPost]
        [FeatureFilter(Features.ManageExclusionList)]
        public ActionResult ImportExclusions(ImportExclusionListEmailModel model)
        {
            // A missing upload and an empty upload are both treated as no file and reported on the
            // File field.
            if (model.File != null && model.File.ContentLength > 0)
            {
                StreamReader reader = new StreamReader(model.File.InputStream);
                // Rows are parsed as comma-separated values into exclusion items and imported in a
                // single call, attributed to the current user.
                var items = CsvHelper.ParseCSV<ExclusionListItemDTO>(reader, ',');

                DataContext.Current.Distribute.ImportExclusions(items, Session.User.Id);

                ViewBag.CloseDialog = true;
            }
            else
            {
                ModelState.AddModelError("File", ErrorMessages.FileRequired);
            }

            return View();
        }

        #endregion

        public JsonNetActionResult GetCustomFields()
        {
            var result = DataContext.Current.Distribute.GetExclusionsCustomFields();
            return new JsonNetActionResult(result);
        }

        /// <summary>
        /// This grid feed returns a grid-specific result type, whereas GetDistributionLists returns
        /// a plain JSON result.
        /// </summary>
        public JsonNetGridActionResult GetExclusions(DataTableParamsDTO tableParams)
        {
            var result = DataContext.Current.Distribute.GetExclusions(tableParams);
            return new JsonNetGridActionResult(result);
        }

        [FeatureFilter(Features.ManageExclusionList)]
        public JsonNetActionResult DeleteExclusions(int[] itemIds)
        {
            // Each id is deleted by its own call, so an exception on one id ends the loop and the
            // later ids are not attempted.
            foreach (var itemID in itemIds)
            {
                DataContext.Current.Distribute.DeleteExclusion(itemID);
            }

            return new JsonNetActionResult(new { status = true });
        }

        [FeatureFilter(Features.ManageExclusionList)]
        public JsonNetActionResult UpdateExclusionsState(int[] itemIds, bool active)
        {
            // Each id gets its own call to set active or inactive, so one request can enable or
            // disable many exclusions.
            foreach (var itemId in itemIds)
            {
                DataContext.Current.Distribute.UpdateExclustionState(itemId, active);
            }

            return new JsonNetActionResult(new { status = true });
        }

        #endregion

        #region Incoming

        [FeatureFilter(Features.ViewDistributionConfiguration)]
        public ActionResult Incoming()
        {
            // Viewing needs ViewDistributionConfiguration, and the flag tells the view whether the
            // user also holds the modify feature.
            var model = new IncomingModel { CanModifyIncoming = DataContext.Current.Security.HasPermission(Features.ModifyDistributionConfiguration, Session.User.Id) };

            return View(model);
        }

        public ActionResult IncomingMailEditor(int id = 0)
        {
            // Id 0 passes a null mailbox to the editor model, which then represents a new mailbox;
            // the lookup is also limited to the session's client.
            var model = id != 0 ? DataContext.System.GetIncomingMailbox(id, clientId: Session.ClientId) : null;

            return View(new IncomingMailEditorModel(model));
        }

        [HttpPost]
        [FeatureFilter(Features.ModifyDistributionConfiguration)]
        public ActionResult IncomingMailEditor(IncomingMailEditorModel model)
        {
            // The model's own checks add their errors to ModelState before IsValid is read, so
            // they block the save along with the attribute checks.
            model.ValidateModel(ModelState);

            try
            {
                if (ModelState.IsValid)
                {
                    if (model.Id == 0)
                    {
                        // New mailboxes are created for the session's client, and updates also
                        // pass the client id with the mailbox id.
                        DataContext.System.CreateIncomingMailbox(Session.ClientId, model.Inbox, model.ServerAddress, model.ServerPort,
                            model.Protocol, model.Active, model.Username, model.Password, model.UseSSL);
                    }
                    else
                    {
                        DataContext.System.UpdateIncomingMailbox(model.Id, Session.ClientId, model.Inbox, model.ServerAddress,
                            model.ServerPort, model.Protocol, model.Active, model.Username, model.Password, model.UseSSL);
                    }

                    ViewBag.CloseDialog = true;
                }
            }
            catch (ApplicationException exc)
            {
                // Any ApplicationException from the data layer is shown on the Inbox field and
                // keeps the dialog open.
                ModelState.AddModelError("Inbox", exc.Message);
            }

            return View(model);
        }

        public JsonNetGridActionResult GetIncomingMailConfigurations(DataTableParamsDTO tableParams)
        {
            var result = DataContext.System.GetIncomingMailConfigs(tableParams, Session.ClientId);
            return new JsonNetGridActionResult(result);
        }

        [FeatureFilter(Features.ModifyDistributionConfiguration)]
        public JsonNetActionResult DeleteIncoming(int[] itemIds)
        {
            try
            {
                // Each delete is scoped to the session's client, and any failure is logged and
                // rethrown as an ApplicationException carrying only the message.
                foreach (var itemID in itemIds)
                {
                    DataContext.System.DeleteIncoming(itemID, Session.ClientId);
                }

                return new JsonNetActionResult(new { status = true });
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// The connection is tested either from values typed in the editor or from a saved mailbox.
        /// The JSON response always has a connection flag and a message; when no configuration can
        /// be built, the flag is false and the message says the configuration is missing.
        /// </summary>
        public JsonNetActionResult TestIncomingConnection(int id, string protocol, string address, int port, string username, string password, bool useSSL = false)
        {
            IncomingMailConfiguration config = null;
            Protocol protocolEnum = 0;
            Enum.TryParse(protocol, out protocolEnum);

            string connectionMessage = ErrorMessages.IncomingEmailConfigMissing;
            bool connectionSuccess = false;

            // Posted values are used only when the protocol parses, the port is positive, and both
            // address and username are given; otherwise a saved mailbox id is the fallback.
            if (Enum.TryParse(protocol, out protocolEnum) && port > 0 && !string.IsNullOrEmpty(address)
                && !string.IsNullOrEmpty(username))
            {
                // use parameters
                config = new IncomingMailConfiguration
                {
                    ServerAddress = address,
                    ServerPort = port,
                    Username = username.Trim(),
                    Password = password?.Trim(),
                    UseSSL = useSSL
                };

                // An empty password on a saved mailbox means the stored password should be used,
                // so testing an existing mailbox does not require typing it again.
                if (string.IsNullOrEmpty(password) && id > 0)
                {
                    var m = DataContext.System.GetIncomingMailbox(id, clientId: Session.ClientId);
                    config.Password = m.Password;
                }
            }
            else if (id > 0)
            {
                config = DataContext.System.GetIncomingMailbox(id, clientId: Session.ClientId);
            }

            if (config != null)
            {
                ClientHelper c;
                // The helper is chosen from the protocol parsed from the request, even when config
                // came from the saved mailbox: IMAP uses ImapHelper and any other value uses
                // Pop3Helper.
                if (protocolEnum != Protocol.IMAP)
                {
                    c = new Pop3Helper(config.ServerAddress, config.ServerPort, config.Username, config.Password, config.UseSSL);
                }
                else
                {
                    c = new ImapHelper(config.ServerAddress, config.ServerPort, config.Username, config.Password, config.UseSSL);
                }

                connectionSuccess = c.TestConnection();

                connectionMessage = connectionSuccess ? InlineTexts.ConnectionSuccessful : InlineTexts.ConnectionFailed;

                // The result of the test is saved as the mailbox's last connection state only for
                // saved mailboxes, meaning id above 0.
                if (id > 0)
                {
                    DataContext.System.UpdateIncomingMailboxLastConnection(id, connectionSuccess);
                }
            }

            return new JsonNetActionResult(new { connection = connectionSuccess, message = connectionMessage });
        }

        #endregion

        #region Outgoing

        [FeatureFilter(Features.ViewDistributionConfiguration)]
        public ActionResult Outgoing()
        {
            var model = new OutgoingModel { CanModifyOutgoing = DataContext.Current.Security.HasPermission(Features.ModifyDistributionConfiguration, Session.User.Id) };

            return View(model);
        }

        public ActionResult OutgoingMailEditor(int id = 0)
        {
            // As with incoming mailboxes, id 0 produces an editor model for a new outgoing server.
            var model = id != 0 ? DataContext.System.GetOutgoingMailbox(id, clientId: Session.ClientId) : null;

            return View(new OutgoingMailEditorModel(model));
        }

        [HttpPost]
        [FeatureFilter(Features.ModifyDistributionConfiguration)]
        public ActionResult OutgoingMailEditor(OutgoingMailEditorModel model, string submit)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // Saving changes to the DefaultConfiguration flag takes two steps. Save with
                    // an unchanged flag, or Confirm, persists the changes. Save with a changed
                    // flag shows the confirmation view first. Any other submit value re-renders
                    // the editor without saving.
                    if (submit == Labels.Confirm || (submit == Labels.Save && model.DefaultConfiguration == model.PreviousDefaultConfiguration))
                    {
                        if (model.Id == 0)
                        {
                            // Create and update pass the same settings, including the Azure
                            // tenant, the sender addresses, the AWS region and the default flag.
                            DataContext.System.CreateOutgoingMailbox(Session.ClientId, model.ServerType, model.ServerAddress, model.ServerPort, model.Active,
                                model.Username, model.Password, model.UseSSL, model.DisplayName, model.TenantID, model.SenderEmailAddresses, model.Region, model.DefaultConfiguration);
                        }
                        else
                        {
                            DataContext.System.UpdateOutgoingMailbox(model.Id, Session.ClientId, model.ServerType, model.ServerAddress, model.ServerPort, model.Active,
                                model.Username, model.Password, model.UseSSL, model.DisplayName, model.TenantID, model.SenderEmailAddresses, model.Region, model.DefaultConfiguration);
                        }

                        ViewBag.CloseDialog = true;
                    }
                    else
                    {
                        if (submit == Labels.Save)
                        {
                            return View("OutgoingMailEditorConfirmation", model);
                        }

                        return View(model);
                    }
                }
            }
            catch (ApplicationException exc)
            {
                // Data layer errors are shown on the Active field.
                ModelState.AddModelError("Active", exc.Message);
            }

            return View(model);
        }

        public JsonNetActionResult GetAwsRegionsForAutocomplete()
        {
            // Each AWS region name is used as both the value and the display text of an
            // autocomplete entry.
            var regions = DataContext.Aws.GetRegions().Select(region => new SelectListItem
            {
                Value = region,
                Text = region
            });

            return new JsonNetActionResult(regions);
        }

        public JsonNetGridActionResult GetOutgoingMailConfigurations(DataTableParamsDTO tableParams)
        {
            var result = DataContext.System.GetOutgoingMailConfigs(tableParams, Session.ClientId);
            return new JsonNetGridActionResult(result);
        }

        [FeatureFilter(Features.ModifyDistributionConfiguration)]
        public JsonNetActionResult DeleteOutgoing(int[] itemIds)
        {
            try
            {
                foreach (var itemID in itemIds)
                {
                    // Each delete is scoped to the session's client; failures are logged and
                    // rethrown with the message only.
                    DataContext.System.DeleteOutgoingMailbox(itemID, Session.ClientId);
                }

                return new JsonNetActionResult(new { status = true });
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// The server type string is parsed into OutgoingServerType, and if parsing fails the value
        /// stays 0. After a successful connection the action can also send a "Test" email, and the
        /// outcome is returned as a connection flag and a message.
        /// </summary>
        public JsonNetActionResult TestOutgoingConnection(int id, string serverType, string address, int? port, string username, string password, string from, string to, bool useSSL = false, string region = null)
        {
            OutgoingMailConfiguration config = null;
            OutgoingServerType serverTypeEnum = 0;
            Enum.TryParse(serverType, out serverTypeEnum);

            string connectionMessage = ErrorMessages.OutgoingEmailConfigMissing;
            bool connectionSuccess = false;

            // Posted values are used when either an address or a username is supplied; with
            // neither, a saved server is loaded by id.
            if (!string.IsNullOrEmpty(address) || !string.IsNullOrEmpty(username))
            {
                // use parameters
                config = new OutgoingMailConfiguration
                {
                    ServerAddress = address,
                    ServerType = (byte)serverTypeEnum,
                    ServerPort = port,
                    Username = username.Trim(),
                    Password = password.Trim(),
                    UseSSL = useSSL
                };

                // A password made only of whitespace, such as " ", on a saved server means the
                // stored password should be used. It trims to empty, so config.Password is
                // replaced with the stored value, or null if no mailbox is found.
                if (password.Length > 0 && password.Trim().Length == 0 && id > 0)
                {
                    var m = DataContext.System.GetOutgoingMailbox(id, clientId: Session.ClientId);
                    config.Password = m?.Password;
                }

                // For Amazon SES the posted region is attached as the SES-specific configuration.
                if (serverTypeEnum == OutgoingServerType.AmazonSES && !string.IsNullOrEmpty(region))
                {
                    config.AmazonSesOutgoingMailConfiguration = new AmazonSesOutgoingMailConfiguration { Region = region };
                }
                else if (serverTypeEnum == OutgoingServerType.SMTP && id > 0)
                {
                    config = DataContext.System.GetOutgoingMailbox(id, clientId: Session.ClientId);
                }
            }
            else if (id > 0)
            {
                config = DataContext.System.GetOutgoingMailbox(id, clientId: Session.ClientId);
            }

            if (config != null)
            {
                string errorMessage = "";
                // The factory picks the sender implementation from the configuration; when
                // TestConnection fails, the sender's last server response becomes the error text.
                ISendEmails emailSender = EmailClientFactory.CreateEmailSender(config);
                connectionSuccess = emailSender.TestConnection();
                if (!connectionSuccess)
                {
                    errorMessage = emailSender.LastMessageResponse;
                }
                else if (serverTypeEnum == OutgoingServerType.SMTP && !string.IsNullOrWhiteSpace(to))
                {
                    var emailMessage = new TorriraEmailMessage(new TorriraEmailMessageHeader(config.SenderEmailAddresses.First(), "", new List<string>(), to.Trim(), "", null, null, null),
                        new TorriraEmailMessageContent("Test", "Test", "Test"));

                    try
                    {
                        emailSender.SendEmail(emailMessage);
                    }
                    catch (Exception e)
                    {
                        errorMessage = $"{e.GetType().Name} {e.Message}";
                        connectionSuccess = false;
                    }
                }
                else if (!string.IsNullOrEmpty(to) && !string.IsNullOrEmpty(from))
                {
                    var emailMessage = new TorriraEmailMessage(new TorriraEmailMessageHeader(from, "", new List<string>(), to, "", null, null, null), new TorriraEmailMessageContent("Test", "Test", "Test"));
                    try
                    {
                        emailSender.SendEmail(emailMessage);
                    }
                    catch (Exception e)
                    {
                        errorMessage = $"{e.GetType().Name} {e.Message}";
                        connectionSuccess = false;
                    }
                }

                // A failure message is the generic failed text followed by the captured detail,
                // which may be empty.
                connectionMessage = connectionSuccess ? InlineTexts.ConnectionSuccessful : $"{InlineTexts.ConnectionFailed} {errorMessage}";

                // Only saved servers, meaning id above 0, get their last connection state updated.
                if (id > 0)
                {
                    DataContext.System.UpdateOutgoingMailboxLastConnection(id, connectionSuccess);
                }
            }

            return new JsonNetActionResult(new { connection = connectionSuccess, message = connectionMessage });
        }
        #endregion 

        #region OutgoingSMS

        /// <summary>
        /// The SMS pages also need the SMS license feature, and they reuse OutgoingModel for the
        /// permission flag.
        /// </summary>
        [FeatureFilter(Features.ViewDistributionConfiguration)]
        [LicenseFeatureFilter(FeatureType.SMS)]
        public ActionResult OutgoingSMS()
        {
            var model = new OutgoingModel { CanModifyOutgoing = DataContext.Current.Security.HasPermission(Features.ModifyDistributionConfiguration, Session.User.Id) };

            return View(model);
        }

        [LicenseFeatureFilter(FeatureType.SMS)]
        public ActionResult OutgoingSMSEditor(int id = 0)
        {
            var model = id != 0 ? DataContext.System.GetOutgoingSMS(id, clientId: Session.ClientId) : null;
            // The client record is loaded alongside the SMS configuration because the editor model
            // is built from both.
            var client = DataContext.System.GetClient(Session.ClientId, true);

            return View(new OutgoingSMSEditorModel(model, client));
        }

        [HttpPost]
        [FeatureFilter(Features.ModifyDistributionConfiguration)]
        public ActionResult OutgoingSMSEditor(OutgoingSMSEditorModel model)
        {
            try
            {
                // Model checks run inside the try block, so an ApplicationException thrown by
                // validation is also reported on the Name field.
                model.ValidateModel(ModelState);
                if (ModelState.IsValid)
                {
                    // The help reply is stored as JSON keyed by SMSReplyMessageType.Help, for
                    // example {"Help": "..."}, and as an empty string when no help text is
                    // entered.
                    string helpMessage = string.IsNullOrEmpty(model.HelpMessage) ? string.Empty : JsonConvert.SerializeObject(new Dictionary<SMSReplyMessageType, string> { { SMSReplyMessageType.Help, model.HelpMessage } });
                    if (model.Id == 0)
                    {
                        // Create and update pass the same values; the test number is saved so a
                        // later connection test of the saved account can use it.
                        DataContext.System.CreateOutgoingSMS(Session.ClientId, model.Number, model.Name, model.AccountType,
                            model.AuthId, model.AuthToken, model.Active, helpMessage, model.TestToNumber);
                    }
                    else
                    {
                        DataContext.System.UpdateOutgoingSMS(model.Id, Session.ClientId, model.Number, model.Name, model.AccountType, model.AuthId,
                            model.AuthToken, model.Active, helpMessage, model.TestToNumber);
                    }

                    ViewBag.CloseDialog = true;
                }
            }
            catch (ApplicationException exc)
            {
                ModelState.AddModelError("Name", exc.Message);
            }

            return View(model);
        }

        public JsonNetGridActionResult GetOutgoingSMSConfigurations(DataTableParamsDTO tableParams)
        {
            var result = DataContext.System.GetOutgoingSMSConfigs(tableParams, Session.ClientId);
            return new JsonNetGridActionResult(result);
        }

        [LicenseFeatureFilter(FeatureType.SMS)]
        [FeatureFilter(Features.ModifyDistributionConfiguration)]
        public JsonNetActionResult DeleteOutgoingSMS(int[] itemIds)
        {
            try
            {
                foreach (var itemID in itemIds)
                {
                    DataContext.System.DeleteOutgoingSMS(itemID, Session.ClientId);
                }

                return new JsonNetActionResult(new { status = true });
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Testing a saved account loads its stored credentials and test number and overrides the
        /// posted arguments. A new account is tested with the posted arguments as given.
        /// </summary>
        public JsonNetActionResult TestOutgoingSMSConnection(int id, string fromPhone, string toPhone, string name, string authId, string authToken, SMSProviderType accountType = SMSProviderType.Twilio, TestConnectionActionTypes testConnectionType = TestConnectionActionTypes.New)
        {
            bool connectionSuccess = false;
            string errorMessage = string.Empty;
            if (testConnectionType == TestConnectionActionTypes.Existing)
            {
                var outgoingSMSData = DataContext.System.GetOutgoingSMS(id, clientId: Session.ClientId);

                // If the saved account is not found, the posted values are kept.
                if (outgoingSMSData != null)
                {
                    fromPhone = outgoingSMSData.Number;
                    name = outgoingSMSData.Name;
                    authId = outgoingSMSData.AuthenticationId?.Trim();
                    authToken = outgoingSMSData.AuthenticationToken.Trim();
                    accountType = outgoingSMSData.AccountType;
                    toPhone = outgoingSMSData.TestToNumber;
                }
                // Without a test number the action returns ShowModalPopupView, so the client can
                // ask for a number before testing; nothing is recorded in this case.
                if (string.IsNullOrWhiteSpace(toPhone))
                {
                    return new JsonNetActionResult(new { connection = connectionSuccess, action = TestConnectionActionTypes.ShowModalPopupView, description = "" });
                }
            }
            // Each provider needs different credentials. Twilio needs the sender number, auth id
            // and token. Mailjet needs only the token. The SMS hub needs a name, auth id and
            // token. If a required value is missing, no test runs and the result stays false.
            switch (accountType)
            {
                case SMSProviderType.Twilio:
                    if (!string.IsNullOrEmpty(fromPhone) && !string.IsNullOrEmpty(authId) && !string.IsNullOrEmpty(authToken))
                    {
                        var twilio = new TwilioSenderService(string.Empty, 0, 0, 0);
                        twilio.InitializeSenderService(fromPhone, authId, authToken);
                        connectionSuccess = twilio.TestConnection(toPhone, out errorMessage);
                    }
                    break;
                // Mailjet shares its branch with default, so any provider value not listed here is
                // tested as Mailjet.
                case SMSProviderType.Mailjet:
                default:
                    if (!string.IsNullOrEmpty(authToken))
                    {
                        var mailjet = new MailjetSenderService();
                        mailjet.InitializeSenderService("", authToken);
                        connectionSuccess = mailjet.TestConnection(toPhone, out errorMessage);
                    }
                    break;
                case SMSProviderType.TorriraSmsHub:
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(authId) && !string.IsNullOrEmpty(authToken))
                    {
                        var smsHubSender = new TorriraSmsHubSenderService(DataContext.Current.TorriraSmsHubFacade);
                        smsHubSender.InitializeSenderService(name, authId, authToken);
                        connectionSuccess = smsHubSender.TestConnection(toPhone, out errorMessage);
                    }
                    break;
            }

            // On failure the message puts the provider's error text on a new line after the
            // generic SMS error.
            string connectionMessage = connectionSuccess ? Labels.Succeeded : ErrorMessages.SMSConnectionError + "\r\n" + errorMessage;

            // Any test type other than New refers to a saved account, so its last connection
            // result and message are recorded.
            if (testConnectionType != TestConnectionActionTypes.New)
            {
                DataContext.System.UpdateOutgoingSMSLastConnection(id, connectionSuccess, connectionMessage);
            }
            return new JsonNetActionResult(new { connection = connectionSuccess, action = "", description = connectionMessage });
        }
        #endregion

    }
}
