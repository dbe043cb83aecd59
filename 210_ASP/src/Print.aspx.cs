/*
 * Sets up the print preview page at ~/Preview/Print.aspx with session state required, under the
 * print master page, and registers no content templates of its own.
 */
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Torrira.SurveyEngine.Preview;
namespace ASP
{
	public class preview_print_aspx : Torrira.SurveyEngine.Preview.Print, IRequiresSessionState
	{
		public preview_print_aspx()
		{
			AppRelativeVirtualPath = "~/Preview/Print.aspx";
		}

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			MasterPageFile = "~/PrintTemplate.Master";
			InitializeCulture();
			// Later reads of request input are validated and throw on markup-like values.
			Request.ValidateInput();
		}
	}
}
