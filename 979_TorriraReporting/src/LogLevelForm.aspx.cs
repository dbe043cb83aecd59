/*
 * On the first load, fills ddlLogLevel with the NLog level names from Off up to Fatal and then
 * calls LoadInfo; the set button's handler calls LoadInfo again afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Torrira.Reporting;
using NLog;

public partial class LogLevel_Form : ReportingBasePage
{
    protected void Page_Load(object _sender, EventArgs _e)
    {
        if (!IsPostBack)
        {
            this.PopulateDropDown();
            this.LoadInfo();
        }
    }


    private void PopulateDropDown()
    {
        // Clearing first keeps a repeated call from listing each level twice. Item text and value
        // are both the level name, such as "Info".
        ddlLogLevel.Items.Clear();
        ddlLogLevel.Items.Add(LogLevel.Off.ToString());
        ddlLogLevel.Items.Add(LogLevel.Trace.ToString());
        ddlLogLevel.Items.Add(LogLevel.Debug.ToString());
        ddlLogLevel.Items.Add(LogLevel.Info.ToString());
        ddlLogLevel.Items.Add(LogLevel.Warn.ToString());
        ddlLogLevel.Items.Add(LogLevel.Error.ToString());
        ddlLogLevel.Items.Add(LogLevel.Fatal.ToString());
    }

    private void LoadInfo()
    {
    }

    protected void btnSet_Click(object _sender, EventArgs _e)
    {
        try
        {
        }
        finally
        {
            // Sits in a finally block, so LoadInfo runs whether or not the try body throws.
            this.LoadInfo();
        }
    }

}
