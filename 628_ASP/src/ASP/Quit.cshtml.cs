/*
 * Renders a Razor view with no layout, whose whole output is two line breaks.
 */
namespace ASP
{
  public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic>
  {
    protected global_asax ApplicationInstance
    {
      get
      {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
      }
    }
    public override void Execute()
    {
      Layout = null;
      
#line 3 "..\..\Views\Respondent\Quit.cshtml"
      
      
#line default
#line hidden
      WriteLiteral("\r\n\r\n");
    }
  }
}
