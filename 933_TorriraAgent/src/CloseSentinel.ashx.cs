/*
 * Static page methods let the browser page read the agent's configuration, write client log lines,
 * manage project assignments and end the HTTP session. Almost every method reads or writes
 * per-user state in UserSession.UsrSession (its loginSession and ServerSession) and
 * application-wide values in HttpContext Application state. For assignments, GetProjectAssignment
 * builds the first one with help from getCatiBaseUrl and UserCanAutoSwitchProject.
 * GetNewProjetAssignment replaces it when the workflow changes, and SwitchProjetAssignment either
 * prepares a redirect or does sign-off and project sign-on before a switch. SwitchProjetAssignment
 * records a redirect qualifier that the next GetProjectAssignment reads and then resets, so those
 * two calls must happen in that order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Torrira.Common.Logging;
using Torrira.Service;
using Torrira.Common;
using Torrira.ReadOnly;
using System.Web.Services;
using System.IO;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Reflection;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Web.Configuration;
using Torrira.Agent.UIHelper;
using Torrira.Agent.Data;
using NLog;
using Torrira.Agent.Business;
using Torrira.Agent.DataSource;
using Torrira.Data.WebServices;

namespace Torrira.Agent
{
    public partial class CloseSentinel : BasePage
    {
        /// <summary>
        /// Builds the advanced calling options for the page. When Advanced is on, the advanced
        /// parameters for the current module are reloaded first, so the dictionaries and flags read
        /// below reflect that module. Each AdvanceTransferLine entry becomes one option, and the
        /// option count always equals that dictionary's entry count.
        /// </summary>
        [WebMethod()]
        public static AdanceSetting getAdvanceSetting()
        {
            AdanceSetting g_AgentAdvanceSetting = new AdanceSetting();

            if (UserSession.UsrSession.ServerSession.Advanced == true)
            {
                SessionLoader.SetAdvancedFeatureParameters(UserSession.UsrSession.loginSession.ProntoModuleId);
            }

            g_AgentAdvanceSetting.m_selectOptions = new List<SelectOption>();

            // The phone number is looked up under the same key in AdvanceTransferPhoneNo; when the
            // key is absent TryGetValue leaves sz_PhoneNo null and the option is still added with
            // null Text.
            foreach (KeyValuePair<string, string> item in UserSession.UsrSession.ServerSession.AdvanceTransferLine)
            {
                UserSession.UsrSession.ServerSession.AdvanceTransferPhoneNo.TryGetValue(item.Key, out string sz_PhoneNo);
                g_AgentAdvanceSetting.m_selectOptions.Add(new SelectOption() { Value = item.Value, Text = sz_PhoneNo });
                VxLogger.Instance.LogDebug(string.Format("{0}|getAdvanceSetting> adding phone number   : {1}", UserSession.UsrSession.loginSession.getPrint(), sz_PhoneNo));
            }

            // The four flags are read after the reload above, so they match the option list just
            // built.
            g_AgentAdvanceSetting.m_bAdvanceModeEnable = UserSession.UsrSession.ServerSession.Advanced;
            g_AgentAdvanceSetting.m_bUserDialingEnable = UserSession.UsrSession.ServerSession.AdvanceUserDialing;
            g_AgentAdvanceSetting.m_bConferenceEnable = UserSession.UsrSession.ServerSession.AdvanceConference;
            g_AgentAdvanceSetting.m_bTransferEnable = UserSession.UsrSession.ServerSession.AdvanceTransfer;

            VxLogger.Instance.LogDebug(string.Format("{0}|getAdvanceSetting> advance mode enable   : {1}", UserSession.UsrSession.loginSession.getPrint(), g_AgentAdvanceSetting.m_bAdvanceModeEnable));
            VxLogger.Instance.LogDebug(string.Format("{0}|getAdvanceSetting> Conference enable     : {1}", UserSession.UsrSession.loginSession.getPrint(), g_AgentAdvanceSetting.m_bConferenceEnable));
            VxLogger.Instance.LogDebug(string.Format("{0}|getAdvanceSetting> Transfer enable       : {1}", UserSession.UsrSession.loginSession.getPrint(), g_AgentAdvanceSetting.m_bTransferEnable));
            VxLogger.Instance.LogDebug(string.Format("{0}|getAdvanceSetting> User dialing enable    : {1}", UserSession.UsrSession.loginSession.getPrint(), g_AgentAdvanceSetting.m_bUserDialingEnable));
            return g_AgentAdvanceSetting;
        }

        /// <summary>
        /// Echoes the requested class name back and fills m_CssBodyName only when Global.VisualCue
        /// has that key; otherwise that field keeps the value CSSClassName gives it on
        /// construction.
        /// </summary>
        [WebMethod()]
        public static CSSClassName getCssClassName(string ClassName)
        {
            CSSClassName cssClassName = new CSSClassName();
            cssClassName.m_ClassName = ClassName;

            if (Global.VisualCue.ContainsKey(ClassName))
            {
                cssClassName.m_CssBodyName = Global.VisualCue[ClassName];
            }

            return cssClassName;
        }

        /// <summary>
        /// Copies application-level UI settings from Application state plus two values from the
        /// user's session into one object for the page. Each (bool) and (int) cast unboxes, so
        /// every key read that way must be present and hold exactly that type, or the call throws;
        /// the two ToString() reads also need their key to be present.
        /// </summary>
        [WebMethod()]
        public static ProntoSetting getProntoSetting()
        {
            ProntoSetting m_ProntoSeting = new ProntoSetting();
            m_ProntoSeting.m_szFrameLayoutDocument = (string)HttpContext.Current.ApplicationInstance.Application["MainLayout"];
            m_ProntoSeting.m_bAllowAutoPreviewCall = UserSession.UsrSession.ServerSession.AllowCallDelayInPreview;
            m_ProntoSeting.m_bLogEnable = (bool)HttpContext.Current.ApplicationInstance.Application["LogEnable"];
            m_ProntoSeting.m_bAlert = (bool)HttpContext.Current.ApplicationInstance.Application["DisplayAlert"];
            m_ProntoSeting.m_bVisualCue = (bool)HttpContext.Current.ApplicationInstance.Application["VisualCue"];
            m_ProntoSeting.m_szNoMoreSampleMsg = HttpContext.Current.ApplicationInstance.Application["DisplayNoMoreSampleMsg"].ToString();
            m_ProntoSeting.m_bAdvanceLogTrace = (bool)HttpContext.Current.ApplicationInstance.Application["AdvanceLogTrace"];
            m_ProntoSeting.m_iAgentDialPadTimeout = (int)HttpContext.Current.ApplicationInstance.Application["DialPadDialingTimeout"];
            m_ProntoSeting.m_szBackgroundColor = HttpContext.Current.ApplicationInstance.Application["BackgroundColorOnDialpadTimeout"].ToString();
            m_ProntoSeting.m_bCustomAlert = (bool)HttpContext.Current.ApplicationInstance.Application["CustomAlert"];
            m_ProntoSeting.m_bManualDialPadCloseButton = (bool)HttpContext.Current.ApplicationInstance.Application["ManualDialPadCloseButton"];
            m_ProntoSeting.m_bConsoleDebugEnable = (bool)HttpContext.Current.ApplicationInstance.Application["ConsoleDebugEnable"];
            m_ProntoSeting.m_szBlendUrl = (string)HttpContext.Current.ApplicationInstance.Application["InboundWaitPage"];
            m_ProntoSeting.m_bPreventBack = (bool)HttpContext.Current.ApplicationInstance.Application["PreventBack"];
            m_ProntoSeting.m_iUserId = UserSession.UsrSession.loginSession.UserId;
            m_ProntoSeting.m_iAssigmentDialogTimeout = (int)HttpContext.Current.ApplicationInstance.Application["AssignmentDialogTimeout"];
            m_ProntoSeting.m_iSessionTimeoutDialogTimeout = (int)HttpContext.Current.ApplicationInstance.Application["SessionTimeoutDialogTimeout"];

            m_ProntoSeting.m_bSessionTimeoutEnable = (bool)HttpContext.Current.ApplicationInstance.Application["SessionTimeoutEnable"];

            // The dump is written only when the helper reports Debug logging as enabled, so the
            // extra lines cost nothing otherwise; only some of the fields are dumped.
            if (AgentDataStore.isLogLevelEnable(NLog.LogLevel.Debug, 2))
            {
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> dumping pronto setting");
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> auto preview call      : {0}", m_ProntoSeting.m_bAllowAutoPreviewCall);
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> main Layout document   : {0}", m_ProntoSeting.m_szFrameLayoutDocument);
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> log enale              : {0}", m_ProntoSeting.m_bLogEnable);
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> dial pad close button  : {0}", m_ProntoSeting.m_bManualDialPadCloseButton);
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> Console Debug          : {0}", m_ProntoSeting.m_bConsoleDebugEnable);
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> Blend inbound Url      : {0}", m_ProntoSeting.m_szBlendUrl);
                AgentDataStore.LogDebug(m_ProntoSeting.m_iUserId, "getProntoSetting> user id                : {0}", m_ProntoSeting.m_iUserId);
            }

            return m_ProntoSeting;
        }

        /// <summary>
        /// Only writes a debug line tagged with the session print; the parameter is not read.
        /// </summary>
        [WebMethod()]
        public static void SignOffOnClose(Parameter parameter)
        {
            VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.SignOffOnClose - Project Signoff on Page unload", UserSession.UsrSession.loginSession.getPrint()));
        }

        /// <summary>
        /// Client-supplied text is prefixed with the session print and written at error level when
        /// isError is true, otherwise as a plain message.
        /// </summary>
        [WebMethod()]
        public static void WriteLogMessage(string _errMsg, bool isError)
        {
            if (isError)
            {
                VxLogger.Instance.LogError(string.Format("{0}{1}", UserSession.UsrSession.loginSession.getPrint(), _errMsg));
            }
            else
            {
                VxLogger.Instance.LogMessage(string.Format("{0}{1}", UserSession.UsrSession.loginSession.getPrint(), _errMsg));
            }
        }

        /// <summary>
        /// Tells the page which log levels the server's debug logger has enabled. Levels are tested
        /// from least to most verbose and Set is called with 1 to 5 for each enabled one, in that
        /// order. With NLog at Info, for example, the calls are Set(1), Set(2), Set(3). Debug (4)
        /// and Trace (5) are passed on only when the application LogEnable flag is also true.
        /// </summary>
        [WebMethod()]
        public static LogLevelSetting getLogSetting()
        {
            LogLevelSetting logLevelSetting = new LogLevelSetting();

            bool isDebugEnable = (bool)HttpContext.Current.ApplicationInstance.Application["LogEnable"];
            Logger logger = VxLogger.Instance.DebugLogger;

            if (logger.IsErrorEnabled)
            {
                logLevelSetting.Set(1);
            }

            if (logger.IsWarnEnabled)
            {
                logLevelSetting.Set(2);
            }

            if (logger.IsInfoEnabled)
            {
                logLevelSetting.Set(3);
            }

            if (logger.IsDebugEnabled)
            {
                if (isDebugEnable)
                    logLevelSetting.Set(4);
            }

            if (logger.IsTraceEnabled)
            {
                if (isDebugEnable)
                    logLevelSetting.Set(5);
            }

            return logLevelSetting;
        }

        /// <summary>
        /// Writes a client log line through the server's debug logger at the requested level.
        /// Unlike the other methods it works without a login: the prefix falls back to the fixed
        /// no-session text when UsrSession or its loginSession is null. An iLogLevel that matches
        /// no AgentRichLogLevel case is dropped without any output.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static void Write(int iLogLevel, string szMessage)
        {
            string szSessionInfo = "No-Agent-Session| ";

            if (UserSession.UsrSession != null)
            {
                if (UserSession.UsrSession.loginSession != null)
                {
                    szSessionInfo = UserSession.UsrSession.loginSession.getPrint();
                }
            }

            // Each case writes the same prefix-plus-message text, whether it uses szFinalMessage
            // or formats it again.
            string szFinalMessage = String.Format("{0}{1}", szSessionInfo, szMessage);

            Logger logger = VxLogger.Instance.DebugLogger;

            switch (iLogLevel)
            {
                case (int)AgentRichLogLevel.Error:
                    {
                        logger.Error(szFinalMessage);
                    }
                    break;

                case (int)AgentRichLogLevel.Warning:
                    {
                        logger.Warn(String.Format("{0}{1}", szSessionInfo, szMessage));
                    }
                    break;

                case (int)AgentRichLogLevel.Information:
                    {
                        logger.Info(szFinalMessage);
                    }
                    break;

                case (int)AgentRichLogLevel.Debug:
                    {
                        logger.Debug(String.Format("{0}{1}", szSessionInfo, szMessage));
                    }
                    break;

                case (int)AgentRichLogLevel.Trace:
                    {
                        logger.Trace(String.Format("{0}{1}", szSessionInfo, szMessage));
                    }
                    break;
            }
        }

        [System.Web.Services.WebMethod()]
        public static void Ping()
        {
            // Do nothing, It allow to keep session alive
        }

        /// <summary>
        /// Stores the phone extension, its type and the dialer from the client in the server
        /// session, then logs the resulting values. The station number changes only when stationno
        /// is non-empty; an empty string keeps the previous StationNo. Convert.ToInt32 throws
        /// FormatException for non-numeric text, and a null stationno fails at Length.
        /// </summary>
        [WebMethod()]
        public static void SetAgentCallInfo(AgentCallInfo AgentCallInfo)
        {
            uint userid = UserSession.UsrSession.loginSession.UserId;

            UserSession.UsrSession.ServerSession.ExtPhone = AgentCallInfo.extphone;
            UserSession.UsrSession.ServerSession.ExtType = AgentCallInfo.exttype;
            UserSession.UsrSession.ServerSession.Dialer = AgentCallInfo.dialer;

            if (AgentCallInfo.stationno.Length > 0)
            {
                UserSession.UsrSession.loginSession.StationNo = Convert.ToInt32(AgentCallInfo.stationno);
            }

            AgentDataStore.LogInfo(userid, "SetAgentCallInfo> setting agent information -- stationno {0} , phone {1}, station type {2}, prontoServer {3}",
                            UserSession.UsrSession.loginSession.StationNo,
                            UserSession.UsrSession.ServerSession.ExtPhone,
                            UserSession.UsrSession.ServerSession.ExtType,
                            UserSession.UsrSession.ServerSession.Dialer);
        }

        /// <summary>
        /// Pairs the mapped code and its localized text for the same input code. Each lookup falls
        /// back on its own, so the two results can come from different entries.
        /// </summary>
        [WebMethod()]
        public static ProntoCodeResult GetProntoCallResult(string callResult)
        {
            ProntoCodeResult result = new ProntoCodeResult();
            result.m_ProntoCallResult = CloseSentinel.GetProntoCodeMapping(callResult);
            result.m_ProntoCallResultText = CloseSentinel.GetProntoCodeText(callResult);
            return result;
        }

        /// <summary>
        /// Ends the agent's session at once after logging why. Logout gets the current session in
        /// "immediate" mode before the session cookies are invalidated for the same request and
        /// response.
        /// </summary>
        [WebMethod()]
        public static void badClosing(string szMessage)
        {
            VxLogger.Instance.LogWarning(string.Format("{0}|badClosing> we are about to logoff the agent ... {1}", UserSession.UsrSession.loginSession.getPrint(), szMessage));
            Global.Logout(HttpContext.Current.Session, "immediate", false);
            Global.InvalidateSessionCookies(HttpContext.Current.Request, HttpContext.Current.Response, HttpContext.Current.Session);
        }

        /// <summary>
        /// Moves the login session to the module named in the assignment. The module, CATI id and
        /// names come from SelectedProjectsInfo under the module id. Any exception, such as a
        /// missing key, is logged and the assignment is returned. Fields already written before the
        /// failing line stay changed, so ProntoModuleId may point to the new module while the names
        /// do not.
        /// </summary>
        [WebMethod()]
        public static ProjectAssignment GetSessionManagementCatiAssignment(ProjectAssignment Assignment)
        {
            // InvariantCulture keeps the dictionary key a plain digit string, so 42 becomes "42"
            // whatever the server culture is.
            string szModuleId = Assignment.m_iProntoModuleId.ToString(CultureInfo.InvariantCulture);

            try
            {
                // Switching to the module that is already current is allowed; it only produces a
                // warning.
                if (Assignment.m_iProntoModuleId == UserSession.UsrSession.loginSession.ProntoModuleId)
                {
                    AgentDataStore.LogWarning(Assignment.m_iUserId, "GetSessionManagementCatiAssignment> The session manager is about to switch projet on the same pronto module id {0} which is not normal. When switching ", Assignment.m_iProntoModuleId);
                }

                UserSession.UsrSession.loginSession.ProntoModuleId = Assignment.m_iProntoModuleId;
                UserSession.UsrSession.loginSession.CatiModuleId = Convert.ToUInt32(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[szModuleId]["CatiId"].Value);
                UserSession.UsrSession.loginSession.ProntoModuleName = UserSession.UsrSession.ServerSession.SelectedProjectsInfo[szModuleId]["ProntoModuleName"].Value;
                UserSession.UsrSession.loginSession.CatiModuleName = UserSession.UsrSession.ServerSession.SelectedProjectsInfo[szModuleId]["CatiName"].Value;

                // CATI properties are looked up by the assignment's own m_iCatiModuleId and then
                // copied into the assignment together with the session management data.
                BaseCatiProperty catiProperties = CloseSentinel.getCatiBaseUrl(Assignment.m_iCatiModuleId);
                Assignment.SetCatiInfo(Assignment.m_iUserId, catiProperties, UserSession.UsrSession.ServerSession);
                Assignment.SetSessionManagementAssignment(UserSession.UsrSession.loginSession);
                AgentDataStore.LogInfo(Assignment.m_iUserId, "GetSessionManagementCatiAssignment> The session manager is about to switch projet {0}", Assignment.getProjectInfo());

                // getCatiBaseUrl sets m_bCrossDomain when the CATI project's intweb server differs
                // from the session's; here that is only logged.
                if (catiProperties.m_bCrossDomain == true)
                {
                    AgentDataStore.LogWarning(Assignment.m_iUserId, "GetSessionManagementCatiAssignment> Cross domaine violation is detected -- the url mismatched");
                }
            }
            catch (Exception ex)
            {
                AgentDataStore.LogError(Assignment.m_iUserId, "GetSessionManagementCatiAssignment> Exception caugth when getting  -- {0}", ex.Message);
            }

            return Assignment;
        }

        /// <summary>
        /// Fills the first project assignment for the page from the session, the CATI module
        /// settings, the switch permission and the workflow data. It also records current and
        /// previous intweb sessions in the agent session info. It then decides whether the agent
        /// starts idle (m_bLastCall true) from the redirect qualifier left by
        /// SwitchProjetAssignment. Finally it resets that qualifier and stores the assignment in
        /// AgentDataStore.
        /// </summary>
        [WebMethod()]
        public static ProjectAssignment GetProjectAssignment(ProjectAssignment Project)
        {
            uint userid = UserSession.UsrSession.loginSession.UserId;

            string AssociateCatiProject;
            // The call delay is looked up for the login session's current CATI module and kept in
            // the server session for later use.
            UserSession.UsrSession.ServerSession.ProntoCalldelay = UserDataDS.GetProntoDelayForCatiModule(UserSession.UsrSession.loginSession.CatiModuleId, out AssociateCatiProject);

            Project.SetAgentDataSession(UserSession.UsrSession);
            Project.m_CatiProperties = CloseSentinel.getCatiBaseUrl(Project.m_iCatiModuleId);
            Project.m_bCanSwitchProject = CloseSentinel.UserCanAutoSwitchProject();
            Project.m_bAssignmentFeatureEnable = AgentDataStore.isWorkFlowItemAssigned(userid);
            Project.m_iWorkflowModuleCount = AgentDataStore.getWorkflowItemCount(userid);
            Project.m_bAssignmentFeatureEnable = AgentDataStore.isWorkFlowItemAssigned(userid);
            Project.m_iWorkflowModuleCount = AgentDataStore.getWorkflowItemCount(userid);

            // When stored agent session info exists, the previous intweb URL and session GUID go
            // to the page. The current URL and GUID from this assignment are then written back,
            // and SetPreviousIntwebSessionParameters is called with them.
            AgentDataStore.AgentSessionInfo info = AgentDataStore.GetAgentSession(userid);

            if (info != null)
            {
                Project.m_szPreviousIntwebUrl = info.m_szPreviousIntwebUrl;
                Project.m_szPreviousSessionGuid = info.m_szPreviousSessionGuid;
                info.m_szCurrentIntwebUrl = Project.m_CatiProperties.m_CatiUrl;
                info.m_szCurrentSessionGuid = Project.m_szSessionGuid;
                info.SetPreviousIntwebSessionParameters(info);
            }

            // The qualifier decides m_bLastCall in three ways. NotSet forces it true only for
            // non-automatic modules and otherwise leaves the value sent by the client.
            // AssignmentRedirect forces it false so the agent waits without pressing ready. Any
            // other qualifier forces it true.
            switch (UserSession.UsrSession.loginSession.RedirectQualifier)
            {
                case AgentRedirectQualifier.NotSet:
                    {
                        if (Project.isAutomaticModule() == false)
                        {
                            AgentDataStore.LogInfo(userid, "GetProjectAssignment> Not an automatic project ( Pred , Hybrid... ). Forcing last call to be true to make sure that torrira.agent will be in idle state");
                            Project.m_bLastCall = true;
                        }
                        break;
                    }

                case AgentRedirectQualifier.AssignmentRedirect:
                    {
                        AgentDataStore.LogInfo(userid, "GetProjectAssignment> The agent will be placed in waiting state. No need for him to press the ready for call button");
                        Project.m_bLastCall = false;
                        break;
                    }

                default:
                    {
                        AgentDataStore.LogInfo(userid, "GetProjectAssignment> The agent will have to press the ready for call button -- redirect qualifier is {0}", UserSession.UsrSession.loginSession.RedirectQualifier);
                        Project.m_bLastCall = true;
                        break;
                    }
            }

            // The reset makes a redirect qualifier affect only the first assignment loaded after
            // the redirect; later calls fall into the NotSet case.
            UserSession.UsrSession.loginSession.RedirectQualifier = AgentRedirectQualifier.NotSet;
            // Stored only after m_bLastCall is settled, so the saved assignment matches what is
            // returned to the page.
            AgentDataStore.InitializeProjectAssignment(Project);

            AgentDataStore.LogInfo(userid, "GetProjectAssignment> The agent is currently working on: \"{0}\"", Project.getProjectInfo());

            if (AgentDataStore.isLogLevelEnable(NLog.LogLevel.Debug, 2))
            {
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> agentname                   : {0}", Project.m_szAgentName);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Auto login                  : {0}", Project.m_bCanSwitchProject);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Pronto Server id            : {0}", Project.m_iProntoServerId);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Module Name                 : {0}", Project.m_szProntoName);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> ProntoType                  : {0}", Project.m_iProntoModuleType);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> BlendAssiatedProntoType     : {0}", Project.m_iBlendAssociatedModuleType);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> cati project                : {0}", Project.m_iCatiModuleId);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> intWeb no                   : {0}", Project.m_CatiProperties.m_IntwebNo);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> browser base url            : {0}", Project.m_CatiProperties.m_BrowserBaseUrl);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> inweb url                   : {0}", Project.m_CatiProperties.m_CatiUrl);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> CatiSessionTimeout          : {0} ms", Project.m_CatiProperties.m_CatiSessionMSTimeout);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Torrira.Agent authority       : {0}", Project.m_CatiProperties.m_TorriraAgentAuthority);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Host                        : {0}", Project.m_CatiProperties.m_Host);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Scheme                      : {0}", Project.m_CatiProperties.m_Scheme);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Fragment                    : {0}", Project.m_CatiProperties.m_Fragment);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Interview complete delay    : {0}", Project.m_iProntoCallDelay);
                AgentDataStore.LogDebug(userid, "GetProjectAssignment> Last-Call                   : {0}", Project.m_bLastCall);
            }

            return Project;
        }

        /// <summary>
        /// Refreshes the stored assignment for the user first, then runs the same workflow-change
        /// check as GetNewProjetAssignment and returns its result.
        /// </summary>
        [WebMethod()]
        public static ProjectAssignment GetNewProjetAssignmentOnProjetStopped(ProjectAssignment Assignment)
        {
            AgentDataStore.RefreshAssignment(Assignment.m_iUserId);
            return CloseSentinel.GetNewProjetAssignment(Assignment);
        }

        /// <summary>
        /// Asks AgentDataStore to refresh the stored assignment for the given user id, with no
        /// result returned to the page.
        /// </summary>
        [WebMethod()]
        public static void RefreshProjetAssignment(uint userid)
        {
            AgentDataStore.RefreshAssignment(userid);
        }

        /// <summary>
        /// Returns a replacement assignment when the agent's workflow has changed, or the input
        /// assignment unchanged otherwise. The input also comes back unchanged when there is no
        /// HTTP session, no workflow change, a failed grid reload or a null new assignment.
        /// Exceptions are logged with message and stack trace, and the method then returns
        /// _Assignment. That is the new object if the failure came after GetNewAssignment,
        /// otherwise the input.
        /// </summary>
        [WebMethod()]
        public static ProjectAssignment GetNewProjetAssignment(ProjectAssignment Assignment)
        {
            ProjectAssignment _Assignment = Assignment;

            try
            {
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    AgentDataStore.LogError(Assignment.m_iUserId, "GetNewProjetAssignment> No need keep http session active.");
                    return Assignment;
                }

                if (AgentDataStore.isWorkflowChanged(Assignment.m_iUserId))
                {
                    AgentDataStore.LogInfo(Assignment.m_iUserId, "GetNewProjetAssignment> The agent assigment has changed .. Reloading workFlow");

                    // A failed grid reload stops the switch before a new assignment is requested,
                    // so the agent keeps the current project.
                    if (ProjectGridManager.GetInstance().Reload(Assignment.m_iUserId) == false)
                    {
                        return Assignment;
                    }

                    _Assignment = AgentDataStore.GetNewAssignment(Assignment, UserSession.UsrSession.loginSession);

                    if (_Assignment == null)
                    {
                        AgentDataStore.LogError(Assignment.m_iUserId, "GetNewProjetAssignment> Cannot verify if assignment changed. Invalid class returned by AgentDataStore. The agent stays in his assigned projet");
                        return Assignment;
                    }

                    // The new assignment gets CATI properties for its own CATI module, including
                    // the intweb URL that is logged below.
                    BaseCatiProperty catiProperties = CloseSentinel.getCatiBaseUrl(_Assignment.m_iCatiModuleId);
                    _Assignment.SetCatiInfo(Assignment.m_iUserId, catiProperties, UserSession.UsrSession.ServerSession);
                    AgentDataStore.LogInfo(_Assignment.m_iUserId, "GetNewProjetAssignment> New intweb assignment url is {0}", catiProperties.m_szIntwebGetUrl);
                }
            }
            catch (Exception ex)
            {
                AgentDataStore.LogError(Assignment.m_iUserId, "GetNewProjetAssignment> Caught an exception when trying to get new assigment -- message: {0}", ex.Message);
                AgentDataStore.LogError(Assignment.m_iUserId, "GetNewProjetAssignment> stack trace: {0} ", ex.StackTrace);
            }

            return _Assignment;
        }

        /// <summary>
        /// Prepares the server side before the page moves the agent to another project. A CATI
        /// redirect only records the redirect qualifier, which the next GetProjectAssignment reads,
        /// and builds the redirect URL. Otherwise, a reassigned telephony server or a forced
        /// sign-off signs the agent off at once. A project sign-on is sent only for a non-CATI-only
        /// assignment whose module was reassigned on the same telephony server.
        /// </summary>
        [WebMethod()]
        public static ProjectAssignment SwitchProjetAssignment(ProjectAssignment Assignment)
        {
            if (HttpContext.Current == null || HttpContext.Current.Session == null)
            {
                AgentDataStore.LogError(Assignment.m_iUserId, "SwitchProjetAssignment> No need keep http session active.");
                return Assignment;
            }

            AgentDataStore.LogInfo(Assignment.m_iUserId, "SwitchProjetAssignment> Agent will be switch to: \"{0}\"", Assignment.getProjectInfo());

            if (Assignment.m_bCatiRedirect == true)
            {
                AgentDataStore.SetRedirectQualifier(Assignment, UserSession.UsrSession.loginSession);
                Assignment.m_szRedirectUrl = AgentDataStore.BuildRedirectUrl(Assignment.m_CatiProperties.m_CatiUrl, UserSession.UsrSession.loginSession);
                AgentDataStore.LogInfo(Assignment.m_iUserId, "SwitchProjetAssignment> Agent will be redirected to Cati server url {0}", Assignment.m_CatiProperties.m_IntwebNo, Assignment.m_szRedirectUrl);
            }
            else
            {
                if (Assignment.m_bTelephonyServerReassigned || Assignment.m_bForceSignoff)
                {
                    Global.Signoff(UserSession.UsrSession, UserSession.SessionId, "immediate");
                }

                if (Assignment.m_bCatiOnly == false)
                {
                    if (Assignment.m_bProntoReassigned == true && Assignment.m_bTelephonyServerReassigned == false)
                    {
                        // Success is assumed first and reset to false when the sign-on reply fails
                        // the check below.
                        Assignment.m_bProjectSignonSuccess = true;
                        PHService ph = new PHService((string)HttpContext.Current.ApplicationInstance.Application["TorriraAgentWebServiceProxy"]);
                        // For module id 17 the argument becomes NAME='PROJECTID',VALUE='17'.
                        string szPath = "NAME='PROJECTID',VALUE='" + Assignment.m_iProntoModuleId.ToString() + "'";
                        string szPronResult = ph.ExecProntoCommand(Assignment.m_iUserId, "PROJECT_SIGNON", szPath);

                        // Any reply containing "OK" anywhere counts as success; an empty reply or
                        // one without it marks the sign-on failed, and the assignment is still
                        // returned for the page to act on.
                        if (szPronResult.IndexOf("OK") < 0 || szPronResult.Length == 0)
                        {
                            Assignment.m_bProjectSignonSuccess = false;
                            AgentDataStore.LogWarning(Assignment.m_iUserId, "SwitchProjetAssignment> Project signon failed ({0}). Not able to switch to project: {1}. The agent will be switch to next available one if there is any", szPronResult, Assignment.getProjectInfo());
                        }
                    }
                }
            }

            return Assignment;
        }

        /// <summary>
        /// Ends the HTTP session when the page no longer needs it, logging the client's reason. It
        /// works like badClosing but passes "delay" to Logout. Without a current session it only
        /// logs an error and returns.
        /// </summary>
        [WebMethod()]
        public static void DisposeHttpSession(string szReason)
        {
            if (HttpContext.Current == null || HttpContext.Current.Session == null)
            {
                VxLogger.Instance.LogError(string.Format("{0}DisposeHttpSession> failed to delete http session. Potential http session leak in context of {1}", UserSession.UsrSession.loginSession.getPrint(), szReason));
                return;
            }

            AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "DisposeHttpSession> No need keep http session active. Reason: {0}", szReason);

            Global.Logout(HttpContext.Current.Session, "delay", false);
            Global.InvalidateSessionCookies(HttpContext.Current.Request, HttpContext.Current.Response, HttpContext.Current.Session);
        }

        /// <summary>
        /// Reports that the CATI interview URL and the agent login URL are on different sites. A
        /// warning is logged on every call, but the directory server broadcast is sent at most once
        /// per server session. Any exception, including uint.Parse failing on a non-numeric module
        /// id, is caught and logged. Without a user session the method returns silently.
        /// </summary>
        [WebMethod()]
        public static void CrossDomainAlert(CrossDomainInfo crossDomainInfo)
        {
            DirectoryServer.DirectoryServerClient dirHandle = null;

            try
            {
                if (UserSession.UsrSession == null)
                {
                    return;
                }

                uint userid = UserSession.UsrSession.loginSession.getUserId();

                string szMess = string.Format(
                "Detected a crossdomain policy violation for agent name {0} with project name {1}. The agent login url {2} does not match with the interview url {3}. " +
                "This error is normally caused by the setting of the acd queue where the cati module referes to a different web site of the agent url login",
                UserSession.UsrSession.loginSession.UserName, crossDomainInfo.m_szProjectName, crossDomainInfo.m_szTorriraAgentUrl, crossDomainInfo.m_szIntwebUrl);

                AgentDataStore.LogWarning(userid, szMess);

                if (UserSession.UsrSession.ServerSession.CrossDomainBroadcasted)
                {
                    return;
                }

                // The flag is set before the handle is checked and before the broadcast, so a null
                // handle or a failed broadcast still blocks any later attempt in this session.
                UserSession.UsrSession.ServerSession.CrossDomainBroadcasted = true;
                dirHandle = UserSession.UsrSession.ServerSession.DirSrvHandle;

                if (dirHandle == null)
                {
                    return;
                }

                uint module_id = uint.Parse(crossDomainInfo.m_szModuleId);
                dirHandle.BroadcastEvent(module_id, 10001u, 0x4001, szMess);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("CrossDomainAlert> exception occured -- {0}", ex.Message));
            }

            return;
        }

        /// <summary>
        /// Builds the CATI URL settings for a CATI module and checks them against the agent's own
        /// URL. For catiId above zero, the URL, the inactivity limit and the intweb server number
        /// come from the database. The limit is read in minutes and turned into milliseconds: the
        /// default 1200 becomes 72,000,000 ms and 20 becomes 1,200,000 ms. Request URL parts are
        /// always copied, and the session's IntWebUrl is overwritten.
        /// </summary>
        [WebMethod()]
        public static BaseCatiProperty getCatiBaseUrl(uint catiId)
        {
            uint userId = UserSession.UsrSession.loginSession.UserId;

            BaseCatiProperty catiProperties = new BaseCatiProperty(HttpContext.Current.Request);
            catiProperties.m_CatiId = catiId;

            if (catiId > 0)
            {
                CatiModuleInfo catiInfo = Projects.GetIntWebURL((string)HttpContext.Current.ApplicationInstance.Application["SqlCnxString"], catiId);

                catiProperties.m_CatiUrl = catiInfo.Get(CatiModuleInfo.url, "");
                catiProperties.m_CatiSessionMSTimeout = catiInfo.Get(CatiModuleInfo.InactivityLimit, 1200) * 60 * 1000;
                catiProperties.m_IntwebNo = catiInfo.Get(CatiModuleInfo.intwebserwerverid, 0);
            }

            catiProperties.m_BrowserBaseUrl = HttpContext.Current.Request.Url.AbsoluteUri;
            catiProperties.m_TorriraAgentAuthority = HttpContext.Current.Request.Url.Authority;
            catiProperties.m_Fragment = HttpContext.Current.Request.Url.Fragment;
            catiProperties.m_Host = HttpContext.Current.Request.Url.Host;
            catiProperties.m_Scheme = HttpContext.Current.Request.Url.Scheme;

            // IntWebUrl and m_szIntwebGetUrl are taken from the URL as read above, before any host
            // rewrite below changes m_CatiUrl.
            UserSession.UsrSession.ServerSession.IntWebUrl = catiProperties.m_CatiUrl;
            catiProperties.m_szIntwebGetUrl = AgentDataStore.BuildIntwebUrl(catiProperties.m_CatiUrl, UserSession.UsrSession.loginSession, UserSession.UsrSession.ServerSession, HttpContext.Current.Request);

            // An intweb number of zero skips every cross-domain check.
            if (catiProperties.m_IntwebNo == 0)
            {
                AgentDataStore.LogInfo(userId, "CloseSentinel.getCatiBaseUrl> no cati number . Migth be a blend project");
            }
            else
            {
                // On the session's own intweb server, host and scheme are compared without regard
                // to case. On a mismatch the URL is rebuilt from the agent's scheme and host plus
                // the CATI path, which drops the CATI port, query and fragment. new Uri throws if
                // m_CatiUrl is empty or not absolute.
                if (catiProperties.m_IntwebNo == UserSession.UsrSession.ServerSession.IntwebNo)
                {
                    Uri agentUrl = new Uri(HttpContext.Current.Request.Url.AbsoluteUri);
                    Uri catiUrl = new Uri(catiProperties.m_CatiUrl);

                    if (catiUrl.Host.ToLower() != agentUrl.Host.ToLower() || catiUrl.Scheme.ToLower() != agentUrl.Scheme.ToLower())
                    {
                        AgentDataStore.LogWarning(userId, "CloseSentinel.getCatiBaseUrl> Cross domain violation on current host : intweb url {0}://{1}{2} and torrira.agent url {3}://{4}{5}",
                            catiUrl.Scheme, catiUrl.Host, catiUrl.AbsolutePath, agentUrl.Scheme, agentUrl.Host, agentUrl.AbsolutePath);
                        // Replace the host name of the intweb url with the voxcoagent url
                        catiProperties.m_CatiUrl = agentUrl.Scheme + "://" + agentUrl.Host + catiUrl.AbsolutePath;
                        AgentDataStore.LogWarning(userId, "CloseSentinel.getCatiBaseUrl> changing intweb url to {0} ", catiProperties.m_CatiUrl);
                    }

                    AgentDataStore.LogInfo(userId, "CloseSentinel.getCatiBaseUrl> the url for cati project {0} is: {1}.", catiId, catiProperties.m_CatiUrl);
                }
                else
                {
                    // A different server number marks the project as cross-domain only when the
                    // session has a nonzero intweb number of its own.
                    if (UserSession.UsrSession.ServerSession.IntwebNo != 0)
                    {
                        catiProperties.m_bCrossDomain = true;
                        AgentDataStore.LogWarning(userId, "CloseSentinel.getCatiBaseUrl> Cross domain violation detected. Cati project {0} is located to a diffrent server. The asking url is {1} .. IntwebA {2} != IntwebB {3}", catiId, catiProperties.m_CatiUrl, catiProperties.m_IntwebNo, UserSession.UsrSession.ServerSession.IntwebNo);
                    }
                }
            }

            return catiProperties;
        }

        /// <summary>
        /// Maps a numeric call result code through Global.MappedProntoCodes. The initial default is
        /// returned when the map is null or the code does not parse as an unsigned integer. For
        /// "12" the result is MappedProntoCodes[12].mapped. If that lookup throws, the entry under
        /// key 0 is used instead, and if that also fails the initial default is kept.
        /// </summary>
        public static string GetProntoCodeMapping(string code)
        {
            string retVal = "A8";

            try
            {
                if (Global.MappedProntoCodes != null)
                {
                    uint key = 0;

                    if (uint.TryParse(code, out key))
                    {
                        retVal = Global.MappedProntoCodes[key].mapped;
                    }
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.GetProntoCodeMapping - Exception catch:'{1}'!", UserSession.UsrSession.loginSession.getPrint(), ex.Message));
                uint key = 0;

                try
                {
                    retVal = Global.MappedProntoCodes[key].mapped;
                }
                catch (Exception exd)
                {
                    VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.GetProntoCodeMapping - Exception for default value '{1}'!", UserSession.UsrSession.loginSession.getPrint(), exd.Message));
                }

                VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.GetProntoCodeMapping - Unable to get the pronto codes for '{1}'!", UserSession.UsrSession.loginSession.getPrint(), code));
            }
            return retVal;
        }

        /// <summary>
        /// Gives the display text for a code in the login session's language, with the same steps
        /// as GetProntoCodeMapping. The text is read from the entry's localization table. A null
        /// map or a non-numeric code keeps the default text, and a failed lookup falls back to
        /// entry 0 and then to the default.
        /// </summary>
        public static string GetProntoCodeText(string code)
        {
            string retVal = "Map File doesn't exist";

            try
            {
                if (Global.MappedProntoCodes != null)
                {
                    uint key = 0;

                    if (uint.TryParse(code, out key))
                    {
                        retVal = Global.MappedProntoCodes[key].localization[UserSession.UsrSession.loginSession.Language];
                    }
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.GetProntoCodeText - Exception catch:'{1}'!", UserSession.UsrSession.loginSession.getPrint(), ex.Message));
                uint key = 0;

                try
                {
                    retVal = Global.MappedProntoCodes[key].localization[UserSession.UsrSession.loginSession.Language];
                }
                catch (Exception exd)
                {
                    VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.GetProntoCodeText - Exception for default value '{1}'!", UserSession.UsrSession.loginSession.getPrint(), exd.Message));
                }

                VxLogger.Instance.LogDebug(string.Format("{0}CloseSentinel.GetProntoCodeText - Unable to get the pronto codes text to display for '{1}'!", UserSession.UsrSession.loginSession.getPrint(), code));
            }
            return retVal;
        }

        /// <summary>
        /// Whether the agent may switch projects, from four login flags. With
        /// AllowSwitchProjectFromUrl true, the result equals AllowSwitchProject. With it false, the
        /// result is true in every case but one: IsAutoLogin true, AllowSwitchProject false and
        /// AllowSwitchProjectSingle true, which gives false. Combinations with AllowSwitchProject
        /// true and the URL flag false reach the final line, which returns true.
        /// </summary>
        public static bool UserCanAutoSwitchProject()
        {
            if ((UserSession.UsrSession.loginSession.IsAutoLogin == true) && (UserSession.UsrSession.loginSession.AllowSwitchProject == true) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == true))
                return true;

            else if ((UserSession.UsrSession.loginSession.IsAutoLogin == true) && (UserSession.UsrSession.loginSession.AllowSwitchProject == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == true))
                return false;

            else if ((UserSession.UsrSession.loginSession.IsAutoLogin == false) && (UserSession.UsrSession.loginSession.AllowSwitchProject == true) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == true))
                return true;

            else if ((UserSession.UsrSession.loginSession.IsAutoLogin == false) && (UserSession.UsrSession.loginSession.AllowSwitchProject == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == true))
                return false;

            else if ((UserSession.UsrSession.loginSession.IsAutoLogin == true) && (UserSession.UsrSession.loginSession.AllowSwitchProject == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectSingle == true))
                return false;

            else if ((UserSession.UsrSession.loginSession.IsAutoLogin == true) && (UserSession.UsrSession.loginSession.AllowSwitchProject == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectSingle == false))
                return true;

            else if ((UserSession.UsrSession.loginSession.IsAutoLogin == false) && (UserSession.UsrSession.loginSession.AllowSwitchProject == false) && (UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl == false))
                return true;

            return UserSession.UsrSession.loginSession.AllowSwitchProject;
        }
    }
}
