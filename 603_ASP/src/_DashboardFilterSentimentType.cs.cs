/*
 * Renders the sentiment filter for an AdvancedFiltersModel as a labelled select with the options
 * All, Positive, Neutral and Negative. The option values are fixed English words while the
 * displayed texts are localized, so script reading the select's value sees the same four strings
 * in every language. For NPS dashboards the wrapper gets the extra classes sentiment-type-ddl and
 * dis-n; for other dashboard types only form-group carries meaning.
 */
namespace ASP
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Authentication;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Xml.XPath;
    using Evsano.API.Enums;
    using Evsano.Model;
    using Evsano.Resources;
    using A4Survey;
    
    public class _Page_Areas_Survey_Views_Shared_Controls__DashboardFilterSentimentType_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AdvancedFiltersModel>
    {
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

// Builds the class attribute from the literal form-group plus a computed part. Model must be
// non-null here, since reading DashboardType on a null model throws. For example, DashboardType
// NPS gives form-group sentiment-type-ddl dis-n, while any other type makes the second part empty.
WriteAttribute("class", Tuple.Create(" class=\"", 92), Tuple.Create("\"", 201)
, Tuple.Create(Tuple.Create("", 100), Tuple.Create("form-group", 100), true)
, Tuple.Create(Tuple.Create(" ", 110), Tuple.Create<System.Object, System.Int32>((Model.DashboardType == DashboardTypeEnum.NPS ? "sentiment-type-ddl dis-n" : string.Empty)
, 111), false)
);

WriteLiteral(">\r\n    <label><b>");

            
            #line 4 "..\..\Areas\Survey\Views\Shared\Controls\_DashboardFilterSentimentType.cshtml"
         Write(Resources.Labels.Sentiments);

            
            #line default
            #line hidden
WriteLiteral("</b></label>\r\n    <select");

// The select has no id or name attribute, so a plain form submit sends nothing from it; its value
// must be read through its classes.
WriteLiteral(" class=\"filterOptionHalf filter-sentimentType\"");

WriteLiteral(">\r\n        <option");

// All is the first option, so the browser selects it by default when no option is marked selected.
WriteLiteral(" value=\"All\"");

WriteLiteral(">");

            
            #line 6 "..\..\Areas\Survey\Views\Shared\Controls\_DashboardFilterSentimentType.cshtml"
                                 Write(Resources.Labels.All);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        <option");

WriteLiteral(" value=\"Positive\"");

WriteLiteral(">");

            
            #line 7 "..\..\Areas\Survey\Views\Shared\Controls\_DashboardFilterSentimentType.cshtml"
                                    Write(Resources.Labels.Positive);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        <option");

WriteLiteral(" value=\"Neutral\"");

WriteLiteral(">");

            
            #line 8 "..\..\Areas\Survey\Views\Shared\Controls\_DashboardFilterSentimentType.cshtml"
                                    Write(Resources.Labels.Neutral);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        <option");

WriteLiteral(" value=\"Negative\"");

WriteLiteral(">");

            
            #line 9 "..\..\Areas\Survey\Views\Shared\Controls\_DashboardFilterSentimentType.cshtml"
                                    Write(Resources.Labels.Negative);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n    </select>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
