/*
 * Loading overlay control. On the first request it points LoadingTable's background at
 * images/loadingbg.gif, relative to the hosting page's location.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace Torrira.Reporting
{
    /// <summary>
    ///		Summary description for WaitingPanel.
    /// </summary>
    public class WaitingPanel : UserControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl LoadingDiv;
        protected System.Web.UI.HtmlControls.HtmlTable LoadingTable;
        protected System.Web.UI.HtmlControls.HtmlTableCell TableTd;
        protected System.Web.UI.HtmlControls.HtmlImage LoadingImage;
        protected System.Web.UI.WebControls.Label Label1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // The cast requires the host page to derive from ReportingBasePage. For example, a
                // relative path of ../ yields url(../images/loadingbg.gif).
                string _relativePathToPage = ((ReportingBasePage)this.Page).GetPageRelativePath();
                LoadingTable.Style.Add("background-image", String.Format("url({0}images/loadingbg.gif)", _relativePathToPage));
            }
        }
    }
}
