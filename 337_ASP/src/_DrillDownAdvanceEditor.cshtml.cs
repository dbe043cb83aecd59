using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;

#line 1 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
using System.Web.Mvc;

#line default
#line hidden

#line 2 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
using System.Web.Routing;

#line default
#line hidden

#line 3 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
using TelvoTia.Areas.Survey.Models;


#line default
#line hidden

#line 1 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
using Resources;

#line default
#line hidden

namespace ASP {
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "3.8.0.0")]
[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DrillDownAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DrillDownQuestionAdvanceModel> {

protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(Context.ApplicationInstance));
	}
}

public override void Execute() {


WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 7 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
                     Write(Labels.ShortText);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" data-name=\"shortText\"");

WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

#line 8 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
                                                                                            Write(Model.ShortText);

#line default
#line hidden

WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 12 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
                     Write(Labels.CustomErrorMessage);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

#line 13 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
                                                                                                                                                  Write(Model.CustomErrorMessage);

#line default
#line hidden

WriteLiteral("</div>\r\n    </div>\r\n\r\n");

#line 15 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
    
#line default
#line hidden

#line 15 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
     if (Model.UseS2)
    {

#line default
#line hidden

WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 17 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
                         Write(Labels.Size);

#line default
#line hidden

WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

#line 19 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
           Write(Html.Partial("Controls/_SizeSelector", new SizeSelectorModel("Size", Model.Size, "Medium")));

#line default
#line hidden

WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

#line 22 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DrillDownAdvanceEditor.cshtml"
    }

#line default
#line hidden

WriteLiteral("</div>");

}

}
}
