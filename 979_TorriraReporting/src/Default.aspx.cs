/*
 * Guards the reporting portal's entry page. On the first request it checks whether the current
 * user has the USE_REPORTING_PORTAL feature permission. It then either binds the report list or
 * logs the refusal and sends a script that alerts the user and redirects to the session-closing
 * page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.ReportLog;

namespace Torrira.Reporting
{
    /// <summary>
    /// Summary description for Report_Portal
    /// </summary>
    public class Report_Portal : ReportingBasePage
    {
        #region VARIABLES
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.WebControls.ObjectDataSource ReportDataSource;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageFooter;
        #endregion

        #region METHODS
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip both the permission check and the list binding; only the initial
            // request runs them.
            if (!IsPostBack)
            {
                // Check that the user has the right to see the portal.
                // If not, prevent him from browsing it.
                if (!Manager.HasPermissionOnFeature("USE_REPORTING_PORTAL"))
                {
                    Logger.Info<string, string>
                        ("User {0} in context {1} is not allowed to reporting portal",
                        SessionInformation.CurrentUser, SessionInformation.CurrentContext);

                    // inform the user
                    string alert = Translate("InsufficientRights");
                    // Escapes single quotes, double quotes and CRLF so the translated text stays
                    // one valid JavaScript string literal; for example Can't becomes Can\'t.
                    AddScript("PortalCredential", string.Format("alert('{0}'); window.location='../CloseSession.aspx';",
                        alert.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r\n", "\\n")));

                    // Returning here leaves DataList1 unbound, so a refused user sees no report
                    // entries before the redirect runs.
                    return;
                }

                DataList1.DataBind();
            }
        }
        #endregion
    }
}
