namespace ASP {
    using A4Survey;
    using A4Survey.Areas.Project.Models;
    using Resources;
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_NumberOfCasesControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_NumberOfCasesControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_NumberOfCasesControl.cshtml"
    using A4Survey.Helpers;
    using System.Web.Mvc.Html;
    
    #line 5 "..\..\Areas\Project\Views\Importation\ImportationEditors\Controls\_NumberOfCasesControl.cshtml"
    using Resources; 
  
    using Page = System.Web.UI.Page;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.3.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Importation/ImportationEditors/Controls/_NumberOfCasesControl" +
        ".cshtml")]
	public partial class _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__NumberOfCasesControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
	{
        public _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__NumberOfCasesControl_cshtml()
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

WriteLiteral(" class=\"section v-numberOfCases\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title required\"");

WriteLiteral(">");

Write(Html.LabelFor(x => x.ImportTaskConfiguration.StartNumberingRespondentAt, Resources.Labels.StartNumberingRespondentAt));

WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

Write(Html.TextBoxFor(x => x.ImportTaskConfiguration.StartNumberingRespondentAt, null, new {
    Data_Val = string.Format(Resources.ErrorMessages.RangeValidation, "", 0, Int64.MaxValue),
    @class = Html.GetHtmlAttributes("v-validatePositiveInt  v-requiredField", Model.ReadOnly, false, null)
}));

WriteLiteral("\r\n        <span");

WriteLiteral(" class=\"lastRecordImported\"");

WriteLiteral(">\r\n            (");

Write(Resources.Labels.LastRespondent);

WriteLiteral(" : ");

Write(Model.ImportTaskConfiguration.MaxRespondentReached);

WriteLiteral(")\r\n");

WriteLiteral("            ");

Write(Html.HiddenFor(x=>x.ImportTaskConfiguration.MaxRespondentReached));

WriteLiteral("\r\n        </span>\r\n        <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

Write(Html.ValidationMessageFor(x => x.ImportTaskConfiguration.StartNumberingRespondentAt));

WriteLiteral("</div>\r\n    </div>    \r\n</div>\r\n\r\n");

Write(SectionHelpers.SectionTextBoxFor<TaskModel, int>(Html, x => x.ImportTaskConfiguration.NumberOfRecordsToImport, Labels.NumberOfRecordsToImport, "v-numberOfCases", Html.GetHtmlAttributes("v-validatePositiveInt", Model.ReadOnly, false, null)));

WriteLiteral("\r\n\r\n");

Write(SectionHelpers.SectionTextBoxFor<TaskModel, int>(Html, x => x.ImportTaskConfiguration.AddValueToRecordNumber, Labels.AddValueToRecordNumber, "v-addValueToRecordNumber", Html.GetHtmlAttributes("v-validatePositiveInt", Model.ReadOnly, false, null)));





        }
    }
}
