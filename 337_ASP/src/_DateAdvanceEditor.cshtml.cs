using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;

#line 1 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
using System.Web.Mvc;

#line default
#line hidden

#line 2 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
using System.Web.Routing;

#line default
#line hidden

#line 3 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
using TelvoTia.Areas.Survey.Models;


#line default
#line hidden

#line 1 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
using Resources;

#line default
#line hidden

namespace ASP {
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "3.8.0.0")]
[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DateAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DateQuestionAdvanceModel> {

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

#line 7 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.ShortText);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" data-name=\"shortText\"");

WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

#line 8 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                                            Write(Model.ShortText);

#line default
#line hidden

WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 12 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.CustomErrorMessage);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

#line 13 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                                                                                                  Write(Model.CustomErrorMessage);

#line default
#line hidden

WriteLiteral("</div>\r\n    </div>\r\n\r\n");

WriteLiteral("    ");

#line 16 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
Write(Html.Partial("Controls/_WidthSizeSelector", new WidthSizeSelectorModel(Model.UseS2, Model.Width, Model.Size, "Medium")));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 17 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
    
#line default
#line hidden

#line 17 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
     if (!Model.UseS2)
    {

#line default
#line hidden

#line 19 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
Write(Html.Partial("Controls/_DisplayOptions", new ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder)));

#line default
#line hidden

#line 20 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                       
    }

#line default
#line hidden

WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"ui-control-container v-dateSetting\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 21 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.DateFormat);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <select");

WriteLiteral(" data-name=\"DateFormat\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                <option");

WriteLiteral(" value=\"yyyy-MM-dd\"");

WriteLiteral(" ");

#line 23 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                   Write(Model.DateFormat == "yyyy-MM-dd" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">yyyy-mm-dd</option>\r\n                <option");

WriteLiteral(" value=\"yy-MM-dd\"");

WriteLiteral(" ");

#line 24 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                 Write(Model.DateFormat == "yy-MM-dd" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">yy-mm-dd</option>\r\n                <option");

WriteLiteral(" value=\"dd/MM/yyyy\"");

WriteLiteral(" ");

#line 25 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                    Write(Model.DateFormat == "dd/MM/yyyy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">dd/mm/yyyy</option>\r\n                <option");

WriteLiteral(" value=\"dd/MM/yy\"");

WriteLiteral(" ");

#line 26 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                 Write(Model.DateFormat == "dd/MM/yy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">dd/mm/yy</option>\r\n                <option");

WriteLiteral(" value=\"d/M/yy\"");

WriteLiteral(" ");

#line 27 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                               Write(Model.DateFormat == "d/M/yy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">d/m/yy</option>\r\n                <option");

WriteLiteral(" value=\"MM/dd/yyyy\"");

WriteLiteral(" ");

#line 28 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                    Write(Model.DateFormat == "MM/dd/yyyy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">mm/dd/yyyy</option>\r\n                <option");

WriteLiteral(" value=\"MM/dd/yy\"");

WriteLiteral(" ");

#line 29 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                 Write(Model.DateFormat == "MM/dd/yy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">mm/dd/yy</option>\r\n                <option");

WriteLiteral(" value=\"M/dd/yy\"");

WriteLiteral(" ");

#line 30 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                Write(Model.DateFormat == "M/dd/yy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">m/dd/yy</option>\r\n                <option");

WriteLiteral(" value=\"dd.MM.yyyy\"");

WriteLiteral(" ");

#line 31 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                    Write(Model.DateFormat == "dd.MM.yyyy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">dd.mm.yyyy</option>\r\n                <option");

WriteLiteral(" value=\"yyyyMMdd\"");

WriteLiteral(" ");

#line 32 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                  Write(Model.DateFormat == "yyyyMMdd" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">yyyymmdd</option>\r\n                <option");

WriteLiteral(" value=\"MMddyyyy\"");

WriteLiteral(" ");

#line 33 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                  Write(Model.DateFormat == "MMddyyyy" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">mmddyyyy</option>\r\n            </select>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container v-timeSetting\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 37 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.TimeFormat);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <select");

WriteLiteral(" data-name=\"TimeFormat\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                <option");

WriteLiteral(" value=\"HH:mm\"");

WriteLiteral(" ");

#line 39 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                               Write(Model.TimeFormat == "HH:mm" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">HH:mm</option>\r\n                <option");

WriteLiteral(" value=\"hh:mm tt\"");

WriteLiteral(" ");

#line 40 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                Write(Model.TimeFormat == "hh:mm tt" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">hh:mm tt</option>\r\n                <option");

WriteLiteral(" value=\"HH-mm\"");

WriteLiteral(" ");

#line 41 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                               Write(Model.TimeFormat == "HH-mm" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">HH-mm</option>\r\n                <option");

WriteLiteral(" value=\"hh-mm tt\"");

WriteLiteral(" ");

#line 42 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                Write(Model.TimeFormat == "hh-mm tt" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">hh-mm tt</option>\r\n                <option");

WriteLiteral(" value=\"HHmm\"");

WriteLiteral(" ");

#line 43 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                              Write(Model.TimeFormat == "HHmm" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">HHmm</option>\r\n                <option");

WriteLiteral(" value=\"hhmm\"");

WriteLiteral(" ");

#line 44 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                              Write(Model.TimeFormat == "hhmm" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">hhmm</option>\r\n                <option");

WriteLiteral(" value=\"HHmmss\"");

WriteLiteral(" ");

#line 45 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                Write(Model.TimeFormat == "HHmmss" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">HHmmss</option>\r\n                <option");

WriteLiteral(" value=\"hhmmss\"");

WriteLiteral(" ");

#line 46 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                Write(Model.TimeFormat == "hhmmss" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">hhmmss</option>\r\n                <option");

WriteLiteral(" value=\"HH:mm:ss\"");

WriteLiteral(" ");

#line 47 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                 Write(Model.TimeFormat == "HH:mm:ss" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">HH:mm:ss</option>\r\n            </select>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 51 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.MinimumValue);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 53 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
       Write(Html.Partial("Controls/_MinMaxValueSelector", new MinMaxSelectorModel(Model.MinValue, "MinValue", "v-calendar")));

#line default
#line hidden

WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 57 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.MaxValue);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 59 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
       Write(Html.Partial("Controls/_MinMaxValueSelector", new MinMaxSelectorModel(Model.MaxValue, "MaxValue", "v-calendar")));

#line default
#line hidden

WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 63 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                     Write(Labels.SetAppointmentDate);

#line default
#line hidden

WriteLiteral("</div>\r\n        <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"setRespondentAppointment\"");

WriteLiteral(" class=\"editable v-setting\"");

WriteLiteral(" ");

#line 64 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
                                                                                               Write(Model.SetRespondentAppointment ? "checked=\"checked\"" : string.Empty);

#line default
#line hidden

WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 67 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
   Write(Html.Partial("Controls/_DisableDateControl", Model.DisabledDateOption));

#line default
#line hidden

WriteLiteral("\r\n    </div>\r\n\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 72 "..\..\..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DateAdvanceEditor.cshtml"
   Write(Html.Partial("Controls/_ChoiceListContainer", Model.ChoiceList));

#line default
#line hidden

WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");

}

}
}
