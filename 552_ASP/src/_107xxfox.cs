/*
 * Renders a shared header view: Execute writes the markup that Html.RenderPageHeader builds from
 * the session in A4Survey.StateManagement.Context, then a line break. A separate factory class has
 * a static method that constructs the view.
 */
using ASP;
using System;
using System.Web;
using System.Web.WebPages;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Script.Serialization;
using A4Survey.StateManagement;
using System.Web.Mvc.Async;
using A4Survey.Logging;
using A4Survey.Domain.Repository;
using A4Survey.Domain;


namespace ASP
{
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {


public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
{
}
protected global_asax ApplicationInstance
{
    get
    {
        // An explicit cast, so it throws InvalidCastException if the running application is not a
        // global_asax.
        return ((global_asax) (Context.ApplicationInstance));
    }
}
public override void Execute()
{
 // The namespace is written out in full because a bare Context here means the page's own HTTP
 // context property used above.
 Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");


}
    }
}
namespace __ASP
{
using System;
using System.Web;
using System.Diagnostics;


[Serializable()]
[DebuggerStepThrough()]
internal class FastObjectFactory_app_web_xsphbmkh
{
     
	/// <summary>
	/// The private constructor keeps the class from being instantiated, leaving only its static
	/// method.
	/// </summary>
	private FastObjectFactory_app_web_xsphbmkh()
	{
	}

     
    [DebuggerStepThrough()]
    private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
    {
        return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
    }
}
}
