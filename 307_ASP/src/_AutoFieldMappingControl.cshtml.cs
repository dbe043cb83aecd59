namespace ASP {
    using A4Survey;
    using Resources;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey.Helpers;
    
    #line 6 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_AutoFieldMappingControl.cshtml"
    using Resources; 
  
    using Page = System.Web.UI.Page;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.3.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Importation/ImportationEditors/Controls/_AutoFieldMappingContr" +
        "ol.cshtml")]
	public partial class _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__AutoFieldMappingControl_cshtml : System.Web.Mvc.WebViewPage<dynamic>
	{
        public _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__AutoFieldMappingControl_cshtml()
		{
		}

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
		{

WriteLiteral("<div");

WriteLiteral(" class=\"section no-padding v-autoFieldMappingSection\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">&nbsp;</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" name=\"AutoFieldMapping\"");

WriteLiteral(" id=\"AutoFieldMapping\"");

WriteLiteral(" value=\"True\"");

WriteLiteral(" class=\"v-autoFieldMapping\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n        <label");

WriteLiteral(" for=\"AutoFieldMapping\"");

WriteLiteral(">");

Write(Labels.AutoFieldMapping);

WriteLiteral("</label>\r\n    </div>\r\n</div>");

        }
    }
}
