/*
 * Alert page that, on first load, shows the m query-string value in alertText, HTML-encoded so any
 * markup in it appears as text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Torrira.Agent
{
	public partial class VxAlert : BasePage
	{
		protected System.Web.UI.WebControls.Label alertText;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (! IsPostBack)
			{
				if (Request.QueryString["m"]!=null)
				{
					alertText.Text = HttpUtility.HtmlEncode(Request.QueryString["m"].ToString());
				}
			}
		}
	}
}
