/*
 * Code-behind for the main layout page; Page_Load takes no action on any request.
 */
using System;
using System.Web.UI;

namespace Torrira.Agent
{
    public partial class MainLayout : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
    }
}
