/*
 * Lets the user type an interviewer name into txtMove. Find replaces partial text with the full
 * name looked up in the current report. OK runs the same lookup, then queues a client script that
 * returns to the parent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Torrira.Reporting;

using Telerik.Web.UI;
using Torrira.Data.Reporting;


public partial class Report_ReportInterviewersMove : ReportCreationPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void btnFind_clicked(object sender, EventArgs e)
    {
        string interviewerName = this.txtMove.Text;
        // Empty text, or text starting with + or -, is left exactly as typed.
        if (!interviewerName.StartsWith("+") && !interviewerName.StartsWith("-") && !String.IsNullOrEmpty(interviewerName))
        {
            string returnedName = ReportRequesteHelper.GetInterviewerFromPartialString(interviewerName, SessionInformation.CurrentReportRequest.Report);
            if (!String.IsNullOrEmpty(returnedName))
            {
                this.txtMove.Text = returnedName;
            }
        }
    }

    protected void btnOk_clicked(object sender, EventArgs e)
    {
        // Passes nulls because the find handler ignores its arguments.
        btnFind_clicked(null, null);
        radpanel1.ResponseScripts.Add("returnToParent();");
    }

}
