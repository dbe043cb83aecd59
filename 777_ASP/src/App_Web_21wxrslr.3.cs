/*
 * Renders one table row for editing an exclusion-list custom-field condition. The row holds a
 * hidden column number, an autocompleted name box, an operator dropdown limited to Equals and
 * DifferentThan, a value box and a delete button. Execute writes the markup in document order,
 * mixing literal HTML with helper output bound to the ExclutionListCustomFieldConditionDTO model.
 * It writes only a newline when the model is null. A separate class in the __ASP namespace builds
 * new instances of the page class.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using Evsano.API.Enums;
    using Evsano.API.Responses;
    using Resources;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Shared/EditorTemplates/ExclutionListCustomFieldConditionDTO" +
        ".cshtml")]
    public class _Page_Areas_Survey_Views_Shared_EditorTemplates_ExclutionListCustomFieldConditionDTO_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Responses.ExclutionListCustomFieldConditionDTO>
    {
        public _Page_Areas_Survey_Views_Shared_EditorTemplates_ExclutionListCustomFieldConditionDTO_cshtml()
        {
        }

        /// <summary>
        /// Casts the current request's application object to global_asax; if the application object
        /// is of another type, the cast throws InvalidCastException.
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

            // With a null model no row is emitted, so the enclosing markup receives nothing but
            // the leading newline.
            if (Model != null)
            {

WriteLiteral("    <tr id=\"ExclutionListCustomFieldCondition\" name=\"ExclutionListCustomFieldCond" +
"ition\" class=\"row0 editorControlName\">\r\n        <td>\r\n            <span" +
" class=\"v-itemIndex\"></span>\r\n");

WriteLiteral("            ");

           // The column number goes into a hidden input rather than a visible cell, so it posts
           // back with the row without being shown, and the v-columnNumber class gives script a
           // selector for it.
           Write(Html.HiddenFor(m => m.ColumnNumber, new { @class = "v-columnNumber" }));

WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            ");

           Write(Html.TextBoxFor(m => m.Name, new { @class = "h-customFieldAutoComplete" }));

// The select's name and id are fixed literal text. Unlike the helper-generated inputs beside it,
// its field name is Operator exactly as written, whatever field prefix the template runs under.
WriteLiteral("\r\n        </td>\r\n        <td>\r\n            <select class=\"v-logicOperat" +
"or\" name=\"Operator\" id=\"Operator\">\r\n                <option");

// Writes value= with OperatorType.Equals converted to text, so the option posts the enum member's
// name.
WriteAttribute("value", Tuple.Create(" value=\"", 634), Tuple.Create("\"", 662),
    Tuple.Create(Tuple.Create("", 642), Tuple.Create<System.Object, System.Int32>(OperatorType.Equals, 642), false));

WriteLiteral(" ");

                                                                 // The selected attribute is written raw, so exactly
                                                                 // one option is preselected only when Model.Operator
                                                                 // is Equals or DifferentThan; any other value leaves the
                                                                 // browser to pick the first option, Equals.
                                                                 Write(Model.Operator == OperatorType.Equals ? "selected=\"selected\"" : string.Empty);

WriteLiteral(" class=\"basicOperator\">\r\n");

WriteLiteral("                    ");

                   // Option labels come from the Types resource class and are HTML-encoded by
                   // Write.
                   Write(Types.ExpressionEquals);

WriteLiteral("\r\n                </option>\r\n                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 875), Tuple.Create("\"", 910),
    Tuple.Create(Tuple.Create("", 883), Tuple.Create<System.Object, System.Int32>(OperatorType.DifferentThan, 883), false));

WriteLiteral(" ");

                                                                 Write(Model.Operator == OperatorType.DifferentThan ? "selected=\"selected\"" : string.Empty);

WriteLiteral(" class=\"basicOperator\">\r\n");

WriteLiteral("                    ");

                   Write(Types.ExpressionDifferentThan);

WriteLiteral("\r\n                </option>\r\n            </select>\r\n        </td>\r\n " +
"       <td>\r\n");

WriteLiteral("            ");

           Write(Html.TextBoxFor(m => m.Value));

WriteLiteral("\r\n        </td>\r\n        <td class=\"actions\">\r\n            <span class=" +
"\"button deleteButton icon-only h-deleteRow\"");

// The delete button's tooltip is the localized Labels.Delete text, written through WriteAttribute
// and so encoded like the option values.
WriteAttribute("title", Tuple.Create(" title=\"", 1322), Tuple.Create("\"", 1354),
    Tuple.Create(Tuple.Create("", 1330), Tuple.Create<System.Object, System.Int32>(Labels.Delete, 1330), false));

WriteLiteral("><span class=\"fa fa-close\"></span></span>\r\n        </td>\r\n    </tr>\r\n");

            }
        }
    }
}
namespace __ASP {
    /// <summary>
    /// Holds a private constructor and a single static creation method, so the type itself is never
    /// instantiated and only serves to build page objects.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_bplaokk4 {
        
        private FastObjectFactory_app_web_bplaokk4() {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_EditorTemplates_ExclutionListCustomFieldConditionDTO_cshtml() {
            // Each call returns a new page instance; none is cached or shared between calls.
            return new ASP._Page_Areas_Survey_Views_Shared_EditorTemplates_ExclutionListCustomFieldConditionDTO_cshtml();
        }
    }
}
#pragma warning restore 1591
