/*
 * Renders a drop-down bound to UpdateResponsesBase, listing Model.ImportVariables under the
 * UpdateWith label, inside a div that is shown or hidden according to the model's ImportationType.
 * As in the number-of-cases control, the opening tag is built over several writes. The display
 * value must therefore come between the style prefix and the closing of the attribute, or the tag
 * is left malformed.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Linq.Expressions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Areas.Survey.Distribute;
    using A4Survey.Helpers;
    using A4Survey.Areas.Survey.Distribute.Models;
    using Evsano.API;
    using Evsano.API.Survey;
    using Evsano.API.Enums;

    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_UpdateResponsesBaseControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_UpdateResponsesBaseControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_UpdateResponsesBaseControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_UpdateResponsesBaseControl.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__UpdateResponsesBaseControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__UpdateResponsesBaseControl_cshtml()
        {
        }
        public override void Execute()
        {
// The style attribute is opened here and stays unclosed until the display value has been written.
WriteLiteral("<div class=\"v-updateResponsesBase\" style=\"");

WriteLiteral("display:");

            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_UpdateResponsesBaseControl.cshtml"
                                       // This is the inverse of the NumberOfCases test, so the key
                                       // selector shows for every import type except Insert.
                                       // Changing one condition without the other would show both
                                       // fields or neither.
                                       Write(Model.ImportationType != ImportationType.Insert? "block" : "none");

            
            #line default
            #line hidden
// Worked case: with ImportationType set to Insert, the tag ends as style="display:none;">. With
// any other type it ends as style="display:block;">.
WriteLiteral(";\">\r\n");

WriteLiteral("    ");

            
            #line 9 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_UpdateResponsesBaseControl.cshtml"
// The selected value is bound to UpdateResponsesBase, while the options come from ImportVariables,
// a separate model property. Model.ReadOnly and the v-requiredField class go to GetHtmlAttributes,
// as in the access-table control.
Write(Html.SectionDropDownListFor(x => x.UpdateResponsesBase, Model.ImportVariables, Labels.UpdateWith, htmlAttributes: Html.GetHtmlAttributes("v-requiredField", Model.ReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
