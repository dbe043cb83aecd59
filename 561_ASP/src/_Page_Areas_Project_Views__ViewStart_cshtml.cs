namespace ASP {
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Routing;
using System.Web.Caching;
using System.Data.EntityClient;
using System.Data.Linq;
using System.Web.Helpers;
using System.Web.Script.Serialization;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Data.SqlClient;
using System.Web.WebPages.Html;
using System.Data.Entity;
using HM;
using WebMatrix.Data;
using WebMatrix.WebData;
using System.Web.Security.AntiXss;
using System.Text.Json;
using System.Runtime.InteropServices.ComTypes;
using static OfficeOpenXml.ExcelErrorValue;



[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "2.0.0.0")]
[System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/_ViewStart.cshtml")]
public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {


protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
public override void Execute() {

   Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml" ;


}
}
}
