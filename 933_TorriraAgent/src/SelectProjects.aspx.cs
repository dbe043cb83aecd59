/*
 * Drives the agent's project-selection page: at render time it decides whether to show the
 * assignment grid, sign the agent in automatically or redirect, and it exposes static page methods
 * that the client script calls to list modules, accept a selection, switch projects and force a
 * logout. Almost all state lives in UserSession.UsrSession, whose loginSession and ServerSession
 * are read and written by nearly every method, plus two static flags shared by all requests in the
 * process. Accepting a selection runs InitializeUserSessionInfo, then GetSelectedProject to
 * validate the modules and fill SelectedProjectsInfo, then either builds a redirect to another
 * IntWeb server or calls CallProntoSignOn, which signs off any old project, calls ProntoSignOn and
 * parses the reply in UpdateUserSessionInfo. FinalizeSelection then records the agent host, and
 * the caller is sent to CCAuthenticated.aspx. Page_Load runs before Render, so the session values
 * it resets or restores are the ones Render sees.
 */
using DirectoryServer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Torrira.Agent.UIHelper.DataGrid;
using Torrira.Agent.UIHelper.DTO;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.ReadOnly;
using Torrira.Resources.Translator;
using Torrira.Service;
using Torrira.Agent.DataSource;
using Torrira.Data.WebServices;

namespace Torrira.Agent
{
    /// <summary>
    /// Code-behind page. Page_Load prepares session and configuration values on each request and
    /// Render then picks the page's outcome. The static WebMethod members serve the client script
    /// without a page instance and reach the agent only through UserSession.UsrSession.
    /// </summary>
    public class SelectProjects : BasePage
    {
        #region Variables
        /// <summary>
        /// Static, so one value is shared by every request and agent in the process.
        /// isTorriraBridgeAvailable sets it, and ProcessAutoLogin, GetModuleIndex and
        /// GetProjectsTree read it, so those readers see whatever the most recent check by any
        /// request found.
        /// </summary>
        private static bool m_bHasTorriraBridge = false;
        /// <summary>
        /// Static like the flag above. Render sets it when the query string carries an error
        /// message, and ProntoSignOn sets it for the already-connected replies; Accept copies it
        /// into its ResultDTO and then clears it.
        /// </summary>
        private static bool hasPendingUser = false;

        /// <summary>
        /// Protected fields bound by name to the server controls of the page markup; the hidden
        /// fields carry values set by Render and Page_Load into the rendered page.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HiddenField hiddenUrl;
        protected HiddenField hiddenTreeViewCollapseLevel;
        protected HiddenField redirectInformation;
        protected HiddenField EditableGroupCondition;
        protected HiddenField GroupEditable;
        protected HiddenField AssignmentEnable;
        protected Label lblErr;
        /// <summary>
        /// Set to "0" or "1" by isTorriraBridgeAvailable and Page_Load; it is "1" when the
        /// telephony bridge did not answer true.
        /// </summary>
        protected HtmlInputHidden CatiOnly;

        /// <summary>
        /// Two assignment modes, with the values 0 and 1.
        /// </summary>
        private enum sampleAssignmentMode
        {
            SAMPLE_ASSIGNMENT_MODE_ROLE = 0,
            SAMPLE_ASSIGNMENT_MODE_GROUP
        }

        #endregion
        #region Internal

        /// <summary>
        /// Handles an auto-login request for AutoLoginProjectId. It fetches the agent's modules for
        /// that project; with exactly one row it accepts that row at once and redirects, and with
        /// several rows it preselects the last one in the client grid and leaves the choice to the
        /// agent. It returns false when no project id is set or no row matches, which Render turns
        /// into a project-not-found message. It returns true in every other case, including after
        /// an exception, which is only logged.
        /// </summary>
        private bool ProcessAutoLogin()
        {
            // Zero means no auto-login was requested, so nothing is fetched.
            if (UserSession.UsrSession.loginSession.AutoLoginProjectId == 0)
            {
                return false;
            }

            // Read once for the log calls below.
            uint thisAgentId = UserSession.UsrSession.loginSession.UserId;
            try
            {
                AgentDataStore.LogDebug(thisAgentId, "ProcessAutoLogin AutoLoginProjectId={0}", UserSession.UsrSession.loginSession.AutoLoginProjectId);

                if (UserSession.UsrSession.loginSession.AutoLoginProjectId > 0)
                {
                    DataSet dataSetAssignments;
                    // ProntoNo stays -1 unless the session holds a nonzero Pronto number, and the
                    // chosen value is passed to GetModulesPerAgent as its last argument.
                    int ProntoNo = -1;
                    if (UserSession.UsrSession.loginSession.ProntoNo != 0)
                    {
                        ProntoNo = UserSession.UsrSession.loginSession.ProntoNo;
                    }
                    // Both branches make the same query. The only difference is the boolean
                    // argument, which is false when a bridge was found (!m_bHasTorriraBridge) and
                    // true otherwise.
                    if (m_bHasTorriraBridge)
                    {
                        dataSetAssignments = Projects.GetModulesPerAgent(UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.Language, UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserName, !m_bHasTorriraBridge, (int)UserSession.UsrSession.loginSession.AutoLoginProjectId, ProntoNo);
                    }
                    else
                    {
                        dataSetAssignments = Projects.GetModulesPerAgent(UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.Language, UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserName, true, (int)UserSession.UsrSession.loginSession.AutoLoginProjectId, ProntoNo);
                    }
                    // Only the first table of the result is read; its rows decide between the
                    // three cases below.
                    DataRow[] dataRows = dataSetAssignments.Tables[0].Rows.Cast<DataRow>().ToArray();
                    // Exactly one module: the agent is signed in without being asked.
                    if (dataRows.Length == 1)
                    {
                        // Set true here and false in the multi-row branch, which records which of
                        // the two auto-login paths was taken.
                        UserSession.UsrSession.loginSession.AllowSwitchProjectSingle = true;
                        DataRow row = dataRows[0];
                        AgentDataStore.LogDebug(thisAgentId, "Agent will be automatically signed in pronto module id={0} and cati module id={1} of project id={2} following an auto login request", row["ProntoModuleId"].ToString(), row["CatiModuleId"].ToString(), UserSession.UsrSession.loginSession.AutoLoginProjectId);
                        ModuleDTO module = new ModuleDTO(UserSession.UsrSession.loginSession.getPrint());
                        // Convert turns the data row into ModuleDTO objects. Accept validates and
                        // signs them on, and on success it answers with CCAuthenticated.aspx as
                        // RedirectToUrl.
                        ResultDTO result = Accept(module.Convert(row, UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.ProntoNo, UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.Language));
                        if (!string.IsNullOrWhiteSpace(result.RedirectToUrl))
                        {
                            // Redirect with endResponse false, followed by CompleteRequest, ends
                            // the request without the ThreadAbortException that
                            // Response.Redirect(url) would raise. The page code after this call
                            // still runs.
                            Response.Redirect(result.RedirectToUrl, false);
                            Context.ApplicationInstance.CompleteRequest();
                        }
                    }
                    else if (dataRows.Length > 0)
                    {
                        // With several rows the last one is chosen for preselection; for example,
                        // three rows give index 2.
                        DataRow row = dataRows[dataRows.Length - 1];
                        ModuleDTO module = new ModuleDTO(UserSession.UsrSession.loginSession.getPrint());
                        List<ModuleDTO> list = module.Convert(row, UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.ProntoNo, UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.Language).ToList();
                        // GetModuleIndex reruns the query for all projects (project id -1) and
                        // finds this module's position in that wider list, which is the index
                        // handed to the client.
                        int moduleRowIndex = GetModuleIndex(list[0].Id, list[0].ProntoId);
                        // The script block sets fields on the client-side projects object: the row
                        // id, the node id taken from ProntoId, and the row index found above.
                        Page.ClientScript.RegisterClientScriptBlock(GetType(), "autologin",
                                                                   string.Format("<script type=\"text/javascript\">projects.projectWasAutoSelected=true; projects.autoLoginRowId=\"{0}\"; projects.selectedNodeId=\"{1}\"; projects.selectedModuleIndex={2};</script>", list[0].Id, list[0].ProntoId, moduleRowIndex));

                        // When there are multi selection, let the user choose ...
                        UserSession.UsrSession.loginSession.AllowSwitchProjectSingle = false;
                        AgentDataStore.LogDebug(thisAgentId, "{0} module(s) were found for project id={1} while processing an auto login request preventing an automatic sign in", dataRows.Length, UserSession.UsrSession.loginSession.AutoLoginProjectId);
                    }
                    else // Project not found ...
                    {
                        // Returning false here, unlike the catch below, makes Render show the
                        // translated project-not-found error.
                        AgentDataStore.LogWarning(thisAgentId, "No module(s) were found for project id={0} while processing an auto login request preventing an automatic sign in", UserSession.UsrSession.loginSession.AutoLoginProjectId);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message + "\n" + ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// Returns the zero-based position of the row whose ProjectId_ProntoModuleId_CatiModuleId
        /// text matches selectedModuleId, in the list returned for all of the agent's projects on
        /// prontoNo. When no row matches, the loop runs to the end and the result equals the row
        /// count; for example, four rows and no match give 4.
        /// </summary>
        private int GetModuleIndex(string selectedModuleId, int prontoNo)
        {
            //Get project modules 
            DataSet dataSetAssignments = Projects.GetModulesPerAgent(UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.Language, UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserName, !m_bHasTorriraBridge, -1, prontoNo);
            // Only the first table of the result is searched.
            DataRow[] dataRows = dataSetAssignments.Tables[0].Rows.Cast<DataRow>().ToArray();

            //Search the index of module with selectedModuleId as Id
            int moduleIndex = 1;
            moduleIndex = 0;
            for (; moduleIndex < dataRows.Length; moduleIndex++)
            {
                object projectId = dataRows[moduleIndex]["ProjectId"];
                object prontoModuleId = dataRows[moduleIndex]["ProntoModuleId"];
                object catiModuleId = dataRows[moduleIndex]["CatiModuleId"];
                // The composite id compared with selectedModuleId; for example, project 10, Pronto
                // module 12 and CATI module 3 give "10_12_3".
                string moduleId = string.Format("{0}_{1}_{2}", projectId, prontoModuleId, catiModuleId);
                if (selectedModuleId == moduleId)
                {
                    break;
                }
            }

            return moduleIndex;
        }

        /// <summary>
        /// Asks the web service proxy named in the application state whether the telephony bridge
        /// is up, stores the answer in the static m_bHasTorriraBridge and returns it. A failed call
        /// counts as no bridge. With no bridge, the error label receives the lost-telephony key and
        /// CatiOnly is set to "1".
        /// </summary>
        private bool isTorriraBridgeAvailable()
        {
            // The proxy URL comes from application state under "TorriraAgentWebServiceProxy", the
            // same entry ProntoSignOn and ForceLogout read.
            string torriraWebServiceUrl = (string)HttpContext.Current.ApplicationInstance.Application["TorriraAgentWebServiceProxy"];
            PHService pHService = new PHService(torriraWebServiceUrl);

            try
            {
                LogMessage(string.Format("{0}SelectProjects.isTorriraBridgeAvailable> trying to connect to telephony proxy {1}", UserSession.UsrSession.loginSession.getPrint(), torriraWebServiceUrl));
                // CatiOnly is cleared after a successful call and set back to "1" below when the
                // service answered false.
                m_bHasTorriraBridge = pHService.HasTorriraBridge();
                CatiOnly.Value = "0";
            }
            catch (Exception exception)
            {
                // An exception forces the flag to false, so the warning branch below runs as well.
                m_bHasTorriraBridge = false;
                LogError(string.Format("{0}SelectProjects.isTorriraBridgeAvailable> Got exception because HasTorriraBridge() of web service could not be called: {1}", UserSession.UsrSession.loginSession.getPrint(), exception.Message.ToString()));
            }

            if (!m_bHasTorriraBridge)
            {
                LogWarning(string.Format("{0}SelectProjects.isTorriraBridgeAvailable> The voxcobridge service is not available. Please verify if the service is started", UserSession.UsrSession.loginSession.getPrint()));
                lblErr.Text = "##PH_LostTelephony##.";
                CatiOnly.Value = "1";
            }
            return m_bHasTorriraBridge;
        }
        /// <summary>
        /// True only for a positive AutoLoginProjectId, the same test ProcessAutoLogin repeats.
        /// </summary>
        private bool isAutoLoginQuery()
        {

            bool bAutoLogin = false;
            if (UserSession.UsrSession.loginSession.AutoLoginProjectId > 0)
            {
                bAutoLogin = true;
            }
            return bAutoLogin;
        }

        /// <summary>
        /// True only when the query string has CancelAutoLogin equal to exactly "1"; any other
        /// value, such as "true" or an empty value, leaves auto-login active.
        /// </summary>
        private bool isAutoLoginCancel()
        {
            AgentDataStore.LogDebug(UserSession.UsrSession.loginSession.UserId, "isAutoLoginCancel> looking in the query string for CancelAutoLogin parameter -- value : {0}", Request.QueryString["CancelAutoLogin"]);
            bool bCancel = false;
            if (!string.IsNullOrEmpty(Request.QueryString["CancelAutoLogin"]))
            {
                if (Request.QueryString["CancelAutoLogin"] == "1")
                {
                    bCancel = true;

                }
            }
            return bCancel;
        }

        #endregion
        /// <summary>
        /// Chooses what the page does, in this order: post-backs and redirected sessions render as
        /// they are, with the grid reloaded after a redirect; a CancelAutoLogin request renders the
        /// grid with any error from the query string; an auto-login request goes through
        /// ProcessAutoLogin; an agent with no assignments gets the plain page; otherwise the
        /// assigned modules are fetched and, when the telephony bridge is up, accepted
        /// automatically. Each path ends with base.Render, which writes the page.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            // Render can run without a session after Page_Load returned early; nothing is written
            // then, so the response body stays empty.
            if (UserSession.UsrSession == null)
            {
                AgentDataStore.LogError(0, "SelectProjects.Render> No session");
                return;
            }

            uint agentId = UserSession.UsrSession.loginSession.UserId;
            ProjectGridManager projectGridManager = ProjectGridManager.GetInstance();

            //If the agent is not using a workstation  then show list of all pronto server from Directory.
            AgentLoginQueryString query = AgentDataStore.GetQuery(agentId);
            // A login query that is not tied to a workstation clears ProntoNo to 0, so the module
            // queries that follow receive 0 instead of a station-specific server number.
            if (query != null && !query.isWorkstion())
            {
                AgentDataStore.LogInfo(agentId, "SelectProjects.Render> no workstation for this agent... presenting all pronto server available on the network");
                UserSession.UsrSession.loginSession.ProntoNo = 0;
            }
            else
            {
                AgentDataStore.LogInfo(agentId, "SelectProjects.Render> This agent is using a workstation. Only presenting pronto server related to that specific worksation id {0}", UserSession.UsrSession.loginSession.WorkStationId);
            }

            // Page_Load has already handled the redirected case. Redirected is reset here, so the
            // grid reload happens only on the first render after a redirect.
            if (IsPostBack || UserSession.UsrSession.ServerSession.Redirected)
            {
                if (UserSession.UsrSession.ServerSession.Redirected)
                {
                    // The grid manager is reloaded for this agent once after a redirect, before
                    // the page is written.
                    projectGridManager.Reload(agentId);
                    UserSession.UsrSession.ServerSession.Redirected = false;
                }
                base.Render(output);
                return;
            }

            if (isAutoLoginCancel())
            {
                // When workflow items exist, the grid is switched to assignment mode with group
                // editing off, the same three settings the normal path uses further down.
                if (AgentDataStore.getWorkflowItemCount(agentId) > 0)
                {
                    AssignmentEnable.Value = "true";
                    GroupEditable.Value = "false";
                    // A condition string handed to the client grid. Render writes the same literal
                    // in two places, so change both together.
                    EditableGroupCondition.Value = "[Group] != 'N/A' && [Group] < '0'";
                }

                if (!string.IsNullOrEmpty(Request.QueryString["errormessage"]))
                {
                    // Marks a pending user, so the next Accept reports HasPendingUser to the
                    // client.
                    hasPendingUser = true;
                    lblErr.Text = VAResourceTranslator.GetStringTranslated(Request.QueryString["errormessage"], UserSession.UsrSession.loginSession.Language);
                }

                // Clearing the id stops later requests of this session from treating the page as
                // an auto-login.
                UserSession.UsrSession.loginSession.AutoLoginProjectId = 0;
                AgentDataStore.LogDebug(agentId, "SelectProjects.Render> Project button click or the agent press cancel on confirmation page...");
                base.Render(output);
                return;
            }

            // Both priority flags are reset before any automatic selection, so an earlier
            // selection in this session does not carry over.
            UserSession.UsrSession.loginSession.NotPrioritySelected = false;
            UserSession.UsrSession.loginSession.IsPrioritySelected = false;

            if (isAutoLoginQuery())
            {
                // A false result only sets the message; the page is still rendered with whatever
                // grid state ProcessAutoLogin left.
                if (!ProcessAutoLogin())
                {
                    string errorString = VAResourceTranslator.GetStringTranslated("##PH_AutoLoginProjectNotFound##", UserSession.UsrSession.loginSession.Language);
                    // The translated text is a format string whose {0} receives the project id.
                    lblErr.Text = string.Format(errorString, UserSession.UsrSession.loginSession.AutoLoginProjectId);
                }
                base.Render(output);
                AgentDataStore.LogDebug(agentId, "SelectProjects.Render> rendering page done...");
                return;
            }

            // A return of zero from PopulateAgentAssigments stops here, before the grid settings
            // and the automatic accept below.
            if (projectGridManager.PopulateAgentAssigments(agentId) == 0)
            {
                AgentDataStore.LogDebug(agentId, "SelectProjects.Render> No assignements found ...");
                base.Render(output);
                return;
            }

            AssignmentEnable.Value = "true";
            GroupEditable.Value = "false";
            EditableGroupCondition.Value = "[Group] != 'N/A' && [Group] < '0'";

            // Fetches the agent's assigned modules; all of them are passed to Accept together.
            DataTableResult<ModuleDTO> datatableResult = projectGridManager.GetAssignedModulesList(new DataTableParamsDTO(1000), false);
            // Because && short-circuits, isTorriraBridgeAvailable is called only when at least one
            // record exists; the call also refreshes the static bridge flag and CatiOnly.
            if (datatableResult.TotalRecords > 0 && isTorriraBridgeAvailable())
            {
                ResultDTO result = Accept(datatableResult.TData);
                if (!string.IsNullOrWhiteSpace(result.RedirectToUrl))
                {
                    Response.Redirect(result.RedirectToUrl, false);
                    Context.ApplicationInstance.CompleteRequest();
                }

                // Check if an error occured while calling accept
                if (!string.IsNullOrEmpty(result.Result))
                {
                    AgentDataStore.LogError(UserSession.UsrSession.loginSession.getUserId(), "{0}", result.Result);
                    // Display the error message returned for the user.
                    lblErr.Text = result.Result;
                    base.Render(output);
                    return;
                }
                // redirectInformation carries the whole ResultDTO as JSON only when Accept
                // reported another IntWeb server; otherwise it is emptied.
                redirectInformation.Value = "";
                if (!string.IsNullOrWhiteSpace(result.RedirectIntwebUrl))
                {
                    redirectInformation.Value = Newtonsoft.Json.JsonConvert.SerializeObject(result);
                    AgentDataStore.LogWarning(agentId, "SelectProjects.Render> Redirecting to : {0}...", result.RedirectIntwebUrl);
                }
            }

            // If there is no error while calling accept, check if an error message already exists
            if (lblErr.Text.Length == 0)
            {
                lblErr.Text = projectGridManager.GetAssignmentErrorTxt(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.Language, VAResourceTranslator);
            }

            base.Render(output);
            AgentDataStore.LogDebug(agentId, "SelectProjects.Render> rendering page done...");
        }

        /// <summary>
        /// Runs before Render on each request. It clears the label and hidden URL and stores the
        /// SQL connection string and tree-view settings in the server session. On a first
        /// (non-postback) load it either completes a sign-on for a session redirected from another
        /// site, or resets the selection and signs off any project still active. Exceptions are
        /// caught, and only their stack trace is logged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (UserSession.UsrSession == null)
                {
                    VxLogger.Instance.LogError("SelectProjects.page_load> No session -- redirecting to login.aspx");
                    // Returns without redirecting; Render then also finds no session and writes
                    // nothing.
                    return;
                }

                // Cleared on every request, so the later checks of lblErr.Text.Length in Render
                // start from empty text.
                lblErr.Text = string.Empty;
                hiddenUrl.Value = string.Empty;

                LogMessage(string.Format("{0}SelectProjects.Page_Load> page load begins with parameters IsPostBack = {1}, Redirected = {2}", UserSession.UsrSession.loginSession.getPrint(), this.IsPostBack, UserSession.UsrSession.ServerSession.Redirected));

                // Application["SqlCnxString"] must be present; a missing entry throws
                // NullReferenceException, which the outer catch handles by logging only.
                UserSession.UsrSession.ServerSession.SqlCnxString = Application["SqlCnxString"].ToString();

                {
                    // TryParse overwrites the lambda argument, so the 3 passed in never matters. A
                    // setting such as "5" gives 5, and a missing or non-numeric setting such as
                    // "abc" gives 3.
                    Func<short, int> convert = (short p) => !short.TryParse(ConfigService.Instance.GetString("ProjectTreeView.type"), out p) ? 3 : p;
                    UserSession.UsrSession.ServerSession.ProjectTreeViewType = Convert.ToInt16(convert(3), CultureInfo.InvariantCulture);
                }

                {
                    // Same parsing for the collapsed level, also defaulting to 3; the result is
                    // copied into a hidden field for the client tree.
                    Func<short, int> convert = (short p) => !short.TryParse(ConfigService.Instance.GetString("ProjectTreeView.collapsedLevel"), out p) ? 3 : p;
                    UserSession.UsrSession.ServerSession.ProjectTreeViewCollapsedLevel = Convert.ToInt16(convert(3), CultureInfo.InvariantCulture);
                }

                hiddenTreeViewCollapseLevel.Value = UserSession.UsrSession.ServerSession.ProjectTreeViewCollapsedLevel.ToString();

                if (!IsPostBack)
                {
                    if (UserSession.UsrSession.ServerSession.Redirected)
                    {
                        // The session was redirected from another site with a Pronto module
                        // already set, so the sign-on is repeated here.
                        if (UserSession.UsrSession.loginSession.ProntoModuleId > 0)
                        {
                            string errMsg;
                            LogDebug(string.Format("{0}SelectProjects.Page_Load - Do a Project SignOn because redirected from another site", UserSession.UsrSession.loginSession.getPrint()));
                            string prontoModuleId = UserSession.UsrSession.loginSession.ProntoModuleId.ToString();
                            uint prontoType = UserSession.UsrSession.loginSession.ProntoType;
                            // A mobile parent assignment takes its actual type from AssProntoType
                            // before the CATI type test.
                            if (prontoType == (int)ProjectType.MOBILE_PARENT_ASSIGN)
                                prontoType = UserSession.UsrSession.loginSession.AssProntoType;

                            if ((prontoType == (int)ProjectType.CATI_CaseManagement) || (prontoType == (int)ProjectType.CATI_MultiCalling))
                            {
                                string rolesetStr = FindAgentRoleSetForModule(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.CatiModuleId);
                                // The sign-on list becomes "moduleId:roleSet", the same suffix
                                // GetSelectedProject adds.
                                if (rolesetStr.Length > 0)
                                    prontoModuleId += ":" + rolesetStr;
                            }
                            // errMsg receives the out response of ProntoSignOn. When the returned
                            // error is empty, that variable holds the Pronto reply, which
                            // UpdateUserSessionInfo parses into the session.
                            if (string.IsNullOrEmpty(ProntoSignOn(prontoModuleId, out errMsg)))
                                UpdateUserSessionInfo(errMsg);
                        }

                        try
                        {
                            // Finalizes when the sign-on succeeded or when there is no Pronto
                            // module at all; if a CATI module is set, the agent is then sent to
                            // CCAuthenticated.aspx.
                            if (UserSession.UsrSession.loginSession.ProjectSignedOn || (UserSession.UsrSession.loginSession.ProntoModuleId <= 0))
                            {
                                FinalizeSelection();
                                if (UserSession.UsrSession.loginSession.CatiModuleId != 0)
                                    Response.Redirect("CCAuthenticated.aspx", false);
                            }
                        }
                        catch (WebException WSexception)
                        {
                            LogError(string.Format("{0}SelectProjects.Page_Load - Got web service exception: {1}.", UserSession.UsrSession.loginSession.getPrint(), WSexception.ToString()));
                        }
                        catch (Exception exception)
                        {
                            LogError(string.Format("{0}SelectProjects.Page_Load - Got exception: {1}.", UserSession.UsrSession.loginSession.getPrint(), exception.ToString()));
                        }
                    }
                    else
                    {
                        // A fresh (non-redirected) first load starts a new choice from a cleared
                        // module name.
                        UserSession.UsrSession.loginSession.ProntoModuleName = "";
                        // With a fixed CATI module, the module ids and type are kept across the
                        // reset; otherwise they are all cleared.
                        if (!UserSession.UsrSession.ServerSession.FixedCATIModule)
                        {
                            UserSession.UsrSession.loginSession.CatiModuleId = 0;

                            UserSession.UsrSession.loginSession.ProntoModuleId = 0;
                            UserSession.UsrSession.loginSession.ProntoModuleName = string.Empty;
                            UserSession.UsrSession.loginSession.ProntoType = 0;
                        }

                        // isTorriraBridgeAvailable runs first, so it is evaluated on every such
                        // load, whether or not a project is signed on.
                        if (isTorriraBridgeAvailable() && UserSession.UsrSession.loginSession.ProjectSignedOn)
                        {
                            CatiOnly.Value = "0";

                            bool needSignOff = true;
                            if (Request.QueryString["NeedSignOff"] != null)
                            {
                                // NeedSignOff defaults to true. Only a value equal to "true",
                                // ignoring case, keeps it, so "false" or "no" skip the Pronto
                                // sign-off and only mark the project as not signed on.
                                needSignOff = Request.QueryString["NeedSignOff"].ToLower() == "true";
                            }

                            if (needSignOff)
                            {
                                VxLogger.Instance.LogWarning(string.Format("[SessionId: '{0}']  |SelectProjects.Page_Load - Need Signoff.", UserSession.SessionId));

                                string errMsg;
                                // ProjectSignedOn is forced to false when the sign-off fails or
                                // leaves the flag set, so the flag does not stay true past this
                                // point.
                                if (!ProntoSignOff(out errMsg) || UserSession.UsrSession.loginSession.ProjectSignedOn)
                                {
                                    VxLogger.Instance.LogWarning(string.Format("[SessionId: '{0}']  |SelectProjects.Page_Load - ProntoSignOff  return false.", UserSession.SessionId));
                                    UserSession.UsrSession.loginSession.ProjectSignedOn = false;
                                }
                            }
                            else
                            {
                                UserSession.UsrSession.loginSession.ProjectSignedOn = false;
                            }
                        }
                        // Both session entries are cleared at the start of each new selection.
                        Session.Remove("showGroups");
                        Session.Remove("hasPreviewPr");
                    }
                }
                LogDebug(string.Format("{0}SelectProjects.Page_load> page load done...", UserSession.UsrSession.loginSession.getPrint()));
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, at debug level; the exception message itself is
                // not written.
                VxLogger.Instance.LogDebug(string.Format("{0}",ex.StackTrace));
            }
        }

        #region Project selection
        /// <summary>
        /// Validates the chosen modules and records them in the session. Modules are sorted by
        /// descending Priority. For each one, its Pronto module id is appended to
        /// sSelectedProntoList, its Pronto and IntWeb numbers are checked for consistency, and its
        /// fields are written into SelectedProjectsInfo under its Pronto module id. The method
        /// returns an error text on the first conflict, "##PH_NoModuleSelected##" for an empty
        /// list, and "" otherwise; an exception is logged with the last step label and also gives
        /// "". After the loop or an exception, setMandatoryUserSession copies the highest-priority
        /// module into loginSession.
        /// </summary>
        private static string GetSelectedProject(IEnumerable<ModuleDTO> collRows, out bool willbeRedirected, out string sSelectedProntoList)
        {
            int rawIntWebNo = -1;
            // label names the step in progress, so the catch block can log where an exception came
            // from.
            string label = "begin";

            VxLogger.Instance.LogDebug(string.Format("{0}SelectProjects.GetSelectedProject> function begins...", UserSession.UsrSession.loginSession.getPrint()));

            // OrderByDescending is a stable sort, so modules of equal priority keep their input
            // order; for example, ids 12, 7 and 9 with priorities 1, 5 and 5 come out as 7, 9, 12.
            IEnumerable<ModuleDTO> orderdedList = collRows.OrderByDescending(module => module.Priority);

            uint ThisAgentId = 0;
            willbeRedirected = false;
            sSelectedProntoList = string.Empty;
            IEnumerable<ModuleDTO> arrayModule = null;
            try
            {
                // Materialized once, so the sorted sequence is not evaluated again by Any, Count
                // and the loop.
                arrayModule = orderdedList as ModuleDTO[] ?? orderdedList.ToArray();
                // An empty selection returns the no-module key before any session value changes.
                if (!arrayModule.Any())
                    return "##PH_NoModuleSelected##";

                label = "begin try";

                ThisAgentId = UserSession.UsrSession.loginSession.UserId;

                UserSession.UsrSession.loginSession.NbrSelection = 0;

                // isMultiSelect decides the list format: a single module with Pronto module id 12
                // gives "12", and two modules 7 and 12 give "7;12;".
                bool isMultiSelect = arrayModule.Count() > 1;

                foreach (ModuleDTO module in arrayModule)
                {
                    label = "Creating select project list";

                    //Iterate through the selected projects modules array
                    sSelectedProntoList = sSelectedProntoList + module.ProntoModuleId.ToString(CultureInfo.InvariantCulture);
                    if (isMultiSelect)
                        sSelectedProntoList = sSelectedProntoList + ";";

                    int prontoNo = module.ProntoId;
                    // Conflict rule: once the session holds a nonzero Pronto number, a module on a
                    // different nonzero Pronto number ends the selection, and a module with Pronto
                    // number 0 is accepted only when it is the only module.
                    if (UserSession.UsrSession.loginSession.ProntoNo != 0 && prontoNo != UserSession.UsrSession.loginSession.ProntoNo)
                    {
                        if (prontoNo != 0)
                            return "Multiple Pronto selection";

                        if (arrayModule.Count() > 1) // Added to allow multi selection on the same pronto without the need of local
                        {
                            AgentDataStore.LogWarning(ThisAgentId, "SelectProjects.GetSelectedProject> Multi selection project is allowed only on the the same cati module");
                            return "CATI ONLY Selection error";
                        }
                    }

                    label = "Setting pronto no";
                    // test if pronto server used...
                    if (prontoNo != 0)
                        UserSession.UsrSession.loginSession.ProntoNo = prontoNo;

                    label = "converting target intweb id to an integer";
                    int intWebNo = module.IntWebNo;
                    // All modules must share one IntWeb number: the first module sets rawIntWebNo,
                    // and any later module with a different number returns an error.
                    if (rawIntWebNo != -1 && intWebNo != rawIntWebNo)
                        return "Multiple IntWeb selection";

                    rawIntWebNo = intWebNo;

                    label = "parsing  type";
                    int type = module.Type;

                    // could be we are a subbed MA or a child or parent dynamic 
                    label = "parsing pronto type";
                    // A mobile parent assignment is judged by its assigned type in the CATI test
                    // that follows.
                    if (type == (int)ProjectType.MOBILE_PARENT_ASSIGN) // is it a parent dynamic we get the subbed type
                        type = module.AssProjType;

                    // CATI case-management and multi-calling modules with a positive CATI id carry
                    // a role set. When one is found, it is appended as ":roleSet", and it is
                    // always stored under the module's "roleSet" entry, even when empty.
                    if ((type == (int)ProjectType.CATI_CaseManagement) || (type == (int)ProjectType.CATI_MultiCalling))
                    {
                        int catiId = module.CatiId;
                        if (catiId > 0)
                        {
                            string rolesetStr = FindAgentRoleSetForModule(UserSession.UsrSession.loginSession.UserId, (uint)catiId);
                            if (rolesetStr.Length > 0)
                                sSelectedProntoList = sSelectedProntoList + ":" + rolesetStr;

                            UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["roleSet"].Value = rolesetStr;
                        }
                    }

                    label = "parsing local intweb number";

                    // A positive IntWeb number other than the application's LocalIntWebNo means
                    // the module is served elsewhere. That is allowed only for a single module,
                    // and it sets willbeRedirected.
                    if (intWebNo > 0 && intWebNo != Convert.ToUInt32(HttpContext.Current.Application["LocalIntWebNo"]))
                    {
                        if (arrayModule.Count() > 1) // Added to allow multi selection on the same pronto without the need of local
                        {
                            AgentDataStore.LogWarning(ThisAgentId, "SelectProjects.GetSelectedProject> Multi selection project is not allowed on http redirect");
                            return "Multiple selection with redirection is not suported";
                        }

                        willbeRedirected = true; // if any module is not attached to the directory server , this assignmant will call a redirect
                    }

                    label = "Intialize Selected project info vector";
                    // Initialize Selected project info vector
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["ProntoNo"].Value = prontoNo.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["Priority"].Value = module.Priority.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["CatiId"].Value = module.CatiId.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["IntWebNo"].Value = module.IntWebNo.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["Type"].Value = module.Type.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["Group"].Value = module.Group;

                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["SampleAssignmentMode"].Value = module.SampleAssignmentMode.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["AssProjType"].Value = module.AssProjType.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["Advanced"].Value = module.Advanced.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["ProjectId"].Value = module.ProjectId.ToString(CultureInfo.InvariantCulture);
                    // A null or empty project name is stored as "".
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["ProjectName"].Value = String.IsNullOrEmpty(module.ProjectName) ? "" : module.ProjectName.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["ProntoIntGroup"].Value = module.ProntoIntGroup.ToString(CultureInfo.InvariantCulture);
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["CatiName"].Value = module.CatiName;
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["ProntoName"].Value = module.ProntoName;
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["ProntoModuleName"].Value = module.ProntoModuleName;
                    UserSession.UsrSession.ServerSession.SelectedProjectsInfo[module.ProntoModuleId.ToString(CultureInfo.InvariantCulture)]["Group"].Value = module.Group;
                    // NbrSelection counts the modules recorded; it was reset to 0 before the loop.
                    UserSession.UsrSession.loginSession.NbrSelection = UserSession.UsrSession.loginSession.NbrSelection + 1;
                }
            }
            catch (Exception exception)
            {
                // The exception does not change the return value: the method still reaches
                // setMandatoryUserSession and returns "".
                AgentDataStore.LogError(ThisAgentId, "SelectProjects.GetSelectedProject> Caught an exception: {0}. The step was {1}", exception.ToString(), label);
            }

            // arrayModule is null only when materializing the list failed. Otherwise index 0 is
            // the highest-priority module, since an empty list has already returned.
            if (arrayModule != null) setMandatoryUserSession(arrayModule.ToArray()[0]);
            // The ProjectAssignment built from the updated session is used here to log the
            // selection.
            var projectAssignment = new ProjectAssignment(UserSession.UsrSession);
            AgentDataStore.LogInfo(ThisAgentId, "SelectProjects.GetSelectedProject>The agent has selected project: \"{0}\"", projectAssignment.getProjectInfo());

            return "";
        }

        /// <summary>
        /// Parses a successful Pronto sign-on reply, whose fields are separated by ";", into the
        /// session. data[1] selects the layout. "LOCAL" puts the module id in data[2]. "ORA"
        /// expects ORAPhoneNumber, PhoneNIP and the module id in data[2..4]. Any other value
        /// expects IRAPhoneNumber, PhoneNIP, IRATimeout and the module id in data[2..5]. A reply
        /// that is too short returns "##PH_BadProntoFormat##". For example, "OK;LOCAL;42" sets
        /// RemoteAgent to false and ProntoModuleId to 42. The reply needs at least two fields,
        /// because data[1] is read without a check.
        /// </summary>
        private static string UpdateUserSessionInfo(string resp)
        {
            string ret = "";

            // Set before parsing, so it stays true even when the reply format is rejected below.
            UserSession.UsrSession.loginSession.ProjectSignedOn = true;
            string[] data = resp.Split(';');
            // LOCAL is compared ignoring case; any other value marks the agent as remote.
            if (string.Compare(data[1], "LOCAL", StringComparison.OrdinalIgnoreCase) == 0)
            {
                UserSession.UsrSession.loginSession.RemoteAgent = false;
                UserSession.UsrSession.loginSession.ProntoModuleId = Convert.ToUInt32(data[2]);
            }
            else
            {
                UserSession.UsrSession.loginSession.RemoteAgent = true;
                if (string.Compare(data[1], "ORA", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (data.Length < 5)
                    {
                        VxLogger.Instance.LogError(string.Format("{0}SelectProjects.UpdateUserSessionInfo> Pronto returned an invalid format (Signon): {1}.", UserSession.UsrSession.loginSession.getPrint(), resp));
                        ret = "##PH_BadProntoFormat##";
                    }
                    else
                    {
                        UserSession.UsrSession.ServerSession.ORAPhoneNumber = data[2];
                        UserSession.UsrSession.ServerSession.PhoneNIP = data[3];
                        // Convert.ToUInt32 throws on a non-numeric id. This method has no catch,
                        // so the exception reaches the caller's handler.
                        UserSession.UsrSession.loginSession.ProntoModuleId = Convert.ToUInt32(data[4]);

                        VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.UpdateUserSessionInfo> Validation code is \"{1}\" -- agent phone number \"{2}\"", UserSession.UsrSession.loginSession.getPrint(), data[3], data[2]));
                    }
                }
                else
                {
                    // The generic layout needs six fields, one more than ORA, because it also
                    // carries IRATimeout.
                    if (data.Length < 6)
                    {
                        VxLogger.Instance.LogError(string.Format("{0}SelectProjects.UpdateUserSessionInfo> Pronto returned an invalid format (Signon): {1}.", UserSession.UsrSession.loginSession.getPrint(), resp));
                        ret = "##PH_BadProntoFormat##";
                    }
                    else // normal ira project
                    {
                        UserSession.UsrSession.ServerSession.IRAPhoneNumber = data[2];
                        UserSession.UsrSession.ServerSession.PhoneNIP = data[3];
                        UserSession.UsrSession.ServerSession.IRATimeout = Convert.ToUInt32(data[4]);
                        UserSession.UsrSession.loginSession.ProntoModuleId = Convert.ToUInt32(data[5]);
                    }
                }
            }
            Torrira.Agent.Old_App_Code.NestedDictionary<string, string> selectedProjectsInfo = UserSession.UsrSession.ServerSession.SelectedProjectsInfo;
            string prontoModule = UserSession.UsrSession.loginSession.ProntoModuleId.ToString();
            // When GetSelectedProject recorded the signed-on module, its CATI id and names are
            // copied into loginSession; a module missing from SelectedProjectsInfo leaves them as
            // they were.
            if (selectedProjectsInfo.Count > 0 && selectedProjectsInfo.ContainsKey(prontoModule))
            {
                UserSession.UsrSession.loginSession.CatiModuleId = Convert.ToUInt32(selectedProjectsInfo[prontoModule]["CatiId"].Value);
                UserSession.UsrSession.loginSession.CatiModuleName = selectedProjectsInfo[prontoModule]["CatiName"].Value;
                UserSession.UsrSession.loginSession.ProntoModuleName = selectedProjectsInfo[prontoModule]["ProntoModuleName"].Value;
            }

            // Only logged; the method still returns "" unless the format was rejected above.
            if (UserSession.UsrSession.loginSession.ProntoModuleId == 0)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.UpdateUserSessionInfo - Pronto Module Id is set to 0, No Pronto module available. In multiSession no records available for all projects selected.", UserSession.UsrSession.loginSession.getPrint()));
            }

            // Optional tagged fields are scanned from index 3 on, whatever the layout; for
            // example, "OK;LOCAL;42;DIALER:x;EXTTYPE:" sets Dialer to "x" and ExtType to "". A tag
            // matches only at the start of a field, ignoring case, and Split(':') keeps only the
            // text up to the next colon.
            if (data.Length > 2)
            {
                for (int CntData = 3; CntData < data.Length; CntData++)
                {
                    if (data[CntData].IndexOf("SESSION-GUID:", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        string[] token = data[CntData].Split(':');
                        if (token.Length > 1)
                            UserSession.UsrSession.ServerSession.SessionGuid = token[1];
                    }
                    else if (data[CntData].IndexOf("EXTTYPE:", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        string[] token = data[CntData].Split(':');
                        UserSession.UsrSession.ServerSession.ExtType = token.Length > 1 ? token[1] : "";
                    }
                    else if (data[CntData].IndexOf("EXTPHONE:", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        string[] token = data[CntData].Split(':');
                        UserSession.UsrSession.ServerSession.ExtPhone = token.Length > 1 ? token[1] : "";
                    }
                    else if (data[CntData].IndexOf("DIALER:", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        string[] token = data[CntData].Split(':');
                        UserSession.UsrSession.ServerSession.Dialer = token.Length > 1 ? token[1] : "";
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Clears every selection-related value in loginSession and ServerSession, including a new,
        /// empty SelectedProjectsInfo, so GetSelectedProject starts from nothing. Accept calls it
        /// before validating a new selection. ProntoNo is reset to 0 too, so the Pronto-number
        /// check in GetSelectedProject accepts whichever server the first module uses.
        /// </summary>
        private static void InitializeUserSessionInfo()
        {
            UserSession.UsrSession.loginSession.PreviewGroupNo = 0;
            UserSession.UsrSession.loginSession.ProntoModuleName = string.Empty;
            UserSession.UsrSession.loginSession.CatiModuleName = string.Empty;
            UserSession.UsrSession.loginSession.ProntoModuleId = 0;
            UserSession.UsrSession.loginSession.CatiModuleId = 0;
            UserSession.UsrSession.loginSession.SelectedModules = null;
            UserSession.UsrSession.ServerSession.ORAPhoneNumber = null;
            UserSession.UsrSession.ServerSession.IRAPhoneNumber = null;
            UserSession.UsrSession.loginSession.ProntoType = 0;
            UserSession.UsrSession.loginSession.ProntoNo = 0;

            UserSession.UsrSession.ServerSession.Advanced = false;
            UserSession.UsrSession.ServerSession.AdvanceConference = false;
            UserSession.UsrSession.ServerSession.AdvanceTransfer = false;
            UserSession.UsrSession.ServerSession.AdvanceUserDialing = false;

            // A new dictionary replaces the old one, so entries from an earlier multi-selection
            // cannot be picked up by SwitchProject.
            UserSession.UsrSession.ServerSession.SelectedProjectsInfo = new Torrira.Agent.Old_App_Code.NestedDictionary<string, string>();
            UserSession.UsrSession.ServerSession.ParamStr = "";
            UserSession.UsrSession.ServerSession.ApplicationPath = "";
        }

        /// <summary>
        /// Signs the agent on to the Pronto server of the first module, using the list built by
        /// GetSelectedProject. It first stores that server's number and, when a directory-server
        /// handle exists, the server's authentication and dialer capabilities. It then signs off
        /// any project still signed on, signs on with sSelectedProntoList and, on success, lets
        /// UpdateUserSessionInfo parse the reply. The error texts from these steps are concatenated
        /// into the returned string, which is empty on success.
        /// </summary>
        private static string CallProntoSignOn(IEnumerable<ModuleDTO> modules, string sSelectedProntoList, bool willbeRedirected)
        {
            string errMsg = "";
            string resp = null;

            // Index 0 is the first module as Accept passed it in.
            int prontoNo = modules.ToArray()[0].ProntoId;
            UserSession.UsrSession.loginSession.ProntoNo = prontoNo;

            // get some informations about capabilities of the pronto server
            DirectoryServerClient dirSrv = UserSession.UsrSession.ServerSession.DirSrvHandle;
            if (dirSrv != null)
            {
                // The capabilities are read for the server number stored just above.
                ProntoSystemInfo info = dirSrv.GetProntoSystemInfo(prontoNo);
                UserSession.UsrSession.loginSession.AgentAuthentication = info.m_bAgentAuthentication;
                UserSession.UsrSession.loginSession.ManualDialer = info.isManualDialer();
                VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.CallProntoSignOn. The agent is connected on pronto id {1} on {2} dialer with agent authentication properties set to  {3}", UserSession.UsrSession.loginSession.getPrint(), prontoNo, info.m_szDialerType, info.m_bAgentAuthentication));
            }

            // An earlier sign-on in this session is ended first, and its error text is discarded.
            if (UserSession.UsrSession.loginSession.ProjectSignedOn)
            {
                string errResult;
                ProntoSignOff(out errResult);
            }

            //It controls error of add session to users
            if (string.IsNullOrEmpty(errMsg))
            {
                // DontSignOff is cleared before signing on, as FinalizeSelection also does.
                UserSession.UsrSession.ServerSession.DontSignOff = false;
                VxLogger.Instance.LogDebug(string.Format("{0}SelectProjects.CallProntoSignOn - Do a Project SignOn because modules have been selected", UserSession.UsrSession.loginSession.getPrint()));
                // ProntoSignOn returns its error text and hands back the raw reply through resp.
                errMsg += ProntoSignOn(sSelectedProntoList, out resp);
                if (string.IsNullOrEmpty(errMsg))
                {
                    // The reply is parsed only when the sign-on produced no error, because
                    // UpdateUserSessionInfo relies on the field count that ProntoSignOn has
                    // checked.
                    errMsg += UpdateUserSessionInfo(resp);

                    // When the module is on another IntWeb server, the new sign-on is ended again
                    // before the caller redirects.
                    if (willbeRedirected)
                    {
                        VxLogger.Instance.LogDebug(string.Format("{0}SelectProjects.CallProntoSignOn - Do a Project Signoff because will be redirected.", UserSession.UsrSession.loginSession.getPrint()));
                        string errResult;
                        errMsg += ProntoSignOff(out errResult);
                    }
                }
            }
            return errMsg;
        }

        /// <summary>
        /// Gets the current pronto module id
        /// </summary>
        /// <returns> current pronto module id as a string </returns>
        [System.Web.Services.WebMethod]
        public static string GetCurrentProjectId()
        {
            // Reads the calling agent's session; the value is "0" when no Pronto module is set.
            return UserSession.UsrSession.loginSession.ProntoModuleId.ToString();
        }

        /// <summary>
        /// Allows or resets the forced re-login of the agent
        /// </summary>
        [System.Web.Services.WebMethod]
        public static void SetForcedLogin(bool forcedLogin)
        {
            // After AllowReLogin, ProntoSignOn reads CanRelogin once and resets it, so a forced
            // login applies only to the next sign-on.
            if (forcedLogin) UserSession.UsrSession.loginSession.AllowReLogin();
            else UserSession.UsrSession.loginSession.ResetReLogin();
        }


        /// <summary>
        /// Tells whether the agent may be forced to re-login
        /// </summary>
        /// <returns> true if a re-login is allowed </returns>
        [System.Web.Services.WebMethod]
        public static bool GetForcedLogin()
        {
            // Reflects the same flag that the next ProntoSignOn call consumes.
            return UserSession.UsrSession.loginSession.CanRelogin();
        }


        /// <summary>
        /// Makes another module of the current multi-selection the active one, using the values
        /// GetSelectedProject stored in SelectedProjectsInfo under _prontoId, without a new Pronto
        /// sign-on. When the module differs from the current one, its CATI id, type, name, advanced
        /// flag, call delay and preview group are loaded. If it has a positive IntWeb number, the
        /// method returns the redirect URL from RedirectToWebSpaceAjax; otherwise it returns "". A
        /// null or empty id, or any exception, also gives "".
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string SwitchProject(string _prontoId)
        {
            uint intwebNumber = 0;
            bool updateProjectId = false;
            string args = "";

            if (!string.IsNullOrEmpty(_prontoId)) updateProjectId = true;

            try
            {
                // The call delay is reset first, so it stays 0 when the module does not change or
                // the delay lookup fails.
                UserSession.UsrSession.ServerSession.ProntoCalldelay = 0;

                VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.SwitchProject> SwitchProject is called with project id {1}", UserSession.UsrSession.loginSession.getPrint(), _prontoId));

                if (updateProjectId)
                {
                    // Only an id with stored entries is switched to. Switching to the module that
                    // is already active leaves intwebNumber at 0, so "" is returned.
                    if (UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId].Count > 0)
                    {
                        if (_prontoId != UserSession.UsrSession.loginSession.ProntoModuleId.ToString())
                        {
                            // Values were stored as text by GetSelectedProject; a missing or
                            // non-numeric entry throws here and ends in the outer catch.
                            UserSession.UsrSession.loginSession.CatiModuleId = Convert.ToUInt32(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["CatiId"].Value);
                            UserSession.UsrSession.loginSession.ProntoType = Convert.ToUInt32(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["Type"].Value);
                            UserSession.UsrSession.loginSession.ProntoModuleName = UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["ProntoModuleName"].Value;
                            if (UserSession.UsrSession.loginSession.ProntoType == (int)ProjectType.MOBILE_PARENT_ASSIGN)
                            {
                                UserSession.UsrSession.loginSession.AssProntoType = Convert.ToUInt32(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["AssProjType"].Value);
                            }
                            // Advanced is stored as text, for example "True", which
                            // Convert.ToBoolean parses; when it is true, the advanced feature
                            // parameters for this module are loaded.
                            UserSession.UsrSession.ServerSession.Advanced = Convert.ToBoolean(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["Advanced"].Value);
                            if (Convert.ToBoolean(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["Advanced"].Value))
                            {
                                SessionLoader.SetAdvancedFeatureParameters(Convert.ToUInt32(_prontoId));
                            }
                            /* Code to get Pronto Call delay */
                            UserSession.UsrSession.loginSession.ProntoModuleId = Convert.ToUInt32(_prontoId);
                            string errMsg;
                            try
                            {
                                // The delay is looked up for the CATI id just loaded; a failure is
                                // logged and leaves the delay at 0.
                                uint calldelay = UserDataDS.GetProntoDelayForCatiModule(UserSession.UsrSession.loginSession.CatiModuleId, out errMsg);
                                UserSession.UsrSession.ServerSession.ProntoCalldelay = calldelay;
                            }
                            catch (WebException WSexception)
                            {
                                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.onAccept - Got web service exception when getting the ProntoDelay: {1}.", UserSession.UsrSession.loginSession.getPrint(), WSexception.ToString()));
                            }
                            catch (System.Exception exception)
                            {
                                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.onAccept - Got exception when getting the ProntoDelay: {1}.", UserSession.UsrSession.loginSession.getPrint(), exception.ToString()));
                            }
                            uint hridGroup = 0;
                            // A Group value that is not an unsigned number, such as "N/A", leaves
                            // PreviewGroupNo unchanged.
                            if (uint.TryParse(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["Group"].Value, out hridGroup))
                            {
                                UserSession.UsrSession.loginSession.PreviewGroupNo = hridGroup;
                            }

                            // IntWebNo is read only when the module changed; otherwise
                            // intwebNumber keeps its initial 0.
                            intwebNumber = Convert.ToUInt32(UserSession.UsrSession.ServerSession.SelectedProjectsInfo[_prontoId]["IntWebNo"].Value);

                        }
                    }

                    VxLogger.Instance.LogMessage(string.Format("{0}Inweb web number for new project id {1} is {2}", UserSession.UsrSession.loginSession.getPrint(), _prontoId, intwebNumber));

                    // A zero IntWeb number means no redirect URL is built.
                    if (intwebNumber > 0)
                    {
                        args = RedirectToWebSpaceAjax(intwebNumber, _prontoId);
                        VxLogger.Instance.LogMessage(string.Format("{0}the new intweb url is : {1}", UserSession.UsrSession.loginSession.getPrint(), args));
                        return args;
                    }
                }
            }
            catch (System.Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.SwitchProject() - Got exception: {1}.", UserSession.UsrSession.loginSession.getPrint(), exception.ToString()));
            }

            return args;
        }

        /// <summary>
        /// Function to redirect to a new web space
        /// </summary>
        /// <param name="_selectedIntWebNo"></param>
        /// <param name="_sSelectedProntoList"></param>
        private static string RedirectToWebSpaceAjax(uint _selectedIntWebNo, string _sSelectedProntoList)
        {
            // Looks up the URL of IntWeb server _selectedIntWebNo and appends a query carrying the
            // directory-server session GUID, the CATI module id and the preview group; the full
            // URL is returned for the client to open. A missing address gives a string that begins
            // with "Error: ", followed by the resource key and the number. Any exception,
            // including an unparsable URL, gives "".
            string redirectUri = null;
            string destinationUrl = "";

            try
            {
                string cnxString = HttpContext.Current.ApplicationInstance.Application["SqlCnxString"].ToString();
                // An empty connection string is only logged; the lookup still runs with it.
                if (cnxString == string.Empty)
                {
                    VxLogger.Instance.LogError(string.Format("{0}SelectProjects.RedirectToWebSpace: Cannot get cntxString ", UserSession.UsrSession.loginSession.getPrint()));
                }

                redirectUri = Projects.GetIntWebURLByNo(cnxString, _selectedIntWebNo);
                if (string.IsNullOrEmpty(redirectUri))
                {
                    VxLogger.Instance.LogError(string.Format("{0}SelectProjects.RedirectToWebSpace: Cannot get intweb server address # {1}", UserSession.UsrSession.loginSession.getPrint(), _selectedIntWebNo));
                    destinationUrl = "Error: ##PH_CannotGetIntWebAddr##" + _selectedIntWebNo;
                }
                else
                {
                    // Constructing a Uri validates the address: a malformed one throws
                    // UriFormatException, which is caught below, and "" is returned.
                    var s = new Uri(redirectUri);

                    // The query is appended with "?", so the stored address is expected to have no
                    // query of its own.
                    redirectUri += string.Format("?imode=3&iaction=18&sessionguid={0}&project={1}&intgroup={2}",
                        UserSession.UsrSession.ServerSession.DirSrvSessionGuid, UserSession.UsrSession.loginSession.CatiModuleId,
                        UserSession.UsrSession.loginSession.PreviewGroupNo);

                    VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.RedirectToWebSpace: Selected modules ({1}) are attached to another IntWeb server. Redirecting to {2}", UserSession.UsrSession.loginSession.getPrint(), _sSelectedProntoList, redirectUri));
                    destinationUrl = redirectUri;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.RedirectToWebSpace, _selectedIntWebNo '{1}'  - Got exception: {2}", UserSession.UsrSession.loginSession.getPrint(), _selectedIntWebNo, ex.ToString()));
            }

            return destinationUrl;
        }

        /// <summary>
        /// Server-side variant used by Accept. It looks up IntWeb server selectedIntWebNo and
        /// returns, in hiddenUrl, the URL that AgentDataStore.BuildRedirectUrl makes from that
        /// address and the login session. The return value is an error text, empty on success.
        /// hiddenUrl is "" whenever a lookup error or an exception occurs, and Accept returns early
        /// only when hiddenUrl is non-empty.
        /// </summary>
        private static string RedirectToWebSpace(uint selectedIntWebNo, string sSelectedProntoList, out string hiddenUrl)
        {
            string errMsg = "";
            string redirectUri = "";

            hiddenUrl = "";
            try
            {
                redirectUri = Projects.GetIntWebURLByNo(HttpContext.Current.Application["SqlCnxString"].ToString(), selectedIntWebNo);
                if (string.IsNullOrEmpty(redirectUri))
                {
                    VxLogger.Instance.LogError(string.Format("{0}SelectProjects.RedirectToWebSpace: Cannot get intweb server address # {1}", UserSession.UsrSession.loginSession.getPrint(), selectedIntWebNo));
                    // The number is appended directly after the resource key, with no separator.
                    errMsg = "##PH_CannotGetIntWebAddr##" + selectedIntWebNo;
                    hiddenUrl = "";
                    return errMsg;
                }
                // BuildRedirectUrl receives the whole login session, so it runs after
                // GetSelectedProject has filled the module ids.
                hiddenUrl = AgentDataStore.BuildRedirectUrl(redirectUri, UserSession.UsrSession.loginSession);
            }
            catch (System.Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.RedirectToWebSpace, _selectedIntWebNo '{1}'  - Got exception: {2}", UserSession.UsrSession.loginSession.getPrint(), selectedIntWebNo, exception.ToString()));
                // Only the exception message reaches the caller; the full text is in the log.
                errMsg = exception.Message;
            }
            return errMsg;
        }

        /// <summary>
        /// Function to finalize the selection ...
        /// </summary>
        private static void FinalizeSelection()
        {
            // Completes a selection after sign-on: it records the agent host from
            // GetTorriraAgentHost, clears DontSignOff and logs the assigned modules. Without a
            // CATI module, a mobile parent assignment also removes the Prio_projects and
            // NotPrio_projects session entries. It must run after the module ids are set, because
            // GetTorriraAgentHost reads CatiModuleId.
            UserSession.UsrSession.ServerSession.UserBaseURL = GetTorriraAgentHost();

            UserSession.UsrSession.ServerSession.DontSignOff = false;

            // Both branches only log; they differ in whether a Pronto module accompanies the CATI
            // module.
            if (UserSession.UsrSession.loginSession.CatiModuleId != 0)
            {
                if (UserSession.UsrSession.loginSession.ProntoModuleId != 0)
                    VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.FinalizeSelection - been assigned Pronto module id {1}  with CATI module id {2}", UserSession.UsrSession.loginSession.getPrint(), UserSession.UsrSession.loginSession.ProntoModuleId, UserSession.UsrSession.loginSession.CatiModuleId));
                else
                    VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.FinalizeSelection - has selected CATI module id {1}", UserSession.UsrSession.loginSession.getPrint(), UserSession.UsrSession.loginSession.CatiModuleId));
            }
            else
            {
                if (UserSession.UsrSession.loginSession.ProntoType == (int)ProjectType.MOBILE_PARENT_ASSIGN)
                {
                    HttpContext.Current.Session.Remove("Prio_projects");
                    HttpContext.Current.Session.Remove("NotPrio_projects");
                }
            }

        }

        /// <summary>
        /// Function to SignOn on Pronto Server
        /// </summary>
        /// <param name="sList"></param>
        /// <param name="resp"></param>
        /// <returns></returns>
        private static string ProntoSignOn(string sList, out string resp)
        {
            // Signs the agent on through the telephony web service with the module list sList and
            // returns a translated error text, empty on success; resp receives the raw reply.
            // ProjectSignedOn is cleared first and set to true only when the reply starts with
            // "OK" (in any case) and has at least three ";"-separated fields. A failure reply such
            // as "ERR;EXTENSION-BUSY" gives the sign-on-failed text followed by ": [", the
            // workstation-busy text and "]".
            string errMsg = "";
            resp = null;

            // A Translator is created for each call from the session's connection string.
            Translator vaResourceTranslator = new Translator(UserSession.UsrSession.ServerSession.SqlCnxString);

            // Cleared before any call, so every early return leaves the agent marked as not signed
            // on.
            UserSession.UsrSession.loginSession.ProjectSignedOn = false;
            uint agentId = UserSession.UsrSession.loginSession.UserId;

            try
            {
                var voxoWebServiceProxyUrl = (string)HttpContext.Current.ApplicationInstance.Application["TorriraAgentWebServiceProxy"];
                PHService pHService = new PHService(voxoWebServiceProxyUrl);

                AgentDataStore.LogInfo(agentId, "SelectProjects.ProntoSignOn> Project Signon with ({0}) using prozy address {1}", sList, voxoWebServiceProxyUrl);

                // The re-login permission is read once and reset immediately, so it covers this
                // attempt only, whatever the outcome.
                bool tryRelogin = UserSession.UsrSession.loginSession.CanRelogin();
                UserSession.UsrSession.loginSession.ResetReLogin();

                // Without a bridge no sign-on is attempted, and resp stays null.
                if (!pHService.HasTorriraBridge())
                {
                    errMsg += string.Format("(Signon) {0}.", vaResourceTranslator.GetStringTranslated("##PH_LostTelephony##", UserSession.UsrSession.loginSession.Language));
                    return errMsg;
                }

                // The request carries the agent, the directory-server session GUID, the remote
                // flag, the Pronto number, the workstation id, name and phone, the module list and
                // the re-login flag.
                resp = pHService.ProjectSelection(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.DirSrvSessionGuid, UserSession.UsrSession.loginSession.RemoteAgent, UserSession.UsrSession.loginSession.ProntoNo, UserSession.UsrSession.loginSession.WorkStationId, UserSession.UsrSession.loginSession.WorkStationName,
                                          UserSession.UsrSession.loginSession.WorkStationPhoneNo, sList, tryRelogin);

                // A null reply throws here and ends in the catch, with the sign-on-failed text and
                // the exception message.
                string[] data = resp.Split(';');
                if (data.Length == 0)
                {
                    errMsg = vaResourceTranslator.GetStringTranslated("##PH_BadProntoAnswer##", UserSession.UsrSession.loginSession.Language);
                    errMsg += " (Signon)";

                    AgentDataStore.LogError(agentId, "SelectProjects.ProntoSignOn> Invalid response from Pronto (Signon): (empty)");
                    return errMsg;
                }

                AgentDataStore.LogInfo(agentId, "SelectProjects.ProntoSignOn> Pronto signon response is: {0}", resp);
                // "OK" is compared ignoring case; any other first field is a failure, whose
                // details come from data[1].
                if (string.Compare("OK", data[0], StringComparison.OrdinalIgnoreCase) != 0)
                {
                    errMsg = vaResourceTranslator.GetStringTranslated("##PH_AgentSignOnFailed##", UserSession.UsrSession.loginSession.Language);
                    if (data.Length > 1)
                    {
                        // [VCO-195] We can have errors like AGENT-STILL-CONNECTED:PROJECT-NOT-UPDATED
                        // We need to test the real error the first part, then after we can test that this error could be a part of a class composed of multiple errors
                        data[1] = data[1].Trim();
                        string errMsgDetails_;

                        // A code that contains ":" is a compound code and is translated as a
                        // whole; if the translator returns it unchanged, no detail is shown.
                        if (data[1].Contains(":"))
                        {
                            errMsgDetails_ = vaResourceTranslator.GetStringTranslated(data[1], UserSession.UsrSession.loginSession.Language);
                            if (errMsgDetails_ == data[1])
                            {
                                errMsgDetails_ = "";
                            }
                        }
                        else
                        {
                            // The fixed codes are compared ignoring case. AGENT-STILL-CONNECTED
                            // gets the workstation-in-use text only for a local agent; for a
                            // remote agent it falls through to the generic mapping below.
                            if (string.Compare(data[1], "EXTENSION-WRONG", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                errMsgDetails_ = vaResourceTranslator.GetStringTranslated("##PH_UnknownWorkStation##", UserSession.UsrSession.loginSession.Language);
                            }
                            else if (string.Compare(data[1], "EXTENSION-BUSY", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                errMsgDetails_ = vaResourceTranslator.GetStringTranslated("##PH_WorkStationBusy##", UserSession.UsrSession.loginSession.Language);
                            }
                            else if (string.Compare(data[1], "AGENT-WRONG", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                errMsgDetails_ = vaResourceTranslator.GetStringTranslated("##PH_Auth_Failed##", UserSession.UsrSession.loginSession.Language);
                            }
                            else if (string.Compare(data[1], "PRONTOSERVER-UNREACHABLE", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                errMsgDetails_ = vaResourceTranslator.GetStringTranslated("##PH_PRONTOSERVER_UNREACHABLE##", UserSession.UsrSession.loginSession.Language);
                            }
                            else if (string.Compare(data[1], "PRONTOSERVER-SESSION-ENDED", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                errMsgDetails_ = vaResourceTranslator.GetStringTranslated("##PH_PRONTOSERVER_SESSION_ENDED##", UserSession.UsrSession.loginSession.Language);
                            }
                            else if ((string.Compare(data[1], "AGENT-STILL-CONNECTED", StringComparison.OrdinalIgnoreCase) == 0) && !UserSession.UsrSession.loginSession.RemoteAgent)
                            {
                                errMsgDetails_ = vaResourceTranslator.GetStringTranslated("##PH_WorkStationInUse##", UserSession.UsrSession.loginSession.Language);
                            }
                            else
                            {
                                // Other codes become resource keys: the "-NOLOGIN" variants of
                                // three codes are mapped to their base code, dashes become
                                // underscores, and the result is wrapped in "##PH_" and "##". For
                                // example, "AGENT-IN-CALL-NOLOGIN" looks up
                                // "##PH_AGENT_IN_CALL##". A translation that still contains "PH_"
                                // counts as missing and gives no detail.
                                string errMsgKey = data[1];
                                if (errMsgKey == "AGENT-IN-CALL-NOLOGIN")
                                {
                                    errMsgKey = "AGENT-IN-CALL";
                                }
                                else if (errMsgKey == "AGENT-BUSY-WAIT-NOLOGIN")
                                {
                                    errMsgKey = "AGENT-BUSY-WAIT";
                                }
                                else if (errMsgKey == "AGENT-BUSY-PAUSE-NOLOGIN")
                                {
                                    errMsgKey = "AGENT-BUSY_PAUSE";
                                }

                                string trad = vaResourceTranslator.GetStringTranslated("##PH_" + errMsgKey.Replace('-', '_') + "##", UserSession.UsrSession.loginSession.Language);
                                if (trad.Contains("PH_"))
                                {
                                    trad = "";
                                }
                                errMsgDetails_ = trad;
                            }
                            // This test uses the original data[1] and exact, case-sensitive
                            // matches, so the "-NOLOGIN" variants do not set hasPendingUser. The
                            // five codes listed replace errMsg with the already-logged-in text and
                            // mark a pending user.
                            if ("AGENT-STILL-CONNECTED" == data[1] || "AGENT-ALREADY-LOGGED-IN" == data[1] || "AGENT-BUSY-WAIT" == data[1] || "AGENT-BUSY-PAUSE" == data[1] || "AGENT-IN-CALL" == data[1])
                            {
                                hasPendingUser = true;
                                errMsg = vaResourceTranslator.GetStringTranslated("##PH_AGENT_ALREADY_LOGIN##", UserSession.UsrSession.loginSession.Language);
                            }
                            AgentDataStore.LogError(agentId, "SelectProjects.ProntoSignOn> HasPendingUser: {0}", hasPendingUser);
                        }

                        // The detail is appended only when one was found, giving the form
                        // "failed-text: [detail]".
                        if (!string.IsNullOrEmpty(errMsgDetails_))
                            errMsg = errMsg + ": [" + errMsgDetails_ + "]";
                    }

                    return errMsg;
                }

                //Action return from PRONTO Server
                if (data.Length < 3)
                {
                    AgentDataStore.LogError(agentId, "SelectProjects.ProntoSignOn> Pronto returned an invalid format (Signon): {0}", resp);
                    errMsg = vaResourceTranslator.GetStringTranslated("##PH_BadProntoFormat##", UserSession.UsrSession.loginSession.Language);
                    return errMsg;
                }

                // The only place where this method marks the project as signed on.
                UserSession.UsrSession.loginSession.ProjectSignedOn = true;
                return errMsg;
            }
            catch (System.Exception exception)
            {
                AgentDataStore.LogError(agentId, "SelectProjects.ProntoSignOn> Got exception: {0}", exception.ToString());
                // Any exception gives the sign-on-failed text followed by ": " and the exception
                // message; ProjectSignedOn stays false.
                errMsg = string.Format("{0}{1}", vaResourceTranslator.GetStringTranslated("##PH_AgentSignOnFailed##", UserSession.UsrSession.loginSession.Language), ": " + exception.Message);
            }
            return errMsg;
        }

        /// <summary>
        /// Function to Signoff on Pronto Server
        /// </summary>
        /// <param name="szResult"></param>
        /// <returns></returns>
        private static bool ProntoSignOff(out string szResult)
        {
            // Ends the current project session through Global.Signoff with the "delay" argument.
            // It returns true, with szResult "OK", when Signoff returns no text. Otherwise it
            // returns false, and szResult holds that text translated, or, after an exception, the
            // bad-format text with the exception message. The method does not change
            // ProjectSignedOn itself; Page_Load clears that flag when the sign-off fails.
            Boolean ret = false;

            szResult = "OK";
            Translator vaResourceTranslator = new Translator(UserSession.UsrSession.ServerSession.SqlCnxString);

            try
            {
                string errMsg = Global.Signoff(UserSession.UsrSession, UserSession.SessionId, "delay");
                // An empty message from Signoff is the only success case.
                if (errMsg.Length == 0)
                    return true;

                // The message from Signoff is treated as a resource key and translated into the
                // agent's language.
                szResult = vaResourceTranslator.GetStringTranslated(errMsg, UserSession.UsrSession.loginSession.Language);
                return ret;
            }
            catch (System.Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.ProntoSignOff - Got exception: {1}", UserSession.UsrSession.loginSession.getPrint(), exception.ToString()));
                szResult = string.Format("{0}{1}", vaResourceTranslator.GetStringTranslated("##PH_BadProntoFormat##", UserSession.UsrSession.loginSession.Language), " (Signoff exception): " + exception.Message);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Page method that asks the telephony service to log the agent out for the current ASP.NET
        /// session id. Only a reply whose first ";"-separated field is "OK", compared ignoring
        /// case, clears ProjectSignedOn and returns true; an error reply or an exception is logged
        /// and returns false.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static bool ForceLogout()
        {
            string resp = null;
            bool ret = false;
            try
            {
                PHService pHService = new PHService((string)HttpContext.Current.ApplicationInstance.Application["TorriraAgentWebServiceProxy"]);

                VxLogger.Instance.LogDebug(string.Format("{0}SelectProjects.ForceLogout - Project Force SignOff", UserSession.UsrSession.loginSession.getPrint()));
                // The ASP.NET session id, not the agent's login GUID, identifies the session to
                // the service.
                resp = pHService.ForceLogout(UserSession.UsrSession.loginSession.UserId, HttpContext.Current.Session.SessionID);

                string[] data = resp.Split(';');
                if (data.Length == 0)
                {
                    VxLogger.Instance.LogError(string.Format("{0}SelectProjects.ForceLogout> Invalid response from Pronto (Signoff): (empty)", UserSession.UsrSession.loginSession.getPrint()));
                }
                else if (string.Compare("OK", data[0], true) != 0)
                {
                    VxLogger.Instance.LogError(string.Format("{0}SelectProjects.ForceLogout> Error response from Pronto (Signoff): {1}", UserSession.UsrSession.loginSession.getPrint(), resp));
                }
                else
                {
                    VxLogger.Instance.LogDebug(string.Format("{0}SelectProjects.ForceLogout> answer: {1}", UserSession.UsrSession.loginSession.getPrint(), resp));
                    UserSession.UsrSession.loginSession.ProjectSignedOn = false;
                    ret = true;
                }
            }
            catch (System.Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.ForceLogout> Got exception:: {1}", UserSession.UsrSession.loginSession.getPrint(), exception.ToString()));
                ret = false;
            }
            return ret;
        }

        private static string GetTorriraAgentHost()
        {
            //basically, InTweb should always be the same server as the web because
            // otherwise, that would mean we are all pointing to the same web server 
            //but there is no sync between then. Which kind of defeats the concept of scaling. 

            string Url;
            if (UserSession.UsrSession.loginSession.CatiModuleId > 0)
            {
                // The module's IntWeb URL is read with "" as the default, which sends control to
                // the fallback branch.
                Url = Projects.GetIntWebURL(HttpContext.Current.Application["SqlCnxString"].ToString(), UserSession.UsrSession.loginSession.CatiModuleId).Get(CatiModuleInfo.url, "");
                if (!string.IsNullOrEmpty(Url))
                {
                    // Lowercased before U1 is built, so the authority and path taken from U1 match
                    // the text exactly in the case-sensitive Replace calls below.
                    Url = Url.ToLower();
                    var U1 = new Uri(Url);
                    string strPublicWebServerAddress = ConfigService.Instance.GetString("PublicWebServerAddress", "");
                    if (!string.IsNullOrEmpty(strPublicWebServerAddress))
                    {
                        // Only the part before the first ":" is compared with the request host, so
                        // a setting such as "hostA:8080" is used only for requests that came to
                        // hostA.
                        string[] strArPublAddr = strPublicWebServerAddress.Split(':');
                        if (strArPublAddr.Length > 0)
                        {
                            if (String.Compare(strArPublAddr[0], HttpContext.Current.Request.Url.Host,
                                StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                strPublicWebServerAddress = null;
                            }
                        }
                        else
                        {
                            strPublicWebServerAddress = null;
                        }
                    }

                    // The public address, when kept, replaces the authority as a whole, port
                    // included; otherwise the request's own host and port are used.
                    Url = string.IsNullOrEmpty(strPublicWebServerAddress)
                        ? Url.Replace(U1.Authority,
                            HttpContext.Current.Request.Url.Host + ":" +
                            HttpContext.Current.Request.Url.Port).ToLower()
                        : Url.Replace(U1.Authority, strPublicWebServerAddress).ToLower();

                    // Removing the path, then the scheme, then "://" leaves only the authority.
                    Url = Url.Replace(U1.AbsolutePath, "");
                    Url = Url.Replace(U1.Scheme, "");
                    if (Url.Contains("://"))
                        Url = Url.Replace("://", "");
                }
                else
                {
                    // Without a known IntWeb URL, the request's original URL is used whole, with
                    // the port appended after a colon.
                    Url = HttpContext.Current.Request.Url.OriginalString + ":" +
                          HttpContext.Current.Request.Url.Port;
                }
            }
            else
            {
                Url = HttpContext.Current.Request.Url.OriginalString + ":" + HttpContext.Current.Request.Url.Port;
            }

            return Url;
        }

        #endregion
        #region Web Methods
        /// <summary>
        /// Returns the agent's role set from the project database of module moduleId, or "" when
        /// moduleId is 0 or no database name is found. Callers append it to the sign-on list only
        /// when it is non-empty.
        /// </summary>
        private static string FindAgentRoleSetForModule(uint agentId, uint moduleId)
        {
            string roleSetStr = "";

            if (moduleId > 0)
            {
                string dbName = SessionLoader.GetProjectDBName(moduleId);
                if (dbName.Length > 0)
                    roleSetStr = SessionLoader.findRoleSet(agentId, dbName);
            }
            return roleSetStr;
        }

        /// <summary>
        /// Page method that turns the chosen modules into a signed-on project and returns a
        /// ResultDTO. Result collects error texts and is empty on success; RedirectToUrl is
        /// CCAuthenticated.aspx when no error occurred; HiddenUrl and RedirectIntwebUrl are filled
        /// when the first module lives on another IntWeb server. Render and ProcessAutoLogin call
        /// it directly, Cancel reuses it, and the client script can call it as a page method. With
        /// no session it returns an empty result.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static ResultDTO Accept(IEnumerable<ModuleDTO> modules)
        {
            var result = new ResultDTO();
            if (UserSession.UsrSession == null)
            {
                return result;
            }

            // Call delay, login session id, IntWeb number, dialer and IntWeb URL are reset before
            // anything can fail, so a failed accept does not keep values from the previous
            // project.
            UserSession.UsrSession.ServerSession.ProntoCalldelay = 0;
            UserSession.UsrSession.ServerSession.LoginSessionId = UserSession.SessionId;
            UserSession.UsrSession.ServerSession.IntwebNo = 0;
            UserSession.UsrSession.ServerSession.Dialer = string.Empty;
            UserSession.UsrSession.ServerSession.IntWebUrl = string.Empty;

            uint thisAgentId = UserSession.UsrSession.loginSession.UserId;

            try
            {
                AgentDataStore.LogDebug(thisAgentId, "SelectProjects.Accept> Button Accept is pressed.");

                // For a session created by this very request, the client is redirected to the same
                // URL and nothing is selected.
                if (HttpContext.Current.Session.IsNewSession)
                {
                    HttpContext.Current.Response.Redirect(HttpContext.Current.Request.RawUrl, false);
                    return result;
                }

                // Resets the previous selection before validation, so after a failed accept the
                // session holds no old project.
                InitializeUserSessionInfo();

                //Get selected project module from datatable
                var arrayModule = modules as ModuleDTO[] ?? modules.ToArray();
                // An empty module list returns with the no-module key and skips the shared
                // pending-user handling at the end.
                if (!arrayModule.Any())
                {
                    result.Result += "##PH_NoModuleSelected##";
                    AgentDataStore.LogError(thisAgentId, "SelectProject.Accept> No Module was selected for the user.");
                    return result;
                }

                bool willbeRedirected;
                string sSelectedProntoList;
                // GetSelectedProject also fills willbeRedirected and sSelectedProntoList, which
                // decide the path below.
                result.Result += GetSelectedProject(arrayModule, out willbeRedirected, out sSelectedProntoList);

                // Index 0 is the first module as passed in; GetSelectedProject sorted only its own
                // copy. Its Advanced flag and IntWeb number decide the path below.
                var module = arrayModule.ToArray()[0];

                // Errors from GetSelectedProject are thrown and caught below. Because Result
                // already equals the exception message, it is not appended a second time; for
                // example, "Multiple IntWeb selection" stays a single line.
                if (!string.IsNullOrEmpty(result.Result))
                    throw new Exception(result.Result);

                UserSession.UsrSession.ServerSession.Advanced = module.Advanced;

                //Get IntWeb number of module and get webspace uri from it
                uint selectedIntWebNo = (uint)module.IntWebNo;
                if (selectedIntWebNo > 0)
                {
                    UserSession.UsrSession.ServerSession.IntwebNo = selectedIntWebNo;
                    // The IntWeb URL is stored for any positive number, whether local or remote.
                    UserSession.UsrSession.ServerSession.IntWebUrl = Projects.GetIntWebURLByNo(HttpContext.Current.Application["SqlCnxString"].ToString(), UserSession.UsrSession.ServerSession.IntwebNo);
                    // For a remote IntWeb server the redirect URL is built instead of signing on.
                    // When it is obtained, the method returns at once, and neither
                    // CallProntoSignOn nor FinalizeSelection runs.
                    if (selectedIntWebNo != Convert.ToUInt32(HttpContext.Current.Application["LocalIntWebNo"]))
                    {
                        string hiddenUrl;
                        result.Result += RedirectToWebSpace(selectedIntWebNo, sSelectedProntoList, out hiddenUrl);
                        result.HiddenUrl = hiddenUrl;
                        result.RedirectIntwebUrl = UserSession.UsrSession.ServerSession.IntWebUrl;

                        if (!string.IsNullOrEmpty(hiddenUrl))
                            return result;
                    }
                }

                // "0" is the list GetSelectedProject builds for a single module whose Pronto
                // module id is 0. That case skips the Pronto sign-on and takes the CATI id, IntWeb
                // number and preview group straight from the module.
                if (sSelectedProntoList != "0") //In Multi Select mode, there is more logic
                {
                    // Sign-on errors are appended to Result, which then blocks FinalizeSelection
                    // below.
                    result.Result += CallProntoSignOn(arrayModule, sSelectedProntoList, willbeRedirected);
                }

                else
                {
                    UserSession.UsrSession.loginSession.CatiModuleId = (uint)arrayModule.ToArray()[0].CatiId;
                    selectedIntWebNo = (uint)arrayModule.ToArray()[0].IntWebNo;
                    uint hridGroup = 0;
                    if (uint.TryParse(arrayModule.ToArray()[0].Group, out hridGroup))
                    {
                        // PreviewGroupNo changes only when Group parses as an unsigned number.
                        UserSession.UsrSession.loginSession.PreviewGroupNo = hridGroup;
                    }
                }

                // Every step reported success, so the selection is completed and the client is
                // told where to go.
                if (string.IsNullOrEmpty(result.Result))
                {
                    // When neither a CATI nor a Pronto module id is set, the no-project message is
                    // added to Result.
                    if (UserSession.UsrSession.loginSession.CatiModuleId == 0 && UserSession.UsrSession.loginSession.ProntoModuleId == 0)
                    {
                        result.Result += "##PH_NoProjectToWorkOn##. ##PH_ContactAdmin##.";
                    }

                    FinalizeSelection();

                    result.RedirectToUrl = "CCAuthenticated.aspx";
                }

            }
            catch (System.Net.WebException WSexception)
            {
                AgentDataStore.LogError(thisAgentId, "SelectProject.Accept> Got web service exception: {0}.", WSexception.ToString());
                // A web-service failure adds a fixed message naming the service instead of the
                // exception text.
                result.Result += "##PH_ErrWebService## 'Torrira.Agent.WebService'. ##PH_ContactAdmin##.";
            }
            catch (System.Exception exception)
            {
                AgentDataStore.LogError(thisAgentId, "SelectProject.Accept> On accept button press we caugth an exception {0}.", exception.ToString());
                // Prevents the message thrown from Result from being appended to itself; other
                // exception messages are added on a new line.
                if (!result.Result.Equals(exception.Message))
                {
                    result.Result = result.Result + "\n" + exception.Message;
                }
            }
            // The static pending-user flag is handed to the caller and then cleared, so it is
            // reported once.
            result.HasPendingUser = hasPendingUser;
            hasPendingUser = false;
            return result;

        }


        /// <summary>
        /// Copies the first selected module's names, ids, types and numeric preview group into
        /// loginSession. When a directory-server handle exists and the session has a positive
        /// Pronto number, it also loads that server's agent-authentication and dialer settings.
        /// GetSelectedProject calls it, so the session describes a project even before any sign-on.
        /// </summary>
        private static void  setMandatoryUserSession(ModuleDTO moduleDTO) {
            setModuleName(moduleDTO);
            uint temp = 0;
            UserSession.UsrSession.loginSession.ProntoModuleId = (uint)moduleDTO.ProntoModuleId;
            UserSession.UsrSession.loginSession.CatiModuleId = (uint)moduleDTO.CatiId;
            UserSession.UsrSession.loginSession.ProntoType = (uint)moduleDTO.Type;
            UserSession.UsrSession.loginSession.AssProntoType = (uint)moduleDTO.AssProjType;
            // A non-numeric Group such as "N/A" leaves the preview group unchanged.
            if (uint.TryParse(moduleDTO.Group, out temp))
            {
                UserSession.UsrSession.loginSession.PreviewGroupNo = temp;
            }

            int prontoNo = UserSession.UsrSession.loginSession.ProntoNo;
            // get some informations about capabilities of the pronto server
            DirectoryServerClient dirSrv = UserSession.UsrSession.ServerSession.DirSrvHandle;
            // A session without a Pronto number (0), for example a selection with no Pronto
            // server, skips the directory-server query.
            if (dirSrv != null && UserSession.UsrSession.loginSession.ProntoNo > 0)
            {
                ProntoSystemInfo info = dirSrv.GetProntoSystemInfo(prontoNo);
                UserSession.UsrSession.loginSession.AgentAuthentication = info.m_bAgentAuthentication;
                UserSession.UsrSession.loginSession.ManualDialer = info.isManualDialer();
                VxLogger.Instance.LogMessage(string.Format("{0}SelectProjects.setMandatoryUserSession> The agent is connected on pronto id {1} on {2} dialer with agent authentication properties set to  {3}", UserSession.UsrSession.loginSession.getPrint(), prontoNo, info.m_szDialerType, info.m_bAgentAuthentication));
            }

        }

        /// <summary>
        /// Copies the Pronto module name and the CATI name into loginSession; the return value is
        /// always true.
        /// </summary>
        private static bool setModuleName(ModuleDTO moduleDto) {
            UserSession.UsrSession.loginSession.ProntoModuleName = moduleDto.ProntoModuleName;
            UserSession.UsrSession.loginSession.CatiModuleName = moduleDto.CatiName;
            return true;
        }


        /// <summary>
        /// Web Method to ReAssign the incomplete assignment
        /// </summary>
        /// <returns>url to go to, or an empty string when the pending assignment is kept</returns>
        [System.Web.Services.WebMethod()]
        public static string Cancel(IEnumerable<ModuleDTO> modules)
        {
            // Page method run when the agent cancels the selection. When the session already holds
            // both a Pronto and a CATI module, that pending assignment is kept: SelectedModules is
            // set to the current Pronto module, Accept runs again with the given modules, and ""
            // is returned. Otherwise, or after an exception, the client is sent to
            // CloseSession.aspx.
            VxLogger.Instance.LogError(string.Format("{0}SelectProjects.onCancel ... close session ", UserSession.UsrSession.loginSession.getPrint()));
            try
            {
                // do not discard a pending session if we already have one...
                if ((UserSession.UsrSession.loginSession.ProntoModuleId != 0) && (UserSession.UsrSession.loginSession.CatiModuleId != 0))
                {
                    UserSession.UsrSession.loginSession.SelectedModules = new uint[] { UserSession.UsrSession.loginSession.ProntoModuleId };
                    // The ResultDTO from Accept is not inspected; an error it reports does not
                    // change the return value.
                    Accept(modules);
                    return "";
                }
            }
            catch (WebException WSexception)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.onCancel - Got web service exception: {1}.", UserSession.UsrSession.loginSession.getPrint(), WSexception.ToString()));
            }
            catch (System.Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("{0}SelectProjects.onCancel - Got exception: {1}.", UserSession.UsrSession.loginSession.getPrint(), exception.ToString()));
            }

            return "CloseSession.aspx";
        }
        #endregion

        /// <summary>
        /// (http post service) Gets the Project tree view
        /// </summary>
        /// <returns>Project tree view as a json string of folders</returns>
        [System.Web.Services.WebMethod()]
        public static string GetProjectsTree()
        {
            // Page method that returns the project folder tree as JSON. An agent with a workflow
            // set gets "[]". Otherwise the tree is fetched twice, once with the bridge-dependent
            // flag !m_bHasTorriraBridge and once with true, and Merge adds the second tree's
            // folders to the first. When no bridge was found, both calls use the same arguments.
            if (AgentDataStore.isWorkFlowSet(UserSession.UsrSession.loginSession.UserId))
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(new List<FolderDTO>());
            }

            IList<FolderDTO> firstList = Torrira.ReadOnly.Projects.GetProjectsTree(UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserName, !m_bHasTorriraBridge, UserSession.UsrSession.ServerSession.ProjectTreeViewType, UserSession.UsrSession.loginSession.Language, UserSession.UsrSession.loginSession.ProntoNo);
            IList<FolderDTO> SecondList = Torrira.ReadOnly.Projects.GetProjectsTree(UserSession.UsrSession.ServerSession.SqlCnxString, UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserName, true, UserSession.UsrSession.ServerSession.ProjectTreeViewType, UserSession.UsrSession.loginSession.Language, UserSession.UsrSession.loginSession.ProntoNo);
            // Merge changes firstList in place; ToList then copies it for serialization.
            return Newtonsoft.Json.JsonConvert.SerializeObject(Merge(firstList, SecondList).ToList());
        }

        /// <summary>
        /// Adds to firstList each folder of secondList whose Id and ParentId pair is not already
        /// present, and returns firstList itself, modified in place. For example, first
        /// [(1,0),(2,1)] and second [(2,1),(3,1)] give [(1,0),(2,1),(3,1)]. A folder repeated
        /// within secondList is added once, because each added folder joins the list searched next.
        /// Each check scans the whole list, so the cost grows with the product of the two sizes,
        /// and firstList must allow Add.
        /// </summary>
        public static IList<FolderDTO> Merge(IList<FolderDTO> firstList, IList<FolderDTO> secondList)
        {
            // 2. Loop through every item in the secondlst
            foreach (FolderDTO fDTO in secondList)
            {
                // 3. If item doesn't exist in firstList
                if (!firstList.Any(x => x.Id == fDTO.Id && x.ParentId == fDTO.ParentId))
                {
                    // 4. Add the item
                    firstList.Add(fDTO);
                }
            }

            // 5. Return result
            return firstList;
        }

        /// <summary>
        /// Builds a log prefix such as "[Agent 'name' (Id. 5)] - [Station 'name' (Id. 2)] - ",
        /// adding each part only when its id is positive. A missing session or any exception gives
        /// "".
        /// </summary>
        private static string LogPrefix()
        {
            string prefix = string.Empty;
            try
            {
                if (UserSession.UsrSession == null)
                {
                    return prefix;
                }

                if (UserSession.UsrSession.loginSession.UserId > 0)
                {
                    prefix += string.Format("[Agent '{0}' (Id. {1})] - ", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId);
                }

                if (UserSession.UsrSession.loginSession.WorkStationId > 0)
                {
                    prefix += string.Format("[Station '{0}' (Id. {1})] - ", UserSession.UsrSession.loginSession.WorkStationName, UserSession.UsrSession.loginSession.WorkStationId);
                }
            }
            catch
            {
                prefix = string.Empty;
            }
            return prefix;
        }

        #region Get  modules list
        /// <summary>
        /// Gets Modules List
        /// </summary>
        /// <returns>Json formated string</returns>
        [System.Web.Services.WebMethod()]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string GetModulesList(DataTableParamsDTO tableParams, int folderId = 0, int? parentId = -1, FolderTypes folderType = FolderTypes.Project, FilterTypes filterType = FilterTypes.All)
        {
            // Page method that returns one page of the agent's assigned modules as JSON for the
            // client grid, filtered by folder, parent, folder type and filter type. When a
            // workflow is set but holds no items, an empty result shaped by tableParams is
            // returned. Otherwise the list is fetched, AgentDataStore.CancelAssignProject is
            // called for the agent, and the request is logged with its record count.
            uint agentId = UserSession.UsrSession.loginSession.UserId;
            if (AgentDataStore.isWorkFlowSet(agentId) && AgentDataStore.getWorkflowItemCount(agentId) == 0)
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(DataGridHelper.GetDataTableResult(tableParams, new List<ModuleDTO>(), false, "ProntoId"));
            }
            // The optional parameters default to folder 0, parent -1, project folders and all
            // filters.
            var sessionParameters = new SessionParameters(parentId, folderId, folderType, filterType, true);
            DataTableResult<ModuleDTO> result = ProjectGridManager.GetInstance().GetAssignedModulesList(tableParams, sessionParameters, true);
            // Runs on every non-empty listing, after the modules have been read.
            AgentDataStore.CancelAssignProject(agentId);
            AgentDataStore.LogDebug(agentId, "SelectProjects.GetModulesList> getting module list -- folderType {0} -- parent id {1} -- filter type {2} -- folder id {3} -- Number of projects: {4}", folderType, parentId, filterType, folderId, result.TotalRecords);
            return Newtonsoft.Json.JsonConvert.SerializeObject(result);
        }

        #endregion

        /// <summary>
        /// Gets assignements information to be dispayed on EditableGrid
        /// </summary>
        /// <returns> return true on success and false if there is an error </returns>
        [System.Web.Services.WebMethod()]
        public static string EditGroups(IEnumerable<ModuleDTO> modules)
        {
            // Page method that stores group values edited in the grid. Modules are processed in
            // order; each valid one is stored in ModuleModifiedGroupValue under
            // "ProjectId_ProntoModuleId_CatiId", for example "10_12_3", replacing any earlier
            // value. The first invalid group stops the loop and returns ResultCode -1 with the
            // translated invalid-group text, while the modules before it stay stored. ResultCode 0
            // means all were accepted.
            foreach (ModuleDTO module in modules)
            {
                if (IsModuleValid(module))
                {
                    if (UserSession.UsrSession.ServerSession.ModuleModifiedGroupValue.ContainsKey((module.ProjectId + "_" + module.ProntoModuleId + "_" + module.CatiId)))
                    {
                        UserSession.UsrSession.ServerSession.ModuleModifiedGroupValue[(module.ProjectId + "_" + module.ProntoModuleId + "_" + module.CatiId)] = module.Group;
                    }
                    else
                    {
                        UserSession.UsrSession.ServerSession.ModuleModifiedGroupValue.Add((module.ProjectId + "_" + module.ProntoModuleId + "_" + module.CatiId), module.Group);
                    }
                }
                else
                {
                    // The translator is created only on the error path.
                    var vaResourceTranslator = new Translator(UserSession.UsrSession.ServerSession.SqlCnxString);
                    var errorMsg = vaResourceTranslator.GetStringTranslated("##PH_Invalid_Group_Value##", UserSession.UsrSession.loginSession.Language);
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new UserMessageDTO { ResultCode = -1, UserMessage = errorMsg });
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(new UserMessageDTO { ResultCode = 0, UserMessage = "" });
        }

        /// <summary>
        /// A group is valid only when it parses as an int and is not negative: "0" and "7" pass,
        /// while "-1", "N/A" and "" fail.
        /// </summary>
        private static bool IsModuleValid(ModuleDTO module)
        {
            int moduleGroup;
            if (int.TryParse(module.Group, out moduleGroup) && moduleGroup >= 0)
                return true;
            return false;
        }


    }
}
