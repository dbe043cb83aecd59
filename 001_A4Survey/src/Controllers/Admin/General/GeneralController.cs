/*
 * Handles the system-administrator pages: creating, editing, deleting and deactivating clients;
 * creating and downloading licenses; restoring a survey from a separate partition database into a
 * client's live database; exporting a survey as a zip of spreadsheets; and editing the login page
 * message. Each GET editor returns a view, and its POST counterpart sets ViewBag.CloseDialog once
 * the work succeeds. Restore and export point ContextProvider at another database through
 * SetTestEnvironment and set Session.ClientId, then undo both in finally blocks. Files are written
 * to a temp folder by one request and sent by name in a second request.
 */
using A4Survey.Areas.Admin.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Helpers;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model.EvsanoDatabase;
using Newtonsoft.Json;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Torrira.SAT.DAL.UnitOfWork;
using Torrira.Util;
using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
using EFUnitOfWork = Torrira.SAT.DAL.UnitOfWork.EFUnitOfWork;

namespace A4Survey.Controllers.Admin.General
{
    /// <summary>
    /// Applied at class level, so every action below must pass this filter.
    /// </summary>
    [SysAdminAuthorizationFilter]
    public class GeneralController : Controller
    {
        #region Client Administration

        public ActionResult Clients()
        {
            return View();
        }

        /// <summary>
        /// Filtering, paging and sorting come from the grid's posted tableParams and are done by
        /// the data layer.
        /// </summary>
        public JsonNetGridActionResult GetClients(Evsano.API.DTO.DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(Evsano.Data.DataContext.System.GetClients(tableParams), true, "g");
        }

        public ActionResult ClientEditor(int id = 0)
        {
            // An id of 0 means a new client, so the model gets null; the SAML config and
            // integration flags are still read with id 0.
            Evsano.Model.EvsanoDatabase.Client client = ((id != 0) ? DataContext.System.GetClient(id, false) : null);

            var samlConfig = DataContext.Config.GetClientSamlConfig(id);
            var viewModel = new Areas.Admin.Models.ClientEditorModel(client, samlConfig);

            viewModel.EnableSalesforceIntegration = DataContext.Config.IsSalesforceIntegrationEnabled(id);
            viewModel.EnableTorriraIntelligence = DataContext.Config.IsTorriraIntelligenceIntegrationEnabled(id);
            return View(viewModel);
        }

        [HttpPost]
        public ActionResult ClientEditor(Areas.Admin.Models.ClientEditorModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    int clientId = model.Id;
                    // An unknown time zone id throws here, and the outer catch reports it as an
                    // error on the Name field.
                    TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(model.TimeZone);
                    // Id 0 creates the client and then its primary administrator; any other id
                    // updates both.
                    if (model.Id == 0)
                    {
                        // Create new client
                        clientId = DataContext.System.CreateClient(Session.User.Id, model.Name, model.PasswordMinLength, model.PasswordRequiresDigits, model.PasswordRequiresUppercase, model.Currency, model.DisableRespondentIpPersistence, model.CustomSurveyEngineURL, model.ApplicationMode, model.RecycleBinRetentionInDays, model.MarketSightId, model.MarketSightClientId, model.MarketSightClientSecret, model.MarketSightBaseUrl, enableNotification: true);
                        // This must run after CreateClient, because it needs the id that
                        // CreateClient returns.
                        Evsano.Data.DataContext.System.CreateAdministrator(clientId, model.Name, model.ApplicationMode, model.AdminEmail, model.AdminPassword, false, model.Language, timeZone.Id, Session.User.Id);
                        // A new client always starts with this audience flag turned off.
                        DataContext.Config.SetEnableTorriraAudience(clientId, false);
                    }
                    else
                    {
                        // Update client details
                        DataContext.System.UpdateClient(model.Id, model.Name, model.Currency, model.DisableRespondentIpPersistence, model.CustomSurveyEngineURL, false, model.ApplicationMode, model.RecycleBinRetentionInDays, model.MarketSightId, model.MarketSightClientId, model.MarketSightClientSecret, model.MarketSightBaseUrl);
                        // Update primary administrator details
                        Evsano.Data.DataContext.System.UpdateAdministrator(clientId, model.AdminEmail, model.AdminPassword, model.Language, timeZone.Id, Session.User.Id);
                    }

                    // These flags are written for new and existing clients alike, keyed by
                    // clientId, which is the freshly created id when Id was 0.
                    DataContext.Config.SetEnableSalesforceIntegration(clientId, model.EnableSalesforceIntegration);
                    DataContext.Config.SetEnableTorriraIntelleginceIntegration(clientId, model.EnableTorriraIntelligence);

                    // The SAML flag is stored even when it is false, but the SAML config itself is
                    // saved only when SAML is enabled.
                    DataContext.Config.SetIsClientSaml(clientId, model.SAMLEnabled);

                    if (model.SAMLEnabled)
                    {
                        // The certificate is replaced only when a non-empty file is uploaded;
                        // otherwise SAMLConfig is saved with whatever ValidationCertificate the
                        // posted model already holds.
                        if (Request.Files.Count > 0 && Request.Files[0].ContentLength > 0)
                        {
                            try
                            {
                                byte[] fileData = null;
                                using (var binaryReader = new BinaryReader(Request.Files[0].InputStream))
                                {
                                    fileData = binaryReader.ReadBytes(Request.Files[0].ContentLength);
                                }
                                // The password is used only when one is given, for files such as
                                // PFX that need it to open.
                                X509Certificate2 x509certificate2 = !string.IsNullOrEmpty(model.X509ValidationCertificatePassword) ? new X509Certificate2(fileData, model.X509ValidationCertificatePassword) : new X509Certificate2(fileData);
                                // Export(Cert) keeps only the public certificate, so any private
                                // key in the upload is not stored; the bytes are kept as base64
                                // text.
                                model.SAMLConfig.ValidationCertificate = Convert.ToBase64String(x509certificate2.Export(X509ContentType.Cert));
                            }
                            catch(Exception ex)
                            {
                                // The field error is added, but execution carries on, so
                                // SetClientSamlConfig still runs and CloseDialog is still set.
                                ModelState.AddModelError("X509ValidationCertificateFile", ErrorMessages.InvalidFileFormat);
                                Logger.Error(ex, "Error trying to create or update client within SAML configs");
                            }
                        }

                        DataContext.Config.SetClientSamlConfig(clientId, model.SAMLConfig);
                    }

                    // Tells the view to close the dialog; it is never set when ModelState is
                    // invalid or an exception is thrown.
                    ViewBag.CloseDialog = true;
                }
            }
            catch (Exception exception)
            {
				// The data layer marks a duplicate with this token in the exception message, and
				// here that is mapped to the email field; every other message is shown on Name.
				if (exception.Message.Contains("##ErrorMessage_DuplicateItem##"))
				{
					ModelState.AddModelError("AdminEmail", ErrorMessages.EmailAlreadyExist);
				}
				else
				{
					ModelState.AddModelError("Name", exception.Message);
				}
            }
            return View(model);
        }

        public ActionResult DeleteClientEditor(int id = 0)
        {
            // The client must exist, because a null result would throw when Name is read.
            Evsano.Model.EvsanoDatabase.Client client = DataContext.System.GetClient(id, true);

            return View(new DeleteClientModel(id, client.Name));
        }

        [HttpPost]
        public ActionResult DeleteClientEditor(DeleteClientModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // The typed code must match this configured value with string.Equals, which is
                    // ordinal and case-sensitive; a null ConfirmationCode throws and is caught
                    // below.
                    string strConfirmationCode = ConfigManager.ApplicationConfig.GetString("Evsano_SystemConfirmationCode", string.Empty);
                    if (model.ConfirmationCode.Equals(strConfirmationCode))
                    {
                        DataContext.System.DeleteClient(model.ClientId);

                        ViewBag.CloseDialog = true;
                    }
                    else
                    {
                        ModelState.AddModelError("ConfirmationCode", ErrorMessages.ConfirmCodeIsInvalid);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a failed delete, is shown as an error on the confirmation
                // code field.
                ModelState.AddModelError("ConfirmationCode", exception.Message);
            }
            return View(model);
        }

        /// <summary>
        /// Returns success=true as JSON; a failure is logged and then rethrown as an
        /// ApplicationException that carries only the message, not the original exception.
        /// </summary>
        public JsonNetActionResult DeactivateClient(int clientId)
        {
            try
            {
                DataContext.System.DeactivateClient(clientId);
                return new JsonNetActionResult(new { success = true }, true, "G", false, false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        #region License Manager

        public JsonNetGridActionResult GetLicenses(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Admin.GetClientLicenses(tableParams), true, "g");
        }

        public JsonNetActionResult GetClientsForAutocomplete()
        {
            // Sends the full client list sorted by name, and the browser does the autocomplete
            // filtering.
            return new JsonNetActionResult(DataContext.System.GetClients().OrderBy(x => x.Name), true, "G", false, false);
        }

        public ActionResult ReleaseNotes()
        {
            return View();
        }

        public ActionResult ClientLicenses()
        {
            return View();
        }

		public ActionResult LicenseEditor(int id = 0, bool isCopy = false)
		{
			// An id of 0 opens an empty editor, while isCopy loads an existing license as the
			// start for a new one.
			var license = id != 0 ? DataContext.Admin.GetClientLicense(id) : null;
			var viewModel = new LicenseEditorModel(license, isCopy);
			
			return View(viewModel);
		}

		[HttpPost]
		public ActionResult LicenseEditor(LicenseEditorModel model)
		{
			bool isValid = true;

			// License validation runs only when creating or copying, and editing an existing
			// license skips it.
			if (model.Id == 0 || model.IsCopy)
			{
				model.ValidateLicense(ModelState);
				isValid = ModelState.IsValid;
			}

			if (isValid)
			{
				// For an existing license with IsCopy false nothing is saved; the dialog simply
				// closes.
				if (model.Id == 0 || model.IsCopy)
				{
					DateTime expiration = DateTime.UtcNow;
					if (string.IsNullOrEmpty(model.ExpirationDate))
					{
						// An empty expiration means no expiry, stored as DateTime.MaxValue.
						expiration = DateTime.MaxValue;
					}
					else
					{
						// NoCurrentDateDefault gives a time-only string the minimum date instead
						// of today's date; a string that cannot be parsed falls back to one month
						// from now in UTC.
						if (!DateTime.TryParse(model.ExpirationDate, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out expiration))
						{
							expiration = DateTime.UtcNow.AddMonths(1);
						}
						else
						{
							// The parsed value is taken as server local time and converted to UTC;
							// for example, midnight on a UTC+2 server becomes 22:00 UTC on the
							// previous day.
							expiration = DateTime.SpecifyKind(expiration, DateTimeKind.Local);
							expiration = expiration.ToUniversalTime();
						}
					}

					// These ten counters are always sent, and the four optional counters below are
					// added only when the model supplies them.
					var counters = new List<LicenseCounterDTO>()
						{
							model.MaxSurveys
							, model.MaxActiveSurveys
							, model.CompletedSurveys
							, model.Responses
							, model.MobileOfflineResponses
							, model.ConcurrentRespondents
							, model.MaxActiveUsers
							, model.LibrarySpace
							, model.MonthlyEmails
							, model.Panels
						};

					if (model.MaxCharacters != null)
					{
						counters.Add(model.MaxCharacters);
					}
					if (model.SentimentAnalysisOnSurveyCompletes != null)
					{
						counters.Add(model.SentimentAnalysisOnSurveyCompletes);
					}
					if (model.TextHighlightOnSurveyCompletes != null)
					{
						counters.Add(model.TextHighlightOnSurveyCompletes);
					}

					if (model.ImageHeatMapAnalysis != null)
                    {
						counters.Add(model.ImageHeatMapAnalysis);
					}

					// Eleven feature flags are always sent.
					var features = new List<LicenseFeatureDTO>()
						{
							model.WebAPI
							, model.Panel
							, model.AdvanceLogic
							, model.Quotas
							, model.DataProcessing
							, model.Reporting
							, model.UserPermissions
							, model.LookupTable
							, model.FileUpload
							, model.SMS
							, model.Offline
						};

					// Creates the license from token, customer name, UTC expiration, counters and
					// features, passing DeactivateExisting to the data layer unchanged.
					DataContext.Admin.CreateLicense(model.Token, model.CustomerName, expiration, counters, features, model.DeactivateExisting);
				}

				ViewBag.CloseDialog = true;
			}

			return View(model);
		}

        public JsonNetActionResult GetLicensePackage(string name)
        {
            // Renders the _LicenseEditor partial on the server for the named package and returns
            // its HTML as a JSON string, so the page can replace the form contents.
            var viewHtml = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_LicenseEditor", new LicenseEditorModel(name, true));
            return new JsonNetActionResult(viewHtml, true, "G", false, false);
        }

        /// <summary>
        /// Writes the license to a temp file and returns only its name, which the browser then
        /// passes to GetLicenseFile; when no license is found the returned fileName is empty.
        /// </summary>
        public JsonNetActionResult DownloadLicense(int id)
        {
            string strFileName = string.Empty;
            License license = DataContext.Admin.GetClientLicense(id);
            if (license != null)
            {
                // The hard-coded folder is used only when the TempFolder setting is missing.
                string strTempDirectory = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
                strFileName = license.CustomerName + "_" + license.Id + ".lic";
                // Commas in the customer name become underscores, because the name later goes
                // unquoted into the Content-Disposition header.
                strFileName = strFileName.Replace(',', '_');
                string strFilePath = strTempDirectory + @"\" + strFileName;
                string strFileContent = JsonConvert.SerializeObject(license.Value);
                // Two bytes per char, and BlockCopy copies the raw UTF-16 code units in machine
                // byte order with no BOM, so 10 JSON characters become 20 bytes in the file.
                var bytes = new byte[strFileContent.Length * sizeof(char)];
                System.Buffer.BlockCopy(strFileContent.ToCharArray(), 0, bytes, 0, bytes.Length);
                System.IO.File.WriteAllBytes(strFilePath, bytes);
            }
            return new JsonNetActionResult(new { fileName = strFileName }, true, "G", false, false);
        }

        public void GetLicenseFile(string filename)
        {
            Response.ContentType = "text/plain";
            // CR/LF sequences are removed because the name goes into a response header;
            // ExportHelper.GetFile finds and writes the file by the same name.
            filename = InputSanitizer.RemoveCRLFSequences(filename);
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + filename);
            ExportHelper.GetFile(filename, Response);
        }

        public JsonNetActionResult DeleteClientLicenseItems(int[] itemIds)
        {
            DataContext.Admin.DeleteClientLicenses(itemIds);
            return new JsonNetActionResult(new { success = true }, true, "G", false, false);
        }

        #endregion

        #region Restore Survey
        public ActionResult RestoreSurvey(int clientId = 0)
        {
            return View(new RestoreSurveyModel(clientId));
        }

        [HttpPost]
        public ActionResult RestoreSurvey(RestoreSurveyModel model)
        {
            // With ClientId 0 the client stays null, nothing is restored, and the form is shown
            // again.
            Client client = model.ClientId != 0 ? DataContext.System.GetClient(model.ClientId, true) : null;
            IUnitOfWork preTestEnvironmentUnitOfWork = null;
            IQuestionnaireContext restorationQuestionnaireContext = null;

            try
            {
                if (ModelState.IsValid && client != null)
                {
                    // Build the connection string for the source contribution partition database
                    SqlConnectionStringBuilder partitionCsb = new SqlConnectionStringBuilder();
                    partitionCsb.ApplicationName = "A4Survey";
                    partitionCsb.DataSource = client.OperatingDatabaseServer.ServerName;
                    partitionCsb.InitialCatalog = model.DatabaseName;
                    partitionCsb.Password = model.DatabasePassword;
                    // The login is the enum name followed by the source client id, so source
                    // client 42 gives the user "SAT42".
                    partitionCsb.UserID = AcuityDbTypes.SAT.ToString() + model.SourceClientId.ToString();

                    // Create TEST unit of work
                    preTestEnvironmentUnitOfWork = new EFUnitOfWork(partitionCsb.ToString());
                    // From this point ContextProvider resolves contexts against the source
                    // database until the environment is cleared.
                    ContextProvider.SetTestEnvironment(preTestEnvironmentUnitOfWork);

                    // Export the survey from the source contribution partition database
                    restorationQuestionnaireContext = ContextProvider.GetQuestionnaireContext(0, model.SurveyId, Session.User.Id);
                    QuestionnaireDataService questionnaireDataService = new QuestionnaireDataService(restorationQuestionnaireContext, Session.User.Id);
                    string surveyName = string.Format("RESTORE - {0} - {1}", model.SurveyId, restorationQuestionnaireContext.Questionnaire.Name);

                    #region EXPORT FROM TEST DB

                    // The whole source questionnaire version is read into a DataTable while still
                    // connected to the source; an empty result adds an error and creates nothing.
                    DataTable dataTable = questionnaireDataService.Export(restorationQuestionnaireContext.QuestionnaireVersion, false, false, false);
                    if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count == 0)
                    {
                        ModelState.AddModelError(string.Empty, "No data to export");
                    }
                    else
                    {
                        #region RESTORE TO LIVE DB
                        // The order matters: the target client is set and the source environment
                        // cleared before CreateSurvey, so the new survey is created in the live
                        // database.
                        Session.ClientId = model.ClientId;
                        ContextProvider.SetTestEnvironment(null);

                        #region create a new blank survey entry in the LIVE DB.
                        // The new survey is named from the source id and name, for example
                        // "RESTORE - 17 - Customer Poll", and placed in the chosen folder.
                        int surveyId = ContextProvider.SurveyContext.CreateSurvey(model.ClientId, Session.User.Id, model.SurveyId, surveyName, 1, model.FolderId, "", model.IsOffline, false, false, Session.Language, false, null);
                        #endregion

                        #region restore the survey data and project database into the LIVE DB.

                        // Copies the survey data from the named source database into the new
                        // survey id.
                        ContextProvider.SurveyContext.RestoreSurveyData(model.ClientId, model.SourceClientId, model.SurveyId, model.DatabaseName, surveyId);
                        using (IQuestionnaireContext questionnaireContext = ContextProvider.GetQuestionnaireContext(model.ClientId, surveyId, Session.User.Id))
                        {
                            // Remove any restored content
                            questionnaireContext.ClearQuestionnaireVersion(false);

                            // import the data from the TEST DB using the LIVE DB SP's.
                            QuestionnaireDataService qds = new QuestionnaireDataService(questionnaireContext, Session.User.Id);
                            qds.Import(dataTable, QuestionnaireImportMode.Overwrite);
                        }
                        #endregion
                        #endregion

                        ViewBag.CloseDialog = true;
                    }
                    #endregion
                }
            }
            catch (Exception exception)
            {
                // Any failure is shown on the DatabaseName field.
                ModelState.AddModelError("DatabaseName", exception.Message);
            }
            finally
            {
                // Runs on every path, including the "No data" path: it clears EF state, drops the
                // source environment, disposes the source unit of work and resets Session.ClientId
                // to 0.
                EFDataManager.Current.ClearState();

                // Kill the TEST environment. 
                ContextProvider.SetTestEnvironment(null);
                if (preTestEnvironmentUnitOfWork != null)
                {
                    preTestEnvironmentUnitOfWork.Dispose();
                }
                Session.ClientId = 0;
            }
            return View(model);
        }

        #endregion

        #region Export AllSurcey

        public ActionResult ExportAllSurveys(int clientId = 0)
        {
            return View(new ExportAllSurveysModel(clientId));
        }

        public JsonNetActionResult GetAllSurveys(int clientId, string databaseName)
        {
            // Opens the client's database named by databaseName and lists its questionnaires as
            // Id/Name pairs sorted by id.
            IUnitOfWork originalUnit = new EFUnitOfWork(DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.SAT, databaseName));
            ContextProvider.SetTestEnvironment(originalUnit);
            try
            {
                Session.ClientId = clientId;
                IEnumerable<SurveyDTO> surveyDTOs = null;

                using (IQuestionnaireManagementContext questionnaireManagementContext = ContextProvider.GetQuestionnaireManagementContext(clientId))
                {
                    // ToArray loads the rows before the using block disposes the context.
                    surveyDTOs = questionnaireManagementContext.GetAllQuestionnaires()
                    .OrderBy(x => x.Id).Select(x => new SurveyDTO
                    {
                        Id = x.Id,
                        Name = x.Name
                    }).ToArray();
                }

                return new JsonNetActionResult(new { surveys = surveyDTOs }, true, "G", false, false);
            }
            finally
            {
                // Clears the source environment even when listing fails.
                ContextProvider.SetTestEnvironment(null);
            }
        }

        /// <summary>
        /// Builds three workbooks in memory (questionnaire, translations, theme), zips them and
        /// writes the zip under the temp folder in a subfolder named after the client id. It
        /// returns the full path, which GetExportationFile then sends.
        /// </summary>
        public JsonNetActionResult ExportSurvey(int clientId, int surveyId, string databaseName)
        {
            string connectionStringClient = DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.SAT, databaseName);
            Session.ClientId = clientId;
            string connectionStringProject = DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, databaseName);
            // The project database connection string is set together with the client one, so
            // EF-backed services reach both databases of the chosen survey.
            EFDataManager.InitializeConnectionStrings(connectionStringClient, connectionStringProject);
            IUnitOfWork dataUnit = new EFUnitOfWork(connectionStringClient);
            ContextProvider.SetTestEnvironment(dataUnit);
            try
            {
                Dictionary<string, MemoryStream> filesToCompress = new Dictionary<string, MemoryStream>();
                // The spreadsheet library license is applied before any worksheet is created.
                Aspose.Cells.License license = new Aspose.Cells.License();
                license.SetLicense("Aspose.Cells.lic");
                // Keeps only letters, digits, underscore and dot, and it is used for the zip name
                // only.
                Regex rgx = new Regex("[^a-z_A-Z0-9\\.]");
                using (IQuestionnaireContext questionnaireContext = ContextProvider.GetQuestionnaireContext(0, surveyId, Session.User.Id))
                {
                    #region Questionnaire
                    QuestionnaireDataService questionnaireDataService = new QuestionnaireDataService(questionnaireContext, Session.User.Id);
                    DataTable questionnaireTable = questionnaireDataService.Export(questionnaireContext.QuestionnaireVersion, false, false, false);
                    // Spaces become underscores, but the inner workbook names are not cleaned with
                    // the regex.
                    string fileName = string.Format("{0}_Questionnaire.xlsx", questionnaireContext.Questionnaire.Name).Replace(' ', '_');
                    ExportHelper.CreateWorksheetFromDataTable(questionnaireTable, fileName, "Questionnaire", new int[] { 0, 0, 50, 0, 50 },
                        filesToCompress);
                    #endregion

                    #region Translation
                    // The translation sheet covers every language in the questionnaire version.
                    IEnumerable<string> languageList =
                        questionnaireContext.QuestionnaireVersion.Languages.Select(x => x.Language).ToList();

                    TranslationDataService tds = new TranslationDataService(questionnaireContext, null);

                    DataTable importTable = tds.Export(languageList.ToList());

                    fileName = string.Format("{0}_Translation.xlsx", questionnaireContext.Questionnaire.Name).Replace(' ', '_');
                    ExportHelper.CreateWorksheetFromDataTable(importTable, fileName, "Translation", new int[] { 25, 0, 0, 100, 100 },
                        filesToCompress);

                    #endregion

                    #region Layout
                    ThemeDataService themeDataService = new ThemeDataService(questionnaireContext, false);
                    DataTable themeTable = themeDataService.Export();

                    string questionnaireName = questionnaireContext.Questionnaire.Name.Replace(' ', '_');
                    // The table is named "Look and Feel", while "Questionnaire" is passed as the
                    // sheet name argument.
                    themeTable.TableName = "Look and Feel";
                    ExportHelper.CreateWorksheetFromDataTable(themeTable, string.Format("{0}_Theme.xlsx", questionnaireName), "Questionnaire", new int[] { 30, 30, 30 }, filesToCompress);
                    #endregion

                    string zipFile = string.Format("{0}_{1}.zip", surveyId, questionnaireContext.Questionnaire.Name).Replace(' ', '_');
                    // For example, survey 12 named "Brand Survey (v2)" becomes
                    // "12_Brand_Survey_v2.zip".
                    zipFile = rgx.Replace(zipFile, string.Empty);

                    MemoryStream zipStream = new MemoryStream();
                    Compresser.CompressStreams(zipStream, filesToCompress);

                    string tempDirectory = @"C:\Windows\Temp\Torrira";
                    string path = tempDirectory + @"\" + clientId + @"\" + zipFile;

                    FileInfo zipFileInfo = new FileInfo(path);
                    // Creates the client subfolder if it is missing, and does nothing if it
                    // already exists.
                    zipFileInfo.Directory.Create();
                    System.IO.File.WriteAllBytes(path, zipStream.ToArray());
                    return new JsonNetActionResult(new { filename = path, filetype = "zip" }, true, "G", false, false);
                }
            }
            finally
            {
                // Undoes setup in reverse order: EF state, the connection strings set back to
                // null, the source environment, the unit of work, and finally Session.ClientId.
                EFDataManager.Current.ClearState();
                EFDataManager.InitializeConnectionStrings(null, null);
                ContextProvider.SetTestEnvironment(null);
                if (dataUnit != null)
                {
                    dataUnit.Dispose();
                }
                Session.ClientId = 0;
            }
        }

        public void GetExportationFile(string filename, string type)
        {
            filename = InputSanitizer.RemoveCRLFSequences(filename);
            // The sanitized type becomes the MIME subtype, so "zip" is sent as "text/zip"; the
            // file name has CR/LF removed before it goes into the header.
            type = InputSanitizer.SanitizeHttpResponseInput(type);
            Response.ContentType = "text/" + type;
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + filename);
            ExportHelper.GetFile(filename, Response);
        }

        #endregion

        #region Login Page Configuration

        public ActionResult LoginPageMessageEditor()
        {
            // The display window shown in the editor comes from the English message only.
            var enLoginPageMessage = LoginPageMessageHelper.GetLoginPageMessage("en");
            var frLoginPageMessage = LoginPageMessageHelper.GetLoginPageMessage("fr");
            return View(new LoginPageMessageEditortModel()
            {
                EnglishTitle = enLoginPageMessage.Title,
                EnglishMessage = enLoginPageMessage.Message,

                FrenchTitle = frLoginPageMessage.Title,
                FrenchMessage = frLoginPageMessage.Message,

                DisplayFrom = enLoginPageMessage.DisplayFrom,
                DisplayUntil = enLoginPageMessage.DisplayUntil
            });
        }

        /// <summary>
        /// Request validation is turned off so that titles and messages can contain HTML markup.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult LoginPageMessageEditor(LoginPageMessageEditortModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // Both languages are saved with the same display window, English first; a
                    // failure on French leaves the English update in place.
                    LoginPageMessageHelper.UpdateLoginPageMessage("en", model.EnglishTitle, model.EnglishMessage, model.DisplayFrom, model.DisplayUntil);
                    LoginPageMessageHelper.UpdateLoginPageMessage("fr", model.FrenchTitle, model.FrenchMessage, model.DisplayFrom, model.DisplayUntil);

                    ViewBag.CloseDialog = true;
                }
            }
            catch (Exception exception)
            {
                ModelState.AddModelError("EnglishMessage", exception.Message);
            }
            return View(model);
        }

        #region Json cache helpers

        /// <summary>
        /// Compares the current version to a given version note version
        /// </summary>
        /// <param name="cvItems">current application version items</param>
        /// <param name="noteVersion">note version</param>
        /// <returns>returns a bool value if the version matches.</returns>
        public bool IsCurrentVersion(string[] cvItems, string noteVersion)
        {
            // Compares each dot-separated part of noteVersion numerically with the part at the
            // same position in cvItems, stopping at the first mismatch. With cvItems from "4.2.7",
            // the note "4.2" gives true, "4.3" gives false, and "04.2" gives true. Empty parts are
            // skipped.
            string[] noteVersionItems = noteVersion.Split('.');
            bool isCurrentVersion = true;

            try
            {
                for (int i = 0; isCurrentVersion && i != noteVersionItems.Length; i++)
                {
                    if (!string.IsNullOrEmpty(noteVersionItems[i]))
                    {
                        isCurrentVersion = Convert.ToInt32(noteVersionItems[i]) == Convert.ToInt32(cvItems[i]);
                    }
                }
            }
            catch
            {
                // A non-numeric part, or a note with more parts than cvItems, throws, and the
                // result is false.
                isCurrentVersion = false;
            }

            return isCurrentVersion;
        }

        /// <summary>
        /// Returns the login page message
        /// </summary>
        /// <param name="language">Language of the message</param>
        /// <returns>TorriraReleaseNote message</returns>
        private TorriraReleaseNote GetLoginPageMessage(string language)
        {
            // Looks up the login-page release note for application 1, this language and the
            // current major.minor version, and inserts and saves a blank record when none matches.
            // So the first call for each language and version creates the row.
            var entities = DataContext.Config.GetEvsanoEntities();
            var cvItems = ViewHelpers.GetApplicationVersion().Split('.');
            // Needs at least two parts in the application version; "4.2.7" gives the key "4.2".
            string version = cvItems[0] + "." + cvItems[1];
            var message = entities.TorriraReleaseNotes.Where(x => x.Application == 1 && x.Version == version && x.Language == language && x.Page.Equals("/Account/Login")).FirstOrDefault();

            // The matched note is checked again with IsCurrentVersion, and a mismatch is treated
            // as not found.
            if (message != null && !IsCurrentVersion(cvItems, message.Version))
            {
                message = null;
            }

            if (message == null)
            {
                message = new TorriraReleaseNote
                {
                    Application = 1,
                    Content = string.Empty,
                    DisplayMode = 2,
                    Language = language,
                    Permanent = false,
                    Page = "/Account/Login",
                    Version = version
                };
                // Insert new record
                entities.TorriraReleaseNotes.Add(message);
                entities.SaveChanges();
            }
            return message;
        }
        #endregion
        #endregion
    }
}
