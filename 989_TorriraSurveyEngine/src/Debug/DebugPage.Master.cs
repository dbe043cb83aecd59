using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// Master page of the debug pages.
	/// </summary>
	public class DebugPageMaster : MasterPage
	{
		protected ContentPlaceHolder HeadContent;
		protected HtmlForm formDebug;
		protected ContentPlaceHolder BodyContentPlaceHolder;
	}
}
