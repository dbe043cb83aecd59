using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace LongTablesEx
{
    /// <summary>The diagnostic page (Diag.aspx): it only shows that the application answers.</summary>
    public class Diag : Page
    {
        protected HtmlForm form1;
    }
}
