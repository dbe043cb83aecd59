/*
 * Code-behind for a Web Forms page whose load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class components_comps_Template : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
