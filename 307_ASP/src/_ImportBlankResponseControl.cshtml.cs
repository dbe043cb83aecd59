namespace ASP {
    using A4Survey;
    using A4Survey.Areas.Project.Models;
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
    using Resources;
    using Page = System.Web.UI.Page;

#line 1 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    
    #line default
    #line hidden

    #line 2 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    
    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    
    #line default
    #line hidden

    #line 4 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    using A4Survey.Areas.Project.Models;
    #line default
    #line hidden


    #line 5 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"

    #line default
    #line hidden


    #line 6 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    
    #line default
    #line hidden


    #line 7 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    using Resources;
    #line default
    #line hidden

#line 8 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"
    using A4Survey.Helpers;
    #line default
    #line hidden

#line 11 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_ImportBlankResponseControl.cshtml"

#line default
#line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.3.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Importation/ImportationEditors/Controls/_ImportBlankResponseCon" +
        "trol.cshtml")]
    public partial class _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__ImportBlankResponseControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__ImportBlankResponseControl_cshtml()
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

Write(SectionHelpers.SectionCheckBoxFor<TaskModel>(Html, x => x.ImportTaskConfiguration.ImportBlankResponse, Labels.ImportBlankResponse, null, Html.GetHtmlAttributes("v-importBlankResponse", Model.ReadOnly, false, null)));



        }
    }
}
