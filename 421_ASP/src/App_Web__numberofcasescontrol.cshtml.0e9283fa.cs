/*
 * Renders the number-of-cases text box inside a wrapper div whose visibility is fixed at render
 * time from the model's ImportationType. Execute writes the opening tag, the computed display
 * value and the end of the style attribute as separate pieces, so the output forms valid markup
 * only when those writes run in order. The field is bound to NumberOfCases and carries the
 * v-validatePositiveInt and v-requiredField classes.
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

    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_NumberOfCasesControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_NumberOfCasesControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_NumberOfCasesControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_NumberOfCasesControl.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__NumberOfCasesControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__NumberOfCasesControl_cshtml()
        {
        }
        public override void Execute()
        {
// The wrapper's style attribute is opened here and left unclosed until the display value has been
// appended.
WriteLiteral("\r\n<div class=\"v-numberOfCases\" style=\"");

WriteLiteral("display:");

            
            #line 9 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_NumberOfCasesControl.cshtml"
                                        // The case count is shown only for an Insert import. The
                                        // update-responses control uses the opposite test, so
                                        // exactly one of the two is displayed.
                                        Write(Model.ImportationType == ImportationType.Insert? "block" : "none");

            
            #line default
            #line hidden
// Closes the style attribute and the tag. For an Insert import the result reads
// style="display:block;", and for any other type it reads style="display:none;".
WriteLiteral(";\">\r\n");

WriteLiteral("    ");

            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_NumberOfCasesControl.cshtml"
// Hiding is done with CSS only, so the text box is still rendered inside the hidden div and
// remains part of the form.
Write(Html.SectionTextBoxFor(x => x.NumberOfCases, Labels.NumberOfCases, htmlAttributes: Html.GetHtmlAttributes("v-validatePositiveInt v-requiredField", Model.ReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
