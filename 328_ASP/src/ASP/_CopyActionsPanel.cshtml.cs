/*
 * Renders a static HTML panel for copying actions from one question. The panel has a text box for
 * a question name, a multi-select list of actions with an add link, a selections area and a
 * delete-icon block. Execute streams the markup in document order through WriteLiteral and inserts
 * label text from Resources.Labels with Write and WriteAttribute. No model data or request state
 * is read, so only those label strings can vary between renders.
 */
namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.IO;
    using System.Resources;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.Web.UI.HtmlControls;
    
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
    using Evsano.Model;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
    using Evsano;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
    using Evsano.Framework;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
    using System.IO;

    #line default
    #line hidden

    /// <summary>
    /// The page is typed to object and Execute never reads Model, so any model passed in is
    /// ignored.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__CopyActionsPanel_cshtml : System.Web.Mvc.WebViewPage<object> {

        public _Page_Areas_Survey_Views_Questionnaire_Logic__CopyActionsPanel_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, which throws InvalidCastException
        /// if the running application object is of another type. Nothing in Execute uses this
        /// property.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Emits the markup in a fixed order. Each WriteLiteral call appends its raw text
        /// unchanged, so tags are opened and closed across separate calls, and reordering or
        /// dropping a call would produce broken HTML.
        /// </summary>
        public override void Execute() {

WriteLiteral("<div");

WriteLiteral(" id=\"CopyActionsFromPanel\"");

WriteLiteral(" class=\"copy-actions-panel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"select-panel\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"form-label\"");

WriteLiteral(">");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
                                                 // Write HTML-encodes the label, unlike WriteLiteral,
                                                 // so characters such as < in a translated string
                                                 // appear as text rather than markup.
                                                 Write(Resources.Labels.QuestionName);

            
            #line default
            #line hidden

WriteLiteral(" </span>\r\n            <input");

WriteLiteral(" type=\"text\"");

// The input has no id or name attribute, so a normal form submission does not post it, and it can
// only be located through its class.
WriteLiteral(" class=\"v-copyFromQuestion\"");

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

// This container and the delete block further down are rendered with the hidden class, and nothing
// in this method removes it.
WriteLiteral(" class=\"ui-control-container v-actionsContainer hidden\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"formLabel\"");

WriteLiteral(" style=\"width: 35%\"");

WriteLiteral(">");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
                                                                       Write(Resources.Labels.Actions);

            
            #line default
            #line hidden

WriteLiteral("</span>\r\n            <select");

WriteLiteral(" class=\"v-questionActions\"");

// The select is written empty and allows multiple choices, and no option elements are produced
// here.
WriteLiteral(" multiple=\"multiple\"");

WriteLiteral("></select>\r\n            \r\n            <div");

WriteLiteral(" class=\"lockOnReadOnly add-item-panel v-addPanel\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"ui-img-link-container h-addSelectedActions\"");

WriteLiteral(">\r\n                    <a");

// WriteAttribute builds the title attribute from its prefix and suffix with the Add label written
// between them.
WriteAttribute("title", Tuple.Create(" title=\"", 707), Tuple.Create("\"", 736)
            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
   , Tuple.Create(Tuple.Create("", 715), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Add
            
            #line default
            #line hidden
, 715), false)
);

WriteLiteral("> \r\n                        <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span> \r\n                        <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
                                        Write(Resources.Labels.Add);

            
            #line default
            #line hidden

WriteLiteral("</span>  \r\n                    </a> \r\n                </div> \r\n            </div>\r\n" +
"        </div>\r\n    </div>\r\n\r\n    <div");

// The selections area is written as an empty div under a localized heading.
WriteLiteral(" class=\"selected-panel v-selectedPanel\"");

WriteLiteral(">\r\n        <h2>");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
       Write(Resources.Labels.Selections);

            
            #line default
            #line hidden

WriteLiteral("</h2>\r\n        <div");

WriteLiteral(" class=\"ui-control-container selected-actions v-selectedActions\"");

WriteLiteral("></div>\r\n    </div>\r\n\r\n    <div");

// This block holds only a delete icon with a localized tooltip, and when rendered it is not tied
// to any particular action.
WriteLiteral(" class=\"v-deleteActionDiv hidden\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"deleteItem buttons\"");

WriteLiteral(">\r\n            ");

WriteLiteral("\r\n            <span");

WriteLiteral(" class=\"fa fa-times lockOnReadOnly h-deleteCopyAction \"");

WriteAttribute("title", Tuple.Create(" title=\"", 1430), Tuple.Create("\"", 1462)
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\Logic\_CopyActionsPanel.cshtml"
   , Tuple.Create(Tuple.Create("", 1438), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
            
            #line default
            #line hidden
, 1438), false)
);

// Closes the inner button div, the delete block and the outer panel div opened at the start, then
// ends with a line break.
WriteLiteral("></span>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
