/*
 * Manages registrations that tie a device ID to an email address, and the panelist associations
 * attached to them. A registration starts NotActivated with an activation code that goes out in
 * the confirmation email body. ActivateDeviceRegistration switches it to Activated, and only
 * activated registrations receive associations. Associations arrive in two ways: pulled per
 * platform over HTTP (RetrievePlatformAssociations, ResetDeviceUsersAssociations), or applied from
 * change lists (InsertEmailList, DeleteEmailList). GetDeviceAssociations reads them back. The
 * remaining methods run stored procedures directly over ADO.NET, or push a change definition to
 * the master API, and all entity work shares the constructor's unit of work.
 */
using Evsano.API;
using Evsano.API.Panel;
using Evsano.API.Settings;
using Evsano.Data.Facades;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using Torrira.Diagnostic;
using Evsano.API.Enums;

namespace Evsano.Data.Facades
{
    public class DeviceUserFacade
    {
        /// <summary>
        /// Supplied by the caller and never created or disposed here; every entity query and every
        /// SaveChanges in this class goes through it.
        /// </summary>
        private Evsano.Model.EvsanoDatabase.IUnitOfWork UnitOfWork { get; set; }

        /// <summary>
        /// The setting holds platform base URLs separated by ';', and each entry produces one
        /// request per retrieval. Entries are prefixed to the path with no separator, so each must
        /// end in '/'.
        /// </summary>
        private static string API_PLATFORM_URLS_KEY = "APIPlatform_Urls";

        public DeviceUserFacade(Evsano.Model.EvsanoDatabase.IUnitOfWork unitOfWork)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns the device user registered for the given device and email address.
        /// </summary>
        /// <param name="deviceId">Device identifier</param>
        /// <param name="email">Email address of registered user</param>
        public virtual DeviceUser DeviceRegistration(string deviceId, string email)
        {
            // Matches on email and device only, whatever the status, so a NotActivated
            // registration is returned too. Returns null when nothing matches, and the first match
            // when several do.
            var returnObj = UnitOfWork.DeviceUsers.FirstOrDefault(x => x.Email == email && x.DeviceId == deviceId);
            return returnObj;
        }

        /// <summary>
        /// Creates a new user registration for the device.
        /// </summary>
        public int CreateDeviceRegistration(string deviceId, string email, string activationCode)
        {
            // New rows always start NotActivated and keep their code until activation clears it.
            // No duplicate check is made here, so callers wanting one registration per device and
            // email must check first, e.g. with DeviceRegistration.
            var returnObj = new Evsano.Model.EvsanoDatabase.DeviceUser
            {
                ActivationCode = activationCode,
                DeviceId = deviceId,
                Email = email,
                Status = (int)DeviceUserStatus.NotActivated
            };

            UnitOfWork.DeviceUsers.Add(returnObj);
            UnitOfWork.SaveChanges();
            return returnObj.Id;
        }

        /// <summary>
        /// Returns true only when device, email and code all match a NotActivated row. A wrong
        /// code, an unknown pair or an already activated row all return false and change nothing.
        /// </summary>
        public bool ActivateDeviceRegistration(string deviceId, string email, string activationCode)
        {
            var result = false;

            var deviceUser = UnitOfWork.DeviceUsers
                .FirstOrDefault(x => x.DeviceId.Equals(deviceId) && x.Email.Equals(email) &&
                                     x.ActivationCode.Equals(activationCode) &&
                                     x.Status == (int)DeviceUserStatus.NotActivated);
            if (deviceUser != null)
            {
                deviceUser.Status = (int)DeviceUserStatus.Activated;
                // The code is blanked along with the status change. A repeated confirmation with
                // the same link therefore matches no NotActivated row and returns false.
                deviceUser.ActivationCode = string.Empty;
                UnitOfWork.SaveChanges();
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Asks every configured platform for the panelist associations of this email, then stores
        /// them on the activated registration for this device.
        /// </summary>
        public bool RetrievePlatformAssociations(string email, string deviceId)
        {
            bool retVal = true;

            var apiPlatformUrls = ConfigManager.ApplicationConfig.GetString(API_PLATFORM_URLS_KEY).Split(';');

            // The catch sits inside the loop, so a failing platform is logged and the next URL is
            // still tried.
            foreach (var url in apiPlatformUrls)
            {
                try
                {
                    // A fresh system token is fetched for each platform request and sent as a
                    // "System" Authorization header.
                    var sysToken = SecurityTicketEncrypter.Instance.GetSystemToken();
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                        string.Format("{0}systemprivate/panelist/device?email={1}", url, email));

                    request.UserAgent = "A4S Client";
                    request.ContentType = "application/json; charset=utf-8";
                    request.Headers["Authorization"] = string.Format("System {0}", sysToken);
                    request.Method = "GET";
                    request.ContentLength = 0;

                    // GetResponse throws on error statuses, and those go to the catch. Success
                    // codes other than 200 are skipped without storing anything.
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            // Get the response
                            var dataContractJsonSerializer =
                                new DataContractJsonSerializer(typeof(PanelistAssociationResultDTO));
                            PanelistAssociationResultDTO result =
                                dataContractJsonSerializer.ReadObject(response.GetResponseStream()) as
                                    PanelistAssociationResultDTO;

                            // Each platform's result is saved separately, because
                            // AddDeviceUserAssociations calls SaveChanges. Associations from
                            // earlier platforms stay stored even if a later one fails.
                            AddDeviceUserAssociations(result.associations, email, deviceId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            // retVal is never changed, so the result is true even when every platform failed;
            // failures appear only in the log.
            return retVal;
        }

        /// <summary>
        /// Adds one panelist link per association to the activated registration. Each link points
        /// at the panel row keyed by client, panel and platform, reusing that row or creating it.
        /// </summary>
        private void AddDeviceUserAssociations(IEnumerable<PanelistAssociationDTO> associations,
                                                    string email, string deviceId)
        {
            var deviceUser = UnitOfWork.DeviceUsers
                                                .FirstOrDefault(x => x.Email == email && x.DeviceId == deviceId &&
                                                x.Status == (int)DeviceUserStatus.Activated);

            // With no activated registration nothing is added, but SaveChanges below still runs.
            if (deviceUser != null)
            {
                foreach (var association in associations)
                {
                    var deviceUserPanel = UnitOfWork.DeviceUserPanels
                        .FirstOrDefault(x => x.ClientId == association.ClientId &&
                                            x.PanelId == association.PanelId &&
                                            x.Platform == association.Platform);
                    // Panel rows are shared across users: one per (ClientId, PanelId, Platform)
                    // triple, created only when the query finds none.
                    if (deviceUserPanel == null)
                    {
                        deviceUserPanel = new DeviceUserPanel()
                        {
                            ClientId = association.ClientId,
                            PanelId = association.PanelId,
                            Platform = association.Platform
                        };
                        UnitOfWork.DeviceUserPanels.Add(deviceUserPanel);
                    }

                    // A link is added on every call without looking for an existing one, so
                    // retrieving twice for the same device stores each association twice.
                    // ResetDeviceUsersAssociations calls ClearDeviceUserPanelists before
                    // retrieving again.
                    var deviceUserPanelist = new DeviceUserPanelist
                        {
                            DeviceUser = deviceUser,
                            DeviceUserPanel = deviceUserPanel,
                            PanelistId = association.PanelistId
                        };

                    deviceUser.DeviceUserPanelists.Add(deviceUserPanelist);
                }
            }
            UnitOfWork.SaveChanges();
        }


        /// <summary>
        /// The panelist associations stored for the activated registration of this e-mail and device
        /// (those RetrievePlatformAssociations added); none when there is no such registration.
        /// </summary>
        public virtual IEnumerable<PanelistAssociationDTO> GetDeviceAssociations(string deviceId, string email)
        {
            // Null PanelId and PanelistId become 0, and Email echoes the argument rather than a
            // stored value. The query is materialized with ToList before returning.
            return UnitOfWork.DeviceUsers
                .Where(x => x.Email == email && x.DeviceId == deviceId && x.Status == (int)DeviceUserStatus.Activated)
                .SelectMany(x => x.DeviceUserPanelists)
                .Select(x => new PanelistAssociationDTO
                {
                    ClientId = x.DeviceUserPanel.ClientId,
                    PanelId = x.DeviceUserPanel.PanelId ?? 0,
                    Platform = x.DeviceUserPanel.Platform,
                    PanelistId = x.PanelistId ?? 0,
                    Email = email
                })
                .ToList();
        }

        /// <summary>
        /// Returns panelists association data for panelists having specified email address.
        /// </summary>
        /// <param name="email">searched panelist email</param>
        /// <returns>Collection of objects related to panelist associations.</returns>
        public virtual IEnumerable<PanelistAssociationDTO> GetAllClientPanelistsForEmail(string email)
        {
            // Returned even when the query fails, so callers get an empty or partial list instead
            // of an exception.
            List<PanelistAssociationDTO> objAssociations = new List<PanelistAssociationDTO>();
            // The platform comes from the current HTTP request's host, so this needs a request
            // context, and every returned row gets that one platform. This line is outside the
            // try, so a failure here reaches the caller.
            var thisPlatform = (byte)PlatformsHelper.GetPlatformFromHost(HttpContext.Current.Request.Url.Host);

            try
            {
                using (SqlConnection cn = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("A4S_sp_GetClientPanelistsForEmail", cn))
                    {
                        // Configure the SqlCommand and SqlParameter.
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@email", SqlDbType.VarChar).Value = email;

                        cn.Open();
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Ordinals are resolved once before the loop. GetInt32 and GetString
                            // throw on NULL columns, which ends reading and keeps the rows already
                            // added.
                            int cIdOrdinal = reader.GetOrdinal("ClientId");
                            int pIdOrdinal = reader.GetOrdinal("PanelId");
                            int peIdOrdinal = reader.GetOrdinal("PanelistId");
                            int eOrdinal = reader.GetOrdinal("Email");
                            while (reader.Read())
                            {
                                PanelistAssociationDTO objAssociation = new PanelistAssociationDTO()
                                {
                                    ClientId = reader.GetInt32(cIdOrdinal),
                                    PanelId = reader.GetInt32(pIdOrdinal),
                                    PanelistId = reader.GetInt32(peIdOrdinal),
                                    Email = reader.GetString(eOrdinal),
                                    Platform = thisPlatform
                                };
                                objAssociations.Add(objAssociation);
                            }
                        }

                        cmd.ExecuteNonQuery();

                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return objAssociations;
        }



        /// <summary>
        /// Builds the HTML confirmation email. The link carries the same activationCode, deviceId
        /// and email that ActivateDeviceRegistration must match.
        /// </summary>
        public string GetDeviceUserConfirmationEmailBody(string activationCode, string deviceId, string email)
        {
            var emailBody = new StringBuilder();

            //Get Confirmation URL
            var confirmationLink = string.Format("{0}Device/Confirmation?activationCode={1}&deviceId={2}&email={3}",
                                                SitesInfo.Current.A4SurveyUrl, activationCode, deviceId, email);

            emailBody.Append("<h1>Activate Your EvsanoSurvey Device</h1>");
            emailBody.Append("<p>Your device has successfully been registered with your email address and is ready to be confirmed.</p>");
            emailBody.Append("<p><strong>In order to confirm your email address, please click on the following link:</strong></p>");
            // The link is placed as plain text inside a paragraph, not as an anchor element.
            emailBody.Append("<p>" + confirmationLink + "</p>");


            return emailBody.ToString();
        }

        /// <summary>
        /// Applies an added-panelists change. It ensures the panel row for the change's client,
        /// panel and platform exists, then links each listed email's activated registration to it.
        /// </summary>
        public void InsertEmailList(PanelistChangesDefinitionDTO changes)
        {
            try
            {
                var deviceUserPanel = UnitOfWork.DeviceUserPanels
                    .FirstOrDefault(x => x.ClientId == changes.ClientId &&
                                         x.PanelId == changes.PanelId &&
                                         x.Platform == changes.Platform);
                if (deviceUserPanel == null)
                {
                    deviceUserPanel = new DeviceUserPanel()
                    {
                        ClientId = changes.ClientId,
                        PanelId = changes.PanelId,
                        Platform = changes.Platform
                    };
                    UnitOfWork.DeviceUserPanels.Add(deviceUserPanel);
                }

                foreach (var panelistData in changes.Panelists)
                {
                    // The lookup is by email alone, across devices. When one email is activated on
                    // several devices, only the first registration found gets the link; emails
                    // with no activated registration are skipped.
                    var deviceUser = UnitOfWork.DeviceUsers.FirstOrDefault(x => x.Email == panelistData.Email &&
                                                                                x.Status == (int) DeviceUserStatus.Activated);
                    if (deviceUser != null)
                    {
                        var deviceUserPanelist = new DeviceUserPanelist
                        {
                            DeviceUser = deviceUser,
                            DeviceUserPanel = deviceUserPanel,
                            PanelistId = panelistData.PanelistId
                        };
                        
                        // Added through the DeviceUserPanelists set, unlike
                        // AddDeviceUserAssociations, which adds to the user's collection. Both are
                        // committed by SaveChanges.
                        UnitOfWork.DeviceUserPanelists.Add(deviceUserPanelist);
                    }
                }
                // One SaveChanges commits a new panel row and all links together.
                UnitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Unlike most methods here, failures are rethrown after logging, so the caller
                // sees them.
                throw;
            }
        }

        /// <summary>
        /// Removes the links between the change's panel and each listed email, then drops the panel
        /// row if it has no links left. When the panel row does not exist, nothing is removed and
        /// nothing is saved.
        /// </summary>
        public void DeleteEmailList(PanelistChangesDefinitionDTO changes)
        {
            try
            {
                var deviceUserPanel = UnitOfWork.DeviceUserPanels
                    .FirstOrDefault(x => x.ClientId == changes.ClientId &&
                                         x.PanelId == changes.PanelId &&
                                         x.Platform == changes.Platform);
                if (deviceUserPanel != null)
                {
                    foreach (var panelistData in changes.Panelists)
                    {
                        // The match is on email only, so every device registered under that email
                        // loses its link to this panel.
                        var deviceUserPanelists = deviceUserPanel.DeviceUserPanelists.Where(x => x.DeviceUser.Email == panelistData.Email);
                        foreach (var deviceUserPanelist in deviceUserPanelists)
                        {
                            UnitOfWork.DeviceUserPanelists.Remove(deviceUserPanelist);
                        }
                    }

                    // The panel row is deleted only when its link collection is empty at this
                    // point.
                    if (deviceUserPanel.DeviceUserPanelists.Count == 0)
                    {
                        UnitOfWork.DeviceUserPanels.Remove(deviceUserPanel);
                    }

                    UnitOfWork.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Serializes the definition to JSON and sends it to the master API path. The caller's
        /// method string is used as the HTTP verb.
        /// </summary>
        public void SendDevicePanelistChange(string method, PanelistChangesDefinitionDTO definition)
        {
            try
            {
                var platformURL = ConfigManager.ApplicationConfig.GetString("APIMaster_Url");
                var data = JsonConvert.SerializeObject(definition);

                // A '/' is inserted between base URL and path, unlike the platform URLs used in
                // RetrievePlatformAssociations.
                WebRequest request = WebRequest.Create(platformURL + "/systemprivate/panelist/device");

                request.ContentType = "application/json; charset=utf-8";
                request.Headers["Authorization"] = string.Format("System {0}", SecurityTicketEncrypter.Instance.GetSystemToken());
                request.Method = method;
                // Uses the UTF-8 byte count, not the character count, to match StreamWriter's
                // default UTF-8 encoding. A body containing "é" counts that character as 2 bytes.
                request.ContentLength = Encoding.UTF8.GetByteCount(data);
                using (var requestWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                {
                    requestWriter.Write(data);
                    requestWriter.Close();
                }
                using (var response = request.GetResponse() as HttpWebResponse)
                {

                    try
                    {
                        // Only non-200 statuses that GetResponse returns without throwing are
                        // logged here, with the URI, verb, body and status. Thrown errors go to
                        // the outer catch.
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Error(
                            new Exception(
                                string.Format("Request: {0}, Method: {1}, Definition: {2}, StatusCode: {3}, StatusDescription: {4}",
                                              request.RequestUri.ToString(),
                                              method,
                                              data,
                                              response.StatusCode,
                                              response.StatusDescription)),
                            string.Format("Error in panelist update for client id: {0}, panel id: {1}, method: {2}",
                                definition.ClientId, definition.PanelId, method.ToString()));
                        }
                    }
                    finally
                    {
                        response.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed, so the caller cannot tell whether the
                // change reached the API.
                Logger.Error(ex, string.Format("Unknown error in panelist update for client id: {0}, panel id: {1}, method: {2}", definition.ClientId, definition.PanelId, method.ToString()));
            }
        }

        /// <summary>
        /// Enqueues changes at the platform level that could possibly impact the device panelist list.
        /// </summary>
        public void RetrievePanelistChanges()
        {
            // The procedure takes no parameters and returns nothing to the caller. Errors are
            // logged and not rethrown.
            try
            {
                using (SqlConnection cn = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("A4S_sp_RetrievePanelistsChanges", cn))
                    {
                        // Configure the SqlCommand and SqlParameter.
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.CommandType = CommandType.StoredProcedure;

                        cn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Clears all platform changes currently enqueued due to possibly having been processed.
        /// Uses the provided last identifier (Id) received from a previous query.
        /// </summary>
        public void ClearPanelistChanges(int lastExecutedId)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("A4S_sp_ClearProcessedPanelistsChanges", cn))
                    {
                        // Configure the SqlCommand and SqlParameter.
                        cmd.CommandType = CommandType.StoredProcedure;
                        // lastExecutedId is passed as @iId, and the call returns nothing. As in
                        // the other procedure calls, errors are only logged.
                        cmd.Parameters.Add(new SqlParameter("@iId", lastExecutedId));

                        cn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            { 
                Logger.Error(ex);
            }
        }

       
        /// <summary>
        /// Clears device-user associations and retrieves them again from the platforms.
        /// </summary>
        public void ResetDeviceUsersAssociations()
        {
            // Clearing runs first so that retrieval does not add links on top of the old ones. If
            // clearing fails it is only logged, and retrieval still goes ahead.
            ClearDeviceUserPanelists();
            // Re-populate DB
            var deviceUsers = UnitOfWork.DeviceUsers.Where(x => x.Status == (int)DeviceUserStatus.Activated).ToArray();
            // The activated users are materialized with ToArray before the loop. Each iteration
            // then makes its own network calls and saves for one user.
            foreach (var deviceUser in deviceUsers)
            {
                RetrievePlatformAssociations(deviceUser.Email, deviceUser.DeviceId);
            }
        }

        private void ClearDeviceUserPanelists()
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("A4S_sp_ClearDeviceUserPanelists", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns information about a panelist currently on the device
        /// </summary>
        /// <param name="clientId">Client Id on platform</param>
        /// <param name="panelId">Panel Id on platform</param>
        /// <param name="username">Provided username</param>
        /// <param name="password">Provided password</param>
        public PanelistAuthenticationResultDTO AuthenticatePanelist(int clientId, int panelId, string username, byte[] password)
        {
            // Default result: BadCredentials with PanelistId 0, returned unchanged when no row
            // comes back or the query fails.
            PanelistAuthenticationResultDTO objResult = new PanelistAuthenticationResultDTO()
            {
                PanelistId = 0,
                PanelistStatus = PanelistStatus.BadCredentials,
                PanelistHasExpiredPassword = false
            };

            try
            {
                using (SqlConnection cn = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("A4S_sp_GetPanelistForAuthentication", cn))
                    {
                        // Configure the SqlCommand and SqlParameter.
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@username", SqlDbType.VarChar).Value = username;
                        cmd.Parameters.Add("@password", SqlDbType.Binary).Value = password;
                        cmd.Parameters.Add("@clientId", SqlDbType.VarChar).Value = clientId;
                        cmd.Parameters.Add("@panelId", SqlDbType.VarChar).Value = panelId;

                        cn.Open();
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            int panelistIdOrdinal = reader.GetOrdinal("panelistId");
                            int statusOrdinal = reader.GetOrdinal("Status");
                            int hasExpiredPasswordOrdinal = reader.GetOrdinal("HasExpiredPassword");

                            // If several rows come back, the last row read wins.
                            while (reader.Read())
                            {
                                objResult.PanelistId = reader.GetInt32(panelistIdOrdinal);
                                // Status is read as a byte and cast to PanelistStatus. GetByte
                                // throws if the column holds another type, and a failure partway
                                // through leaves a partly filled result.
                                objResult.PanelistStatus = (PanelistStatus)reader.GetByte(statusOrdinal);
                                objResult.PanelistHasExpiredPassword = reader.GetBoolean(hasExpiredPasswordOrdinal);
                            }
                        }

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only; the caller receives the default or partly filled result,
                // never an exception.
                Logger.Error(ex); 
            }

            return objResult;
        }
    }
}
