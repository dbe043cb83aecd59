/*
 * Renders a read-only summary of a lookup-table question's advanced settings as rows built by
 * QuestionnaireStructureHelper.RenderSetValueRow. Each row pairs a localized label with a value
 * from the model. Execute writes the rows in a fixed order: error message, column filters, page
 * size, then sort order.
 */
#pragma warning disable 1591

namespace ASP
{
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Controllers;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Routing;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.LookupTableQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so an application of any
        /// other type makes this throw.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {


WriteLiteral("\r\n");


WriteLiteral("\r\n\r\n");

      Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, @Model.CustomErrorMessage));
WriteLiteral("\r\n\r\n");

      Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.EnableColumnFilters, @Model.EnableColumnFilters));
WriteLiteral("\r\n\r\n");

      Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.PageSize, @Model.PageSize.ToString()));
WriteLiteral("\r\n\r\n");

      // Column and direction are joined with one space, so Name and Asc give "Name Asc". A null
      // part is treated as empty text.
      Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.SortOrder, @Model.SortColumn + " " + @Model.SortDirection));
WriteLiteral("\r\n\r\n");
WriteLiteral("\r\n\r\n");


        }
    }
}
