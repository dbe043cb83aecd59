/*
 * Admin actions for three kinds of delivery configuration: incoming mailboxes, outgoing mail
 * servers and outgoing SMS accounts. Each section has a page action, an editor GET that loads the
 * stored record when an id is given (0 opens a blank editor), and an editor POST that creates the
 * record when the model Id is 0 and updates it otherwise. Each section also has a grid-data
 * endpoint, a bulk delete and a connection test. All persistence goes through DataContext.System.
 * The tests build a configuration from the posted values or from the stored record, run the
 * provider's own TestConnection, and write the outcome back to the record when an id is given.
 */
using A4Survey.Areas.Admin.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using Newtonsoft.Json;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

using Torrira.Diagnostic;
using Torrira.EmailManagement.Business;
using Torrira.EmailManagement.Business.Protocols.EmailClient;
using Torrira.SAT.BLL.SMS;
using Torrira.Util;

namespace A4Survey.Controllers.Admin.Distributions
{
    [SysAdminAuthorizationFilter]
    public class DistributionsController : Controller
    {
        #region Incoming mail

        public ActionResult Incoming()
        {
            return View();
        }

        public ActionResult IncomingMailEditor(int id = 0)
        {
            // An id of 0 passes null, so the editor model starts empty for a new mailbox; any
            // other id loads the stored mailbox without a client filter.
            var incomingMailConfiguration = id == 0 ? null : DataContext.System.GetIncomingMailbox(id);
            var viewModel = new IncomingMailEditorModel(incomingMailConfiguration);
            return View(viewModel);
        }
        /// <summary>
        /// Validation runs before the save, so rule failures added by the model block both create
        /// and update; the same model is rendered back whether or not the save happened.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult IncomingMailEditor(IncomingMailEditorModel model)
        {
            model.ValidateModel(ModelState);

            try
            {
                if (ModelState.IsValid)
                {
                    var id = model.Id;
                    // Id 0 marks a new mailbox; any other value updates the stored record with
                    // that id.
                    if (model.Id == 0)
                    {
                        DataContext.System.CreateIncomingMailbox(model.ClientId, model.Inbox, model.ServerAddress, model.ServerPort, model.Protocol, model.Active, model.Username, model.Password, model.UseSSL);
                    }
                    else
                    {
                        DataContext.System.UpdateIncomingMailbox(model.Id, model.ClientId, model.Inbox, model.ServerAddress, model.ServerPort, model.Protocol, model.Active, model.Username, model.Password, model.UseSSL);
                    }
                }
            }
            catch (ApplicationException exc)
            {
                // Only ApplicationException becomes a field error, attached to Inbox so the editor
                // shows it; other exceptions propagate out of the action.
                ModelState.AddModelError("Inbox", exc.Message);
            }

            return View(model);
        }

        public JsonNetGridActionResult GetIncomingMailConfigurations(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.System.GetIncomingMailConfigs(tableParams), true, "g");
        }

        public JsonNetActionResult DeleteIncoming(int[] itemIds)
        {
            try
            {
                // Ids are deleted one call at a time, and the first failure ends the loop, so
                // later ids are not attempted; a null array also throws inside the try and is
                // reported the same way.
                foreach (var itemId in itemIds)
                    DataContext.System.DeleteIncoming(itemId);

                return new JsonNetActionResult(new { status = true });
            }
            catch (Exception excep)
            {
                // The failure is logged in full, then rethrown as an ApplicationException carrying
                // only the message, without the original as inner exception.
                Logger.Error(excep);
                throw new ApplicationException(excep.Message);
            }
        }

        /// <summary>
        /// This is a unified method that can handle both cases, updated and unsaved data
        /// </summary>
        /// <param name="id">if greater than 0, last connection information has will be updated</param>
        public JsonNetActionResult TestIncomingConnection(int id, string protocol, string address, int port, string username, string password, bool useSSL = false)
        {
            // Builds a configuration either from the posted fields or from the stored mailbox,
            // tests it with a POP3 or IMAP client and returns status and message as JSON.
            IncomingMailConfiguration imc = null;
            Protocol proto;
            // The parse is repeated in the condition below; a failed parse leaves proto at the
            // enum's default value, and proto alone picks the client type later, even when the
            // stored record is tested.
            Enum.TryParse(protocol, out proto);
            int? clientId = null;
            // A positive session client id restricts the stored-mailbox lookups to that client;
            // otherwise the lookup gets null.
            if (Session.ClientId > 0)
                clientId = Session.ClientId;

            // Stays the returned message when neither branch below yields a configuration, in
            // which case status is false and nothing is recorded.
            string resultMessage = ErrorMessages.IncomingEmailConfigMissing;
            bool conenectionState = false;

            // creates a new temporary mailbox configuration, which does not need to be saved to database
            // checks if required (at least one valid) parameters are given
            if (Enum.TryParse(protocol, out proto) && port > 0 && !string.IsNullOrEmpty(address) && !string.IsNullOrEmpty(username))
            {
                imc = new IncomingMailConfiguration()
                {
                    ServerAddress = address,
                    ServerPort = port,
                    Username = username,
                    Password = password,
                    UseSSL = useSSL
                };

                // A blank password with a saved id reuses the stored password, so an existing
                // mailbox can be tested without retyping it.
                if (string.IsNullOrEmpty(password) && id > 0)
                {
                    var imcFromDb = DataContext.System.GetIncomingMailbox(id, clientId: clientId);
                    imc.Password = imcFromDb.Password;
                }
            }
            // grabs a saved configuration from the database, which we want to update
            else if (id > 0)
            {
                // Incomplete posted values with a saved id test the stored mailbox as it is.
                imc = DataContext.System.GetIncomingMailbox(id, clientId: clientId);
            }

            if (imc != null)
            {
                ClientHelper client;
                // Any protocol value other than IMAP uses the POP3 helper.
                if (proto != Protocol.IMAP)
                    client = new Pop3Helper(imc.ServerAddress, imc.ServerPort, imc.Username, imc.Password, imc.UseSSL);
                else
                    client = new ImapHelper(imc.ServerAddress, imc.ServerPort, imc.Username, imc.Password, imc.UseSSL);
                conenectionState = client.TestConnection();

                resultMessage = conenectionState ? InlineTexts.ConnectionSuccessful : InlineTexts.ConnectionFailed;

                // On failure, the server's last response, when there is one, is appended in
                // parentheses after the failure text.
                if (!conenectionState && !string.IsNullOrEmpty(client.LastCommandResponse))
                {
                    resultMessage += $" ({client.LastCommandResponse})";
                }

                // update last connection results in the DB if the id parameter is not 0 
                if (id > 0)
                {
                    // The outcome is saved against the given id even when the tested values came
                    // from the form rather than from the record.
                    DataContext.System.UpdateIncomingMailboxLastConnection(id, conenectionState);
                }
            }
            return new JsonNetActionResult(new
            {
                status = conenectionState,
                message = resultMessage
            });
        }
        #endregion

        #region Outgoing mail
        public ActionResult Outgoing()
        {
            return View();
        }

        public ActionResult OutgoingMailEditor(int configId = 0, int clientId = 0)
        {
            // A configId of 0 opens a blank editor; otherwise the mailbox is loaded for the given
            // clientId.
            var outgoingMailConfiguration = configId == 0 ? null : DataContext.System.GetOutgoingMailbox(configId, clientId: clientId);
            var viewModel = new OutgoingMailEditorModel(outgoingMailConfiguration);
            return View(viewModel);
        }
        /// <summary>
        /// Unlike the incoming editor, no model-level validation call is made; the bound ModelState
        /// alone decides whether to create (Id 0) or update.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult OutgoingMailEditor(OutgoingMailEditorModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    var id = model.Id;
                    if (model.Id == 0)
                    {
                        DataContext.System.CreateOutgoingMailbox(model.ClientId, model.ServerType, model.ServerAddress, model.ServerPort, model.Active, model.Username, model.Password, model.UseSSL, model.DisplayName, model.TenantID, model.SenderEmailAddresses, model.Region);
                    }
                    else
                    {
                        DataContext.System.UpdateOutgoingMailbox(model.Id, model.ClientId, model.ServerType, model.ServerAddress, model.ServerPort, model.Active, model.Username, model.Password, model.UseSSL, model.DisplayName, model.TenantID, model.SenderEmailAddresses, model.Region);
                    }
                }
            }
            catch (ApplicationException appExc)
            {
                // Save errors reported as ApplicationException are shown against the Active field;
                // the model is rendered back either way.
                ModelState.AddModelError("Active", appExc.Message);
            }
            return View(model);
        }
        /// <summary>
        /// Each region name serves as both the value and the display text of an autocomplete item.
        /// </summary>
        public JsonNetActionResult GetAwsRegionsForAutocomplete()
        {
            // Collect all regions
            var regionsDataSource = DataContext.Aws.GetRegions().Select(region => new SelectListItem()
            {
                Value = region,
                Text = region
            });

            return new JsonNetActionResult(regionsDataSource);
        }

        public JsonNetGridActionResult GetOutgoingMailConfigurations(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.System.GetOutgoingMailConfigs(tableParams), true, "g");
        }

        public JsonNetActionResult DeleteOutgoing(int[] itemIds)
        {
            // Same one-by-one deletion as for incoming mailboxes: the first failure is logged and
            // rethrown as an ApplicationException, leaving later ids unprocessed.
            try
            {
                foreach (var itemId in itemIds)
                    DataContext.System.DeleteOutgoingMailbox(itemId);

                return new JsonNetActionResult(new { status = true });
            }
            catch (Exception excep)
            {
                Logger.Error(excep);
                throw new ApplicationException(excep.Message);
            }
        }

        /// <summary>
        /// This is a unified method that can handle both cases, an updated and an unsaved config
        /// </summary>
        /// <param name="id">if greater than 0, last connection information has will be updated</param>
        /// <param name="from">sender email address to use in the test</param>
        /// <param name="to">recipient email address to use in the test </param>
        public JsonNetActionResult TestOutgoingConnection(int id, string serverType, string address, int? port, string username, string password, string from, string to, bool useSSL = false, string region = null)
        {
            // Builds or loads an outgoing configuration, checks the connection, optionally sends a
            // test message and returns status and message as JSON.
            OutgoingMailConfiguration imc = null;

            OutgoingServerType serverTypEnum;
            // An unparseable serverType leaves the enum at its default value, which is still
            // written as the server type and used in the branch choices below.
            Enum.TryParse(serverType, out serverTypEnum);
            int? clientId = null;
            // As in the incoming test, a positive session client id scopes the stored-record
            // lookups.
            if (Session.ClientId > 0)
                clientId = Session.ClientId;

            string resultMessage = ErrorMessages.OutgoingEmailConfigMissing;
            bool connectionState = false;

            // creates a new temporary mailbox configuration, which does not need to be saved to database
            // checks if required (at least one valid) parameters are given
            if (!(string.IsNullOrEmpty(address) && string.IsNullOrEmpty(username)))
            {
                imc = new OutgoingMailConfiguration()
                {
                    ServerAddress = address,
                    ServerType = (byte)serverTypEnum,
                    ServerPort = port,
                    Username = username,
                    Password = password,
                    UseSSL = useSSL
                };

                // Only a non-empty, all-whitespace password with a saved id is swapped for the
                // stored one: "   " triggers the lookup, while an empty string stays empty.
                if (!string.IsNullOrEmpty(password) && password.Trim().Length == 0 && id > 0)
                {
                    var imcFromDb = DataContext.System.GetOutgoingMailbox(id, clientId: clientId);
                    imc.Password = imcFromDb?.Password;
                }

                // Amazon SES gets a region configuration attached only when a region is posted.
                if (serverTypEnum == OutgoingServerType.AmazonSES && !string.IsNullOrEmpty(region))
                {
                    imc.AmazonSesOutgoingMailConfiguration = new AmazonSesOutgoingMailConfiguration()
                    {
                        Region = region,
                    };
                }
                // grabs a saved configuration from the database, which we want to update
                else if (serverTypEnum == OutgoingServerType.SMTP && id > 0)
                {
                    // For SMTP with a saved id, the configuration built from the form is discarded
                    // and the stored record is tested instead.
                    imc = DataContext.System.GetOutgoingMailbox(id, clientId: clientId);
                }
            }
            else if (id > 0)
            {
                // With neither address nor username posted, a saved id falls back to the stored
                // record.
                imc = DataContext.System.GetOutgoingMailbox(id, clientId: clientId);
            }

            if (imc != null)
            {
                var error = "";
                // The factory picks the sender implementation from the configuration, so its
                // server type decides which client runs the test.
                ISendEmails emailSender = EmailClientFactory.CreateEmailSender(imc);
                connectionState = emailSender.TestConnection();
                if (!connectionState)
                {
                    // A failed connection check skips any test message and reports the sender's
                    // last response.
                    error = emailSender.LastMessageResponse;
                }
                else if (serverTypEnum == OutgoingServerType.SMTP && !string.IsNullOrWhiteSpace(to))
                {
                    var message = new TorriraEmailMessage(
                        new TorriraEmailMessageHeader(imc.SenderEmailAddresses.First(),
                            string.Empty,
                            new List<string>(),
                            to.Trim(),
                            string.Empty,
                            null,
                            null,
                            null
                        ),
                        new TorriraEmailMessageContent("Test", "Test", "Test"));
                    try
                    {
                        emailSender.SendEmail(message);
                    }
                    catch (Exception ex)
                    {
                        // A send failure turns the whole test into a failure, with the exception
                        // type name and message as the error text.
                        error = $"{ex.GetType().Name} {ex.Message}";
                        connectionState = false;
                    }
                }
                else if (!string.IsNullOrEmpty(to) && !string.IsNullOrEmpty(from))
                {
                    var message = new TorriraEmailMessage(
                      new TorriraEmailMessageHeader(from,
                                string.Empty,
                                new List<string>(),
                                to,
                                string.Empty,
                                null,
                                null,
                                null
                            ),
                            new TorriraEmailMessageContent("Test", "Test", "Test"));
                    try
                    {
                        emailSender.SendEmail(message);
                    }
                    catch (Exception ex)
                    {
                        error = $"{ex.GetType().Name} {ex.Message}";
                        connectionState = false;
                    }
                }

                // Success gives the plain success text; failure gives the failure text, a space
                // and the error, for example the exception type and message from a failed send.
                resultMessage = connectionState ? InlineTexts.ConnectionSuccessful : $"{InlineTexts.ConnectionFailed} {error}";


                // update last connection results in the DB if the id param is not 0 
                if (id > 0)
                {
                    // Saved against the id whichever configuration was actually tested.
                    DataContext.System.UpdateOutgoingMailboxLastConnection(id, connectionState);
                }
            }
            return new JsonNetActionResult(new
            {
                status = connectionState,
                message = resultMessage
            });
        }
        #endregion

        #region Outgoing SMS
        public ActionResult OutgoingSMS()
        {
            return View();
        }

        public ActionResult OutgoingSMSEditor(int id = 0)
        {
            var outgoingSmsConfiguration = id == 0 ? null : DataContext.System.GetOutgoingSMS(id);
            // The client record is loaded only for an existing configuration, whose ClientId must
            // then have a value.
            var client = outgoingSmsConfiguration != null ? DataContext.System.GetClient(outgoingSmsConfiguration.ClientId.Value) : null;
            var viewModel = new OutgoingSMSEditorModel(outgoingSmsConfiguration, client);
            return View(viewModel);
        }
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult OutgoingSMSEditor(OutgoingSMSEditorModel model)
        {
            try
            {
                // Because validation sits inside the try, an ApplicationException it throws is
                // handled like one from saving.
                model.ValidateModel(ModelState);

                if (ModelState.IsValid)
                {
                    var id = model.Id;

                    // The help reply is stored as a one-entry JSON object keyed by the Help reply
                    // type; an empty help message stores an empty string.
                    var otherMessageTypeReply = string.IsNullOrEmpty(model.HelpMessage) ? string.Empty : JsonConvert.SerializeObject(
                                                new Dictionary<SMSReplyMessageType, string>()
                                                {
                                                    {SMSReplyMessageType.Help,model.HelpMessage}
                                                });
                    if (model.Id == 0)
                    {
                        // ClientId.Value requires a client id; a missing one throws
                        // InvalidOperationException, which the ApplicationException handler below
                        // does not catch.
                        DataContext.System.CreateOutgoingSMS(model.ClientId.Value, model.Number, model.Name, model.AccountType, model.AuthId, model.AuthToken, model.Active, otherMessageTypeReply, model.TestToNumber);
                    }
                    else
                    {
                        DataContext.System.UpdateOutgoingSMS(model.Id, model.ClientId.Value, model.Number, model.Name, model.AccountType, model.AuthId, model.AuthToken, model.Active, otherMessageTypeReply, model.TestToNumber);
                    }
                }
            }
            catch (ApplicationException appExc)
            {
                // Save errors are shown against the Name field.
                ModelState.AddModelError("Name", appExc.Message);
            }
            return View(model);
        }

        public JsonNetGridActionResult GetOutgoingSMSConfigurations(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.System.GetOutgoingSMSConfigs(tableParams), true, "g");
        }

        public JsonNetActionResult DeleteOutgoingSMS(int[] itemIds)
        {
            try
            {
                foreach (var itemId in itemIds)
                    DataContext.System.DeleteOutgoingSMS(itemId);

                return new JsonNetActionResult(new { status = true });
            }
            catch (ApplicationException)
            {
                // ApplicationException passes through unchanged and unlogged; any other failure is
                // logged and wrapped in an ApplicationException carrying only its message.
                throw;
            }
            catch (Exception excep)
            {
                Logger.Error(excep);
                throw new ApplicationException(excep.Message);
            }
        }
        /// <summary>
        /// This is a unified method that can handle both cases, an updated and an unsaved config
        /// </summary>
        /// <param name="id">if greater than 0, last connection information has will be updated</param>
        public JsonNetActionResult TestOutgoingSMSConnection(int id, string fromPhone, string toPhone, string name, string authId, string authToken, SMSProviderType accountType = SMSProviderType.Twilio, TestConnectionActionTypes testConnectionType = TestConnectionActionTypes.New, int? clientId = null)
        {
            // Tests an SMS provider account from the posted values (New) or from the stored record
            // (Existing) and returns status and message as JSON.
            bool connectionState = false;
            string details = string.Empty;

            // For Existing, every connection field is overwritten from the stored record,
            // including the test recipient and client id; if no record is found, the posted values
            // remain.
            if (testConnectionType == TestConnectionActionTypes.Existing)
            {
                var dbConfig = DataContext.System.GetOutgoingSMS(id);
                if (dbConfig != null)
                {
                    fromPhone = dbConfig.Number;
                    name = dbConfig.Name;
                    authId = dbConfig.AuthenticationId?.Trim();
                    authToken = dbConfig.AuthenticationToken.Trim();
                    accountType = dbConfig.AccountType;
                    toPhone = dbConfig.TestToNumber;
                    clientId = dbConfig.ClientId;
                }
                // Without a test number, the method returns early with ShowModalPopupView and
                // records nothing.
                if (string.IsNullOrWhiteSpace(toPhone))
                {
                    return new JsonNetActionResult(new { status = connectionState, testConnectionType = TestConnectionActionTypes.ShowModalPopupView, details = "" });
                }

            }
            // The provider type picks the sender service; when its required values are missing, no
            // test runs and connectionState stays false.
            switch (accountType)
            {
                case SMSProviderType.Twilio:
                    // Twilio needs the sender number, the auth id and the auth token.
                    if (!string.IsNullOrEmpty(fromPhone) && !string.IsNullOrEmpty(authId) && !string.IsNullOrEmpty(authToken))
                    {
                        var service = new TwilioSenderService(string.Empty, 0, 0, 0);
                        service.InitializeSenderService(fromPhone, authId, authToken);
                        connectionState = service.TestConnection(toPhone, out details);
                    }
                    break;
                case SMSProviderType.TorriraSmsHub:
                    // The SMS hub also needs a client id, used to resolve that client's data context and
                    // its SMS hub facade.
                    if (clientId != null && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(authId) && !string.IsNullOrEmpty(authToken))
                    {
                        var torriraSmsHubSenderService = new TorriraSmsHubSenderService(DataContext.Get(clientId.Value).TorriraSmsHubFacade);
                        torriraSmsHubSenderService.InitializeSenderService(name, authId, authToken);
                        connectionState = torriraSmsHubSenderService.TestConnection(toPhone, out details);
                    }
                    break;
                default:
                    // Every other provider type is tested through the Mailjet service, which
                    // receives only the auth token.
                    if (!string.IsNullOrEmpty(authToken))
                    {
                        var service = new MailjetSenderService();
                        service.InitializeSenderService("", authToken);
                        connectionState = service.TestConnection(toPhone, out details);
                    }
                    break;
            }
            // A failure puts the provider's details on a new line after the SMS error message.
            string resultMessage = connectionState ? Resources.Labels.Succeeded : Resources.ErrorMessages.SMSConnectionError + "\r\n" + details;
            // The result is recorded for every test type except New, using the
            // given id.
            if (testConnectionType != TestConnectionActionTypes.New)
            {
                DataContext.System.UpdateOutgoingSMSLastConnection(id, connectionState, resultMessage);
            }
            // details is always empty in this response; the provider details travel inside message
            // instead.
            return new JsonNetActionResult(new
            {
                status = connectionState,
                details = "",
                message = resultMessage,
            });
        }
        #endregion
    }
}
