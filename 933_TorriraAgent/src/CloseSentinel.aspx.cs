/*
 * Sets up the page on load for the same partial class whose static methods serve the page. It
 * stores the system SQL connection string in the server session and includes the custom dial pad
 * script when configured. It also registers a translated assignment dialog under the user's id and
 * logs the application version.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Torrira.Common.Logging;
using Torrira.Common;
using Torrira.Resources.Translator;
using Torrira.Service;
using Torrira.ReadOnly;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.ServiceProcess;
using System.Xml.Serialization;
using Telerik.Web.UI;
using System.Data;
using Torrira.Agent.Data;
using System.Web.Services.Protocols;
using Torrira.Agent.UIHelper;
using System.Web.Configuration;
using DirectoryServer;
using NLog;
using Torrira.Agent.Business;

namespace Torrira.Agent
{
    public partial class CloseSentinel : BasePage
    {
        protected HtmlForm Form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserSession.UsrSession.ServerSession.SqlCnxString = ConfigService.Instance.GetString("TorriraSystem");
            // The script is included only when CustomDialPad is true in the configuration; a
            // missing setting counts as false.
            if (ConfigService.Instance.GetBoolean("CustomDialPad", false))
            {
                ClientScript.RegisterClientScriptInclude("CustomDialPad", "js/CustomDialPad.js");
            }

            // The dialog uses the page's translator and the login language, and AgentDataStore
            // keeps it under the user id for later assignment prompts.
            AssignmentDialog assignmentDialog = new AssignmentDialog(ResourceTranslator, UserSession.UsrSession.loginSession.Language);
            AgentDataStore.SetAssignmentDialog(UserSession.UsrSession.loginSession.UserId, assignmentDialog);
            VxLogger.Instance.LogMessage(string.Format("CloseSentinel has been loaded. The Torrira.agent version is {0}", GetApplicationVersion()));
        }
    }
}
