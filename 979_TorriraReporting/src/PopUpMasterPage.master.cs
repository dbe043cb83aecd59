/*
 * Master page that registers js/Reporting.js on every load, including postbacks; the fixed key
 * "ReportingS" stops the include from being emitted twice.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using Torrira.Reporting;

public partial class PopUpMasterPage : System.Web.UI.MasterPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Page.ClientScript.RegisterClientScriptInclude("ReportingS", Page.ResolveUrl("~/js/Reporting.js"));
    }
}
