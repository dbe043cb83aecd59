#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    using Evsano.API;
    using Evsano.Framework;
    using A4Survey.Models;
    using Evsano.Model;
    using A4Survey.Helpers;
    using Evsano.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__SetLoopRowEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.SetLoopRowActionModel>
    {

#line hidden

        public _Page_Areas_Survey_Views_Questionnaire_Logic__SetLoopRowEditor_cshtml()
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

            WriteLiteral(" class=\"section v-requiredField\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"title v-fieldName\"");

            WriteLiteral(">");

            Write(Resources.Labels.Block);

            WriteLiteral("</div>\r\n\r\n    <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n        <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" id=\"BlockId\"");

            WriteLiteral(" data-name=\"BlockId\"");

            WriteLiteral(" class=\"v-actionProperty v-surveyBlock\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 317), Tuple.Create("\"", 341)
            
            #line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 325), Tuple.Create(
#line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
                                                              Model.BlockName
    
#line default
#line hidden
    , 325), false)
);

            WriteLiteral(" data-value=\"");

            Write(
#line 20 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
                                                                                    Model.BlockId
    
#line default
#line hidden
);

            WriteLiteral("\"");

            WriteLiteral(" />  \r\n    </div>\r\n</div>\r\n\r\n<div");

            WriteLiteral(" class=\"section\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"title\"");

            WriteLiteral(">");

            Write(Resources.Labels.ValueType);

            WriteLiteral("</div>\r\n\r\n    <div");

            WriteLiteral(" data-name=\"ValueType\"");

            WriteLiteral("  class=\"field v-actionProperty v-loopType\"");

            WriteLiteral(">\r\n        <input");

            WriteLiteral(" type=\"radio\"");

            WriteLiteral(" id=\"slrAbsoluteChoice\"");

            WriteLiteral(" name=\"v-loopType\"");

            WriteLiteral(" data-displayText=\"");

            Write(Resources.Labels.Absolute);

            WriteLiteral("\"");

            WriteAttribute("value", Tuple.Create(" \r\n            value=\"", 672), Tuple.Create("\"", 727)
            
            #line 35 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 694), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.QuestionActionValueType.Absolute, 694), false)
);

            WriteLiteral(" ");

            Write(Model.ValueType == Evsano.API.Enums.QuestionActionValueType.Absolute ? "checked=\"checked\"" : string.Empty);

            WriteLiteral(" />\r\n        <label");

            WriteLiteral(" for=\"slrAbsoluteChoice\"");

            WriteLiteral(">");

            Write(Resources.Labels.Absolute);

            WriteLiteral("</label>\r\n\r\n        <input");

            WriteLiteral(" type=\"radio\"");

            WriteLiteral(" id=\"slrValueChoice\"");

            WriteLiteral(" name=\"v-loopType\"");

            WriteLiteral(" data-displayText=\"");

            Write(Resources.Labels.Value);

            WriteLiteral("\"");

            WriteAttribute("value", Tuple.Create("\r\n            value=\"", 1012), Tuple.Create("\"", 1066)
            
            #line 38 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1033), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.QuestionActionValueType.Variable, 1033), false)
);

            WriteLiteral(" ");

            Write(Model.ValueType == Evsano.API.Enums.QuestionActionValueType.Variable ? "checked=\"checked\"" : string.Empty);

            WriteLiteral(" />\r\n        <label");

            WriteLiteral(" for=\"slrValueChoice\"");

            WriteLiteral(">");

            Write(Resources.Types.VariableName);

            WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

            WriteAttribute("class", Tuple.Create(" class=\"", 1267), Tuple.Create("\"", 1398)
            
            #line 43 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1275), Tuple.Create<System.Object, System.Int32>("section", 1275), true)
, Tuple.Create(Tuple.Create(" ", 1282), Tuple.Create<System.Object, System.Int32>("v-loopTypeAbsolute", 1283), true)
, Tuple.Create(Tuple.Create(" ", 1301), Tuple.Create<System.Object, System.Int32>("v-requiredField", 1302), true)
, Tuple.Create(Tuple.Create(" ", 1317), Tuple.Create(
#line 43 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
                                                          Model.ValueType == Evsano.API.Enums.QuestionActionValueType.Absolute ? string.Empty : "hidden"
    
#line default
#line hidden
    , 1318), false)
);

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"title v-fieldName\"");

            WriteLiteral(">");

            Write(Resources.Labels.Row);

            WriteLiteral("</div>\r\n\r\n    <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n        <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" data-name=\"Value\"");

            WriteLiteral(" class=\"v-actionProperty v-loopTypeValue v-absolute v-validatePositiveInt\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 1611), Tuple.Create("\"", 1629)
            
            #line 46 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1619), Tuple.Create<System.Object, System.Int32>(Model.Row, 1619), false)
);

            WriteLiteral(" />  \r\n    </div>\r\n</div>\r\n\r\n\r\n<div");

            WriteAttribute("class", Tuple.Create(" class=\"", 1665), Tuple.Create("\"", 1796)
            
            #line 51 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1673), Tuple.Create<System.Object, System.Int32>("section", 1673), true)
, Tuple.Create(Tuple.Create(" ", 1680), Tuple.Create<System.Object, System.Int32>("v-loopTypeVariable", 1681), true)
, Tuple.Create(Tuple.Create(" ", 1699), Tuple.Create<System.Object, System.Int32>("v-requiredField", 1700), true)
, Tuple.Create(Tuple.Create(" ", 1715), Tuple.Create(
#line 51 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
                                                            Model.ValueType == Evsano.API.Enums.QuestionActionValueType.Variable ? string.Empty : "hidden"
    
#line default
#line hidden
    , 1716), false)
);

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"title v-fieldName\"");

            WriteLiteral(">");

            Write(Resources.Labels.Row);

            WriteLiteral("</div>\r\n\r\n    <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n        <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" data-name=\"Value\"");

            WriteLiteral(" class=\"v-actionProperty v-loopTypeValue v-questionVariable v-variable v-useVari" +
            "ableName\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 2024), Tuple.Create("\"", 2042)
            
            #line 54 "..\..\Areas\Survey\Views/Questionnaire/Logic/_SetLoopRowEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2032), Tuple.Create<System.Object, System.Int32>(Model.Row, 2032), false)
);

            WriteLiteral(" />  \r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
