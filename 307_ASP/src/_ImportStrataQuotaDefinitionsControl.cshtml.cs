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
    using Page = System.Web.UI.Page;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.3.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Importation/ImportationEditors/Controls/_ImportStrataQuotaDefi" +
        "nitionsControl.cshtml")]
    public partial class _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__ImportStrataQuotaDefinitionsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__ImportStrataQuotaDefinitionsControl_cshtml()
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

Write(SectionHelpers.SectionCheckBoxFor<TaskModel>(Html, x => x.ImportTaskConfiguration.ImportQuotas, Labels.ImportStrataQuotaDefinitions, null, Html.GetHtmlAttributes(Model.ReadOnly)));



        }
    }
}
