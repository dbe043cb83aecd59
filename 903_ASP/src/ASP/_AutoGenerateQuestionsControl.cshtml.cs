/*
 * Renders one checkbox section of the sample-import editor, bound to the AutoGenerateQuestions
 * flag of an ImportSampleModel. Because the page is typed to that model, Execute can use Model and
 * Html directly. It writes the checkbox with a label from the Labels resources and with attributes
 * that depend on the model's ReadOnly flag.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

#line 2 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using TelvoTia.Helpers;

#line default
#line hidden
#line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using TelvoTia.Areas.Survey.Distribute.Models;

#line default
#line hidden
#line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using Resources;

#line default
#line hidden

    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the application object of the current request to global_asax, which throws
                // InvalidCastException if the running application object is of another type.
                return (global_asax)Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {





#line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
// The attributes come from ViewHelpers.GetHtmlAttributes given Model.ReadOnly, so the same
// checkbox can render editable or not; Model must be non-null here, or reading ReadOnly throws.
Write(SectionHelpers.SectionCheckBoxFor(Html, x => x.AutoGenerateQuestions, Labels.AutoGenerateQuestions, htmlAttributes: ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden


        }
    }
}
