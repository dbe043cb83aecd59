/*
 * Starts up and shuts down the web API's shared back-end services. Register connects to the system
 * directory server and stops startup with an exception if that fails. It then fills static data
 * managers: time zones, Information Center stores, reporting, and the core data and configuration
 * managers, with the directory server facade last. It also subscribes to item-page changes so that
 * edits to questionnaires, extractions and CATI cycle junctions queue full extractions through
 * ExtractionHelper. Shutdown ends the directory server application session with the hosting
 * shutdown reason.
 */
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Helpers;
using System;
using System.Linq;
using System.Web.Hosting;
using Torrira.Business;
using Torrira.Business.Enums;
using Torrira.Common.Logging;
using Torrira.Data;
using Torrira.Data.MarketSight.DZ;
using Torrira.Data.Reporting;
using Torrira.InformationCenter.Data;
using Torrira.Service;
using static Torrira.Service.Configuration;
using Torrira.Service.DirectoryServer;
using Torrira.Service.IntegrationService;

namespace CommandCenter.WebAPI
{
    public class CommandCenterConfig
    {
        /// <summary>
        /// Later steps read the directory server client and the connection strings that earlier
        /// steps set, so the order matters. A failure to reach the directory server aborts startup.
        /// Time zone and data manager failures are only logged, and startup continues.
        /// </summary>
        public static void Register(string applicationName)
        {
            VxLogger.Instance.TraceExceptionLevel = (TraceLevel)ConfigService.Instance.GetInt("TraceExceptionLevel", (int)TraceLevel.Exception);

            var trace = VxLogger.Instance.StartTrace(typeof(WebApiApplication), "Application_Start");

            DirectoryServer.DirectoryServerClient appDSClient = null;

            try
            {
                trace.Add("Creating system directory server");

                // The calling application name is assigned before the client is requested from the
                // service instance.
                DirectoryServerService.CallingApplication = applicationName;
                appDSClient = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Could not connect to Torrira Directory Server.", ex);

                throw new Exception("Could not connect to Torrira Directory Server.", ex);
            }

            // A null client with no exception is treated like a failed connection, so every later
            // step can rely on appDSClient being set.
            if (appDSClient == null)
            {
                VxLogger.Instance.LogError("Could not connect to Torrira Directory Server.");

                throw new Exception("Could not connect to Torrira Directory Server.");
            }

            try
            {
                // A failure here only loses the time zone refresh: it is logged and startup
                // continues.
                TimeZones.Update(appDSClient.CreateSystemDbClient());
            }
            catch(Exception ex)
            {
                VxLogger.Instance.LogError(ex);
            }

            // hook up events so we care about report group change, for caching.
            appDSClient.OnItemDeletedEx += new DirectoryServer.DS_ItemDeletedExEventHandler(Torrira.Common.Data.ReportGroupsManager.ReportGroupDeletedEvent);
            
            appDSClient.OnItemPageModifiedAdv += SystemDirectoryServerClient_OnItemPageModifiedAdv;
            // init Information Center DataManager
            string infoCenterDBCS = ConfigService.Instance.GetString("VicDB", string.Empty);
            // A missing or whitespace-only VicDB setting skips all Information Center
            // initialization.
            if (!string.IsNullOrWhiteSpace(infoCenterDBCS))
            {
                // info center global data
                Torrira.Data.DataManager.VICDBConnectionString = infoCenterDBCS;
                Torrira.InformationCenter.Data.DataManager.Initialize(applicationName, infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.CompnorvoRix.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.PortalData.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.ImageData.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.PortalUserGroupData.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.PortalUserData.InitConfig(infoCenterDBCS);
            }

            // init ReportingDM
            Torrira.Data.DataManager.ReportingDBConnectionString = ConfigService.Instance.GetString("ReportingDB", string.Empty);
            // Initialize runs after ReportingDBConnectionString is assigned on the line above, and
            // object caching is then switched off.
            Torrira.Data.Reporting.Manager.Initialize();
            Torrira.Data.Reporting.Manager.ObjectCachingEnabled = false;


            try
            {
                // A second system database client is created only to read its connection string.
                // That string seeds both the data manager and the configuration manager.
                string connectionString = appDSClient.CreateSystemDbClient().ConnectionString;
                Torrira.Data.DataManager.Initialize(applicationName, connectionString);
                Torrira.Configuration.ConfigManager.Initialize(connectionString, applicationName, "");
            }
            catch (Exception eec)
            {
                VxLogger.Instance.LogError(eec);
            }

            DirectoryServerFacade.Initialize();

            trace.End();
        }

        internal static void Shutdown()
        {
            DirectoryServerService.Instance.EndApplication(HostingEnvironment.ShutdownReason);
        }

        /// <summary>
        /// The event's Kind selects the page, and ModificationList names the changed fields. The
        /// same full-extraction update object is passed to every ExtractionHelper call. For
        /// example, a PublishInMarketSight change on an extraction page starts one extraction for
        /// evt.ObjectId. A LastActionDateTime change on a junction starts one extraction per
        /// matching extraction row.
        /// </summary>
        private static void SystemDirectoryServerClient_OnItemPageModifiedAdv(DirectoryServer.DirectoryServerClient oSender, DirectoryServer.Event evt)
        {
            var user = (DirectoryServer.VxUser)oSender.GetUser(evt.UserId);

            MarketSightDatasetUpdateInfo update = new MarketSightDatasetUpdateInfo();
            update.ExtractionType = MarketSightExtractionType.Full;
            
            if (evt.Kind == (uint)Torrira.Common.ItemPage.Questionnaire)
            {
                if (evt.ModificationList.Any(m => m.Name == "QuestionnaireId"))
                {
                    ExtractionHelper.CreateMarketSightExtraction(oSender, user, evt.ObjectId, update);
                }
            }

            if (evt.Kind == (uint)Torrira.Common.ItemPage.Extraction)
            {
                if (evt.ModificationList.Any(m => m.Name == "PublishInMarketSight"))
                {
                    ExtractionHelper.CreateMarketSightExtraction(oSender, user, evt.ObjectId, update);
                }
            }

            if (evt.Kind == (uint)Torrira.Common.ItemPage.CatiQestCycleJunction)
            {
                if (evt.ModificationList.Any(m => m.Name == "LastActionDateTime"))
                {
                    // The parent company leads to its top survey folder. The extraction list there
                    // is filtered by QuestionnaireId equal to evt.ObjectId.
                    uint myParentCompanyId = oSender.GetParentCompanyId(evt.ObjectId);

                    uint surveyFolder = oSender.GetTopGroupWithKind(myParentCompanyId, (uint)Torrira.Common.ItemKind.GROUP_SURVEY_FOLDER);

                    var dtExtractions = oSender.GetDataListFromItemID(
                        surveyFolder, // -> SurveyFolderId 
                        (uint)Torrira.Common.ItemPage.ExtractionList,
                        (uint)Torrira.Common.ItemPage.Questionnaire,
                        true, 0,
                        "QuestionnaireId=" + evt.ObjectId,
                        null);

                    foreach (System.Data.DataRow row in dtExtractions.Datatable.Rows)
                    {
                        // Each row's ID is read as uint and extracted, so an empty list starts
                        // nothing.
                        uint extractionId = row.SafeRead<uint>("ID");

                        ExtractionHelper.CreateMarketSightExtraction(oSender, user, extractionId, update);
                    }
                }
            }
        }
    }
}
