/*
 * Builds the per-request state behind the application's menu bar: a set of boolean flags that
 * decide which menu entries appear, the logo style string, the user name label and live
 * notification and message counts. The constructor reads client and user ids from the controller's
 * session and works out the two system-admin flags. Only when both ids are positive does it load
 * the license and notification subscriber service and call InitializePermissions. That method
 * fills survey-side flags when the session has the ServerApp mode and command-center flags when it
 * has CommandCenterApp; both blocks run if both flags are set. Aggregate properties OR the
 * individual flags together, and any flag that is not computed stays false.
 */
using Torrira.SAT.BLL;
using System;
using Evsano.API.Enums.Security;
using Evsano.API.DTO;
using Evsano.API.DTO.Client;
using Evsano.API.DTO.Panel;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Evsano.Framework;
using Torrira.SurveyEngine.BLL;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Evsano.API.DTO.Security;
using A4Survey.StateManagement;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Licensing;
using Evsano.Resources;
using Evsano.API.Enums.Client;

namespace A4Survey.Models
{
    public class MenuBarModel
    {
        /// <summary>
        /// Captured once in the constructor and reused later by GetMessagesCount, so the counts
        /// follow the client and user of the request that built the model.
        /// </summary>
        private int clientId;
        private int userId;
        private string userName;
        /// <summary>
        /// Remains null unless both ids are positive, which GetNotificationsCount relies on to
        /// return 0.
        /// </summary>
        private Torrira.Notifications.Core.Interfaces.ISubscriberService notificationSubscriberService;
        private ILicenseFacade license;

        /// <summary>
        /// Gets or sets the Application logo URL
        /// </summary>
        public string AppLogoURL { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="viewContext"></param>
        public MenuBarModel(ViewContext viewContext)
        {
            Controller controller = viewContext.Controller as Controller;
            clientId = controller.Context.Session.ClientId;
            userId = controller.Context.Session.User.Id;

            // User and Name are checked for null before the system data context is asked whether
            // that name belongs to a system administrator.
            UserIsSystemAdmin = controller.Context.Session.User != null
                                    && controller.Context.Session.User.Name != null
                                    && DataContext.System.IsUserSystemAdministrator(controller.Context.Session.User.Name);
            // Read from the ambient Context.Current session rather than from the controller, and
            // false when there is no command-center user.
            UserIsMultiModeSystemAdmin = Context.Current.Session.CommandCenterUser != null && Context.Current.Session.CommandCenterUser.IsSysAdmin;

            // When either id is 0 or negative, license, the subscriber service and every
            // permission flag keep their defaults (null or false), and userName stays null.
            if (userId > 0)
            {
                userName = controller.Context.Session.User.Name;
                if (clientId > 0)
                {
                    DataContext dataContext = DataContext.Get(clientId);
                    license = dataContext.License;
                    notificationSubscriberService = dataContext.User.GetSubscriberService(userId);
                    InitializePermissions(clientId, userId);
                }
            }
            
            // The logo URL defaults to null and the extra CSS to empty, so a missing setting
            // leaves AppLogoURL null and no style is produced.
            var appLogoUrl = ConfigManager.ApplicationConfig.GetString("ApplicationImageUrl_LogoMenu", null);
            var cssToken = ConfigManager.ApplicationConfig.GetString("ApplicationImageUrl_LogoMenuCSS", string.Empty);
            if (!string.IsNullOrEmpty(appLogoUrl))
            {
                // Produces a complete style attribute; e.g. URL "/img/logo.png" with CSS
                // "width:40px;" gives "style='background: url(/img/logo.png); background-repeat:
                // no-repeat; width:40px;'".
                AppLogoURL = string.Format("style='background: url({0}); background-repeat: no-repeat; {1}'", appLogoUrl, cssToken);
            }
        }

        /// <summary>
        /// Relies on the license field that the constructor sets just before the call; the feature
        /// permissions fetched below are loaded once and passed to each HasPermission check.
        /// </summary>
        private void InitializePermissions(int clientId, int userId)
        {
            SecurityFacade security = DataContext.Get(clientId).Security;

            ObjectPermissionsDTO appFeaturePermissions = security.GetFeaturePermissions(ObjectTypes.ApplicationFeature, userId);
            var client = DataContext.System.GetClient(clientId, true);

            UserIsAdministrator = security.IsUserAdministrator(userId);
            // These two mode flags pick which of the blocks below run; they are independent, so a
            // session may get both groups of flags or neither.
            var isSurveying = Context.Current.Session.HasFlag(ApplicationMode.ServerApp);
            var isCommandCenter = Context.Current.Session.HasFlag(ApplicationMode.CommandCenterApp);

            // && binds tighter than ||, so this reads as (not command center and the user-security
            // feature) or (command center and ViewArchive on Users in the multi-mode security).
            HasViewUsersAndGroups = !isCommandCenter && security.HasPermission(Features.UserSecurityAdministrator, appFeaturePermissions, userId)
                                    || isCommandCenter && MultiModeContext.Current.Security.HasPermission(ObjectType.Users, ObjectPermission.ViewArchive);
            HasMarketSight = !string.IsNullOrWhiteSpace(Context.Current.Session.MarketSight.UserId);
            // The same helper is called with true here and with false for
            // HasSalesforceCustomIntegration below; integrations in general need both this and
            // administrator rights.
            HasIntegrationsSalesforce = Torrira.Integrations.Salesforce.SfIntegrationCommonHelper.IsClientSfIntegrationEnabled(true);
            HasIntegrations = UserIsAdministrator && HasIntegrationsSalesforce;
            HasSalesforceCustomIntegration = Torrira.Integrations.Salesforce.SfIntegrationCommonHelper.IsClientSfIntegrationEnabled(false);

            if (isSurveying)
            {
                HasViewSurveysPermission = security.HasPermission(Features.SurveyAuthor, appFeaturePermissions, userId);
                HasViewSurveyConfiguration = security.HasPermission(Features.SurveyConfigurationAdministrator, appFeaturePermissions, userId);
                HasViewDistributionsPermission = security.HasPermission(Features.ManageDistributions, appFeaturePermissions, userId);
                HasViewDistributionConfiguration = security.HasPermission(Features.DistributionConfigurationAdministrator, appFeaturePermissions, userId);
                // Managing the exclusion list also requires that the user may read PII, not just
                // the feature permission.
                HasManageExclusionListPermission = security.HasPermission(Features.ManageExclusionList, appFeaturePermissions, userId) && security.CanReadPII(userId);
                // Lookup tables, panel and reporting below are gated twice: the client's license
                // must include the feature and the user must hold the permission.
                HasLookupTablesPermission = license.HasFeature(FeatureType.AccessManagement) && security.HasPermission(Features.ManageLookupTables, appFeaturePermissions, userId);
                // The chained assignment gives both offline flags the same license-based value.
                HasOfflineMessagingPermission = HasOfflineFeature = license.HasFeature(FeatureType.OfflineApp);
                HasSMSFeature = license.HasFeature(FeatureType.SMS);
                HasViewPanelPermission = license.HasFeature(FeatureType.Panel) && security.HasPermission(Features.ViewPanel, appFeaturePermissions, userId);
                HasViewOnlineConnectionsPermission = security.HasPermission(Features.AppConnectivityAdministrator, appFeaturePermissions, userId);

                // Library access uses the overload that takes a library category and user id,
                // without the application feature permissions.
                HasViewMultimediaLibraryPermission = security.HasPermission(Libraries.MultiMediaCategories, userId);
                HasViewThemeLibraryPermission = security.HasPermission(Libraries.ThemeCategories, userId);
                HasViewQuestionLibraryPermission = security.HasPermission(Libraries.QuestionCategories, userId);
                HasViewEmailTemplateLibraryPermission = security.HasPermission(Libraries.EmailTemplateCategories, userId);
                HasViewSurveyTemplateLibraryPermission = security.HasPermission(Libraries.SurveyTemplateCategories, userId);

                HasViewLicenses = security.HasPermission(Features.ManageLicenses, appFeaturePermissions, userId);

                HasSurveyReportingPermission = license.HasFeature(FeatureType.Reporting) && security.HasPermission(Features.View_WebReports, appFeaturePermissions, userId);
                HasSurveyReportingPublishPermission = security.HasPermission(Features.Publish_Reports, appFeaturePermissions, userId);
                HasA4SViewReportingSetupPermission = security.HasPermission(Features.ReportingSetupAdministrator, appFeaturePermissions, userId);

                EnableTorriraAudience = DataContext.Current.Configuration.GetClientSetting<bool>("EnableTorriraAudience");
            }

            if (isCommandCenter)
            {
                var systemSettings = MultiModeContext.System.GetSystemSettings();
                // This single reporting-administration feature also grants project reporting,
                // report publishing and reporting setup below, each via an OR.
                bool hasCCReportingPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.ReportingAdministration);

                CAPIEnabled = systemSettings.CAPIEnabled;
                HasCCReadPII = MultiModeContext.Current.Security.HasFeature(FeaturePermission.ReadPII);
                HasProjectPermission = MultiModeContext.Current.Security.HasPermission(ObjectType.Project, ObjectPermission.ViewArchive);
                // CAPI dashboard and CAPI messaging are both off whenever the system settings have
                // CAPI disabled, whatever the user's features.
                HasCAPIDashboardPermission = CAPIEnabled && MultiModeContext.Current.Security.HasFeature(FeaturePermission.CAPIDashboard);
                HasMonitoringPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.Monitoring);
                HasTaskSchedulesPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.TaskSchedules);
                HasCAPIMessagingPermission = CAPIEnabled && MultiModeContext.Current.Security.HasFeature(FeaturePermission.CAPIMessaging);
                HasProjectReportingPermission =  MultiModeContext.Current.Security.HasFeature(FeaturePermission.ProjectReporting)
                                                 || hasCCReportingPermission;
                HasProjectReportingPublishPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.PublishReports)
                                                       || hasCCReportingPermission;
                HasQuestionnairesPermission = MultiModeContext.Current.Security.HasPermission(ObjectType.Questionnaire, ObjectPermission.ViewArchive);
                HasTimeZoneSettingsPermission = MultiModeContext.Current.Security.HasPermission(ObjectType.TimeZoneSettings, ObjectPermission.ModifyTimeZoneSettings);
                HasDoNotCallPermission = MultiModeContext.Current.Security.HasPermission(ObjectType.TimeZoneSettings, ObjectPermission.ModifyDoNotCall);
                HasLongTablePermission = MultiModeContext.Current.Security.HasPermission(ObjectType.LongTable, ObjectPermission.ViewArchive);
                HasPhoneTemplatePermission = MultiModeContext.Current.Security.HasPermission(ObjectType.DialSheetTemplate, ObjectPermission.ViewArchive);
                HasWorkstationsPermission = MultiModeContext.Current.Security.HasPermission(ObjectType.Workstations, ObjectPermission.ViewArchive);
                HasWebSpacesPermission = MultiModeContext.Current.Security.HasPermission(ObjectType.WebSpace, ObjectPermission.ViewArchive);
                // The system-module permission is checked against the root node returned here.
                var systemModulesRoot = MultiModeContext.Current.Security.GetSystemModulesRoot();
                HasSystemModulePermission = MultiModeContext.Current.Security.HasPermission(systemModulesRoot, ObjectType.SystemModule, ObjectPermission.ViewArchive);
                HasCCUseSecurity = MultiModeContext.Current.Security.HasFeature(FeaturePermission.UseSecurity);
                HasCCViewReportingSetupPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.ReportingSetup)
                                                    || hasCCReportingPermission;
                string baseUrl = DataContext.Current.Configuration.GetClientSetting<string>("TelephonyDashboard_BaseUrl", String.Empty);
                // The telephony dashboard needs three things: telephony servers in the system
                // settings, a non-blank TelephonyDashboard_BaseUrl client setting and the feature
                // permission.
                HasTelephonyDashboardPermission = systemSettings.HasTelephonyServers && !string.IsNullOrWhiteSpace(baseUrl) && MultiModeContext.Current.Security.HasFeature(FeaturePermission.TelephonyDashboard);
                // Set true whenever the command-center block runs; outside that mode it stays
                // false.
                HasProjectMenuPermission = true;
                HasProjectWorkflowAssignmentPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.ProjectWorkflowAssignment);
                HasProjectWorkflowEditingPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.ProjectWorkflowEditing);
            }
        }

        /// <summary>
        /// A4S administrator
        /// </summary>
        public bool UserIsAdministrator { get; private set; }

        /// <summary>
        /// A4S System administrator
        /// </summary>
        public bool UserIsSystemAdmin { get; private set; }

        /// <summary>
        /// CC System administrator
        /// </summary>
        public bool UserIsMultiModeSystemAdmin { get; private set; }

        /// <summary>
        /// MarketSight use enable
        /// </summary>
        public bool HasMarketSight { get; private set; }
        /// <summary>
        /// CC Contexts
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ContextDTO> Contexts()
        {
            // Queried from the system on every call; nothing is cached in the model.
            return MultiModeContext.System.GetSynchronizedContexts();
        }
        /// <summary>
        /// CC Context
        /// </summary>
        public string CurrentContext
        {
            // Read live from the session's command-center user on each access.
            get { return Context.Current.Session.CommandCenterUser.Context; }
        }

        /// <summary>
        /// Get the user's name
        /// </summary>
        /// <returns></returns>
        public string GetUserName()
        {
            // Administrators with a non-blank context get it appended; e.g. name "admin" and
            // context "EU" give "admin (EU)", otherwise the plain name is returned.
            return (Context.Current.Session.CommandCenterUser.IsSysAdmin && !string.IsNullOrWhiteSpace(this.CurrentContext))
                ? string.Format("{0} ({1})", userName, this.CurrentContext)
                : userName;
        }
        /// <summary>
        /// CC ProjectMenu
        /// </summary>
        public bool HasProjectMenuPermission { get; private set; }

        /// <summary>
        /// CC Project Workflow can be assigned to project and data sets
        /// </summary>
        public bool HasProjectWorkflowAssignmentPermission { get; private set; }

        /// <summary>
        /// CC Project Workflow add/update/delete
        /// </summary>
        public bool HasProjectWorkflowEditingPermission { get; private set; }

        /// <summary>
        /// CC Project
        /// </summary>
        public bool HasProjectPermission { get; private set; }

        /// <summary>
        /// CC CAPI Dashboard
        /// </summary>
        public bool HasCAPIDashboardPermission { get; private set; }

        /// <summary>
        /// CC Telephony Dashboard
        /// </summary>
        public bool HasTelephonyDashboardPermission { get; private set; }

        /// <summary>
        /// CC Monitoring
        /// </summary>
        public bool HasMonitoringPermission { get; private set; }

        /// <summary>
        /// CC Questionnaires
        /// </summary>
        public bool HasQuestionnairesPermission { get; private set; }

        /// <summary>
        /// CC ScheduledTask
        /// </summary>
        public bool HasTaskSchedulesPermission { get; private set; }

        /// <summary>
        /// CC CAPI enabled
        /// </summary>
        public bool CAPIEnabled { get; private set; }

        /// <summary>
        /// CC TimeZone options settings
        /// </summary>
        public bool HasTimeZoneSettingsPermission { get; private set; }

        /// <summary>
        /// CC do not call disclaimer
        /// </summary>
        public bool HasDoNotCallPermission { get; private set; }

        /// <summary>
        /// CC Long tables
        /// </summary>
        public bool HasLongTablePermission { get; private set; }

        /// <summary>
        /// CC Dial sheet templates
        /// </summary>
        public bool HasPhoneTemplatePermission { get; private set; }

        /// <summary>
        /// CC Workstations
        /// </summary>
        public bool HasWorkstationsPermission { get; private set; }

        /// <summary>
        /// CC WebSpaces
        /// </summary>
        public bool HasWebSpacesPermission { get; private set; }

        /// <summary>
        /// CC LongTables
        /// </summary>
        public bool HasLongTablesPermission { get; private set; }

        /// <summary>
        /// CC System Modules
        /// </summary>
        public bool HasSystemModulePermission { get; private set; }

        /// <summary>
        /// CC ReadPII
        /// </summary>
        public bool HasCCReadPII { get; private set; }

        /// <summary>
        /// CC Multi Mode Settings?
        /// </summary>
        public bool HasViewMultiModeSettingsPermission
        {
            // True if any command-center settings entry is available; the CAPI dashboard term
            // counts only when CAPI is enabled.
            get { return this.HasTimeZoneSettingsPermission || this.HasDoNotCallPermission || this.HasLongTablePermission || this.HasPhoneTemplatePermission || this.HasWorkstationsPermission || this.HasWebSpacesPermission || this.HasLongTablesPermission || this.HasSystemModulePermission || (this.CAPIEnabled && this.HasCAPIDashboardPermission) || this.HasProjectWorkflowEditingPermission; }
        }
        /// <summary>
        /// A4S Library
        /// </summary>
        public bool HasLibraryPermission
        {
            // Library flags are set only in ServerApp mode, so this is false in a
            // command-center-only session.
            get { return this.HasViewMultimediaLibraryPermission || this.HasViewThemeLibraryPermission || this.HasViewQuestionLibraryPermission || this.HasViewEmailTemplateLibraryPermission || this.HasViewSurveyTemplateLibraryPermission; }
        }

        /// <summary>
        /// A4S CC View Media Library
        /// </summary>
        public bool HasViewMultimediaLibraryPermission { get; private set; }

        /// <summary>
        /// A4S Theme library
        /// </summary>
        public bool HasViewThemeLibraryPermission { get; private set; }

        /// <summary>
        /// A4S Question library
        /// </summary>
        public bool HasViewQuestionLibraryPermission { get; private set; }

        /// <summary>
        /// A4S Email library
        /// </summary>
        public bool HasViewEmailTemplateLibraryPermission { get; private set; }

        /// <summary>
        /// A4S Survey Template library
        /// </summary>
        public bool HasViewSurveyTemplateLibraryPermission { get; private set; }

        /// <summary>
        /// A4S View Panel
        /// </summary>
        public bool HasViewPanelPermission { get; private set; }

        /// <summary>
        /// A4S Reporting
        /// </summary>
        public bool HasSurveyReportingPermission { get; private set; }

        /// <summary>
        /// CC Project Reporting
        /// </summary>
        public bool HasProjectReportingPermission { get; private set; }

        /// <summary>
        /// A4S Publish Report
        /// </summary>
        public bool HasSurveyReportingPublishPermission { get; private set; }

        /// <summary>
        /// CC Publish Project Reports
        /// </summary>
        public bool HasProjectReportingPublishPermission { get; private set; }

        /// <summary>
        /// A4S Settings permission?
        /// </summary>
        public bool HasViewSettingsPermission
        {
            // Mixes survey-side and command-center flags, so either mode can make the settings
            // menu visible.
            get { return this.HasViewUsersAndGroups || this.HasCCUseSecurity || this.HasViewSurveyConfiguration || this.HasViewDistributionConfiguration || this.HasViewLicenses || this.HasViewOnlineConnectionsPermission || this.HasViewDistributionsPermission || this.HasManageExclusionListPermission || this.HasA4SViewReportingSetupPermission || this.HasCCViewReportingSetupPermission; }
        }

        /// <summary>
        /// CC Messaging permission (Capi/Telephone)
        /// </summary>
        public bool HasCAPIMessagingPermission { get; private set; }

        /// <summary>
        /// A4S Offline messaging
        /// </summary>
        public bool HasOfflineMessagingPermission { get; private set; }

        
        /// <summary>
        /// A4S Has available integrations
        /// </summary>
        public bool HasIntegrations { get; private set; }

        /// <summary>
        /// A4S Has SalesForce integration
        /// </summary>
        public bool HasIntegrationsSalesforce { get; private set; }

        /// <summary>
        /// A4S Has SalesForce custom integration
        /// </summary>
        public bool HasSalesforceCustomIntegration { get; private set; }

        /// <summary>
        /// A4S Has Users and Groups
        /// </summary>
        public bool HasViewUsersAndGroups { get; private set; }

        /// <summary>
        /// CC Security - Use Security
        /// </summary>
        public bool HasCCUseSecurity { get; private set; }

        /// <summary>
        /// A4S View Surveys Config
        /// </summary>
        public bool HasViewSurveyConfiguration { get; private set; }

        /// <summary>
        /// A4S View Distributions Config
        /// </summary>
        public bool HasViewDistributionConfiguration { get; private set; }

        /// <summary>
        /// A4S View Licenses
        /// </summary>
        public bool HasViewLicenses { get; private set; }

        /// <summary>
        /// A4S View Distributions
        /// </summary>
        public bool HasViewDistributionsPermission { get; private set; }

        /// <summary>
        /// A4S Manage Exclusion List
        /// </summary>
        public bool HasManageExclusionListPermission { get; private set; }

        /// <summary>
        /// A4S View Reporting
        /// </summary>
        public bool HasA4SViewReportingSetupPermission { get; private set; }

        /// <summary>
        /// CC View Reporting
        /// </summary>
        public bool HasCCViewReportingSetupPermission { get; private set; }

        /// <summary>
        /// A4S Lookup Tables
        /// </summary>
        public bool HasLookupTablesPermission { get; private set; }

        /// <summary>
        /// A4S has offline feature (Old)
        /// </summary>
        public bool HasOfflineFeature { get; private set; }

        /// <summary>
        /// A4S has sms feature
        /// </summary>
        public bool HasSMSFeature { get; private set; }

        /// <summary>
        /// A4S View Open connections
        /// </summary>
        public bool HasViewOnlineConnectionsPermission { get; private set; }

        /// <summary>
        /// A4S View surveys
        /// </summary>
        public bool HasViewSurveysPermission { get; private set; }

        /// <summary>
        /// A4S Audience enabled?
        /// </summary>
        public bool EnableTorriraAudience { get; private set; }

        /// <summary>
        /// A4S notifications
        /// </summary>
        /// <returns></returns>
        public int GetNotificationsCount()
        {
            // Returns 0 when no subscriber service was loaded, that is when the user or client id
            // was not positive; otherwise the unread count is fetched on each call.
            return (notificationSubscriberService == null) ? 0 : notificationSubscriberService.GetUnreadEventsCount();
        }

        /// <summary>
        /// Return messages each
        /// </summary>
        /// <param name="capiMessageCount"></param>
        /// <param name="offlineMessageCount"></param>
        public void GetMessagesCount(out int capiMessageCount, out int offlineMessageCount)
        {
            // Both outputs start at zero so the caller gets 0 for any mode or feature that is not
            // active.
            capiMessageCount = 0;
            offlineMessageCount = 0;

            // The license is fetched again from clientId rather than taken from the field set in
            // the constructor.
            var license = DataContext.Get(clientId).License;

            if (Context.Current.Session.HasFlag(ApplicationMode.CommandCenterApp))
            {
                // The CAPI count needs command-center mode, CAPI enabled in system settings and
                // the CAPI messaging feature, the same conditions as HasCAPIMessagingPermission.
                if (MultiModeContext.System.GetSystemSettings().CAPIEnabled
                    && MultiModeContext.Current.Security.HasFeature(FeaturePermission.CAPIMessaging))
                    capiMessageCount = MultiModeContext.Current.Messaging.GetMessagesCount();
            }

            // The offline count needs ServerApp mode and the OfflineApp license feature and is
            // read for the stored user id.
            if (Context.Current.Session.HasFlag(ApplicationMode.ServerApp)
                && license.HasFeature(FeatureType.OfflineApp))
                offlineMessageCount = DataContext.Get(clientId).Message.GetOfflineMessagesUnreadCount(userId);
        }

        public bool IsSurveyTemplatesEnabled
        {
            // Looks up the toggle by the enum member's name as a client setting, defaulting to
            // false, and reads it again on every access.
            get { return DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableSurveyTemplates.ToString(), false); }
        }
    }
}
