/*
 * Writes the session timeout minus 30 seconds, in milliseconds, into the SessionTimeoutWarningTime
 * field; a 20-minute timeout gives 1170000.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Torrira.Reporting;

public partial class SessionKeepAlive : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.SessionTimeoutWarningTime.Value = (Session.Timeout * 60000 - 30000).ToString();
    }
}
