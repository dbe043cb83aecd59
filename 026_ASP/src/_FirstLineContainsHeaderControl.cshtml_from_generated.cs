#pragma warning disable 1591

namespace ASP
{
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using TelvoTia;
    using A4Survey.Helpers;
    using A4Survey.Areas.Survey.Distribute.Models;
    using A4Survey.Models;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    using System.Net.Http;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    
    #line default
    #line hidden
    
    #line 18 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_FirstLineContainsHeaderControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Distribute/ImportSampleEditors/Controls/_FirstLineContainsHeaderControl.cshtml")]
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FirstLineContainsHeaderControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        #line hidden

        #line default
        #line hidden
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FirstLineContainsHeaderControl_cshtml()
        {
        }
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;
        public override void Execute()
        {
            Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.FirstLineContainsHeader, Resources.Labels.FirstLineContainsHeader, "v-firstLineContainsHeader", ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
        }
    }
}
