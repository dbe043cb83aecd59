/*
 * Renders, as HTML, the question selector for a survey questionnaire from a QuestionSelectorModel.
 * Execute writes everything in one fixed pass: a collapsible toolbox header, a menu of six fixed
 * entries (a block, a page break and four question types with hard-coded ids), then an ordered
 * menu with one entry per Model.SelectorTypes item, and finally a library browser built from five
 * partial views, two pager arrows and a results list that starts hidden. Static markup goes out
 * through WriteLiteral without encoding. Resource labels and model values go through Write or
 * WriteAttribute, which HTML-encode them. Model must be set before Execute runs, because
 * SelectorTypes and the panel models are read from it.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using System.Web.Mvc.Html;
    using System;
    
    
    /// <summary>
    /// Typed to QuestionSelectorModel, so Model is that type inside Execute. The class keeps no
    /// fields of its own.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire__QuestionSelector_cshtml : System.Web.Mvc.WebViewPage<QuestionSelectorModel> {
        
        public _Page_Areas_Survey_Views_Questionnaire__QuestionSelector_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application instance to global_asax. The cast throws if the running
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Output order matches the page layout exactly, so moving a Write call moves the element
        /// in the HTML.
        /// </summary>
        public override void Execute() {








WriteLiteral("<div");

WriteLiteral(" class=\"question-selector v-questionSelector\"");

WriteLiteral(">  \r\n    <div");

WriteLiteral(" class=\"section-header v-editOnly v-sectionHeader h-headerItem\"");

WriteLiteral(">\r\n        <span");

// The section starts with the right caret hidden and the down caret shown; only inline styles and
// classes set this initial state.
WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral("></span>\r\n        <span");

WriteLiteral(" class=\"fa fa-caret-down\"");

WriteLiteral("></span>\r\n        <span");

WriteLiteral(" class=\"section-text\"");

WriteLiteral(">");

// Write HTML-encodes the resource string, so markup characters in a translated label appear as
// text, not tags.
Write(Resources.Labels.Toolbox);

WriteLiteral("</span> \r\n    </div>\r\n    <div");

WriteLiteral(" class=\"section-items v-editOnly v-sectionItems\"");

WriteLiteral(">\r\n        <ul");

WriteLiteral(" class=\"question-types-menu\"");

WriteLiteral("> \r\n            <li");

WriteLiteral(" class=\"type h-newBlock\"");

// The block entry is marked by data-type="Block" and the h-newBlock class. Unlike every other
// entry, it carries no data-id or data-section.
WriteLiteral(" data-type=\"Block\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sprite-editor-icons imgBlock\"");

// WriteAttribute emits the prefix, each value and the suffix. A false flag means the value is
// HTML-encoded; a true flag writes it as a literal. If the only value is null, Razor leaves the
// whole title attribute out rather than writing an empty one.
WriteAttribute("title", Tuple.Create(" title=\"", 611), Tuple.Create("\"", 642)
, Tuple.Create(Tuple.Create("", 619), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Block
, 619), false)
);

WriteLiteral("></span> \r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

Write(Resources.Labels.Block);

WriteLiteral("</span>                  \r\n            </li>  \r\n            <li");

WriteLiteral(" class=\"type h-questionnaireItem\"");

// The page break uses id 0 and section PageBreak, while the four fixed question types below use
// section PublicLibrary, the same shape as the looped entries.
WriteLiteral(" data-id=\"0\"");

WriteLiteral(" data-section=\"PageBreak\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sprite-editor-icons imgPageBreak\"");

WriteAttribute("title", Tuple.Create(" title=\"", 910), Tuple.Create("\"", 945)
, Tuple.Create(Tuple.Create("", 918), Tuple.Create<System.Object, System.Int32>(Resources.Labels.PageBreak
, 918), false)
);

WriteLiteral("></span> \r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

Write(Resources.Labels.PageBreak);

WriteLiteral("</span>                  \r\n            </li>        \r\n            <li");

WriteLiteral(" class=\"type h-questionnaireItem\"");

// These ids are written as fixed literals, not read from the model, so they stay the same whatever
// SelectorTypes holds.
WriteLiteral(" data-id=\"904\"");

WriteLiteral(" data-section=\"PublicLibrary\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sprite-editor-icons imgCheckBox\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1228), Tuple.Create("\"", 1274)
, Tuple.Create(Tuple.Create("", 1236), Tuple.Create<System.Object, System.Int32>(Resources.Types.QuestionTypesCheckBox
, 1236), false)
);

WriteLiteral("></span> \r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

Write(Resources.Types.QuestionTypesCheckBox);

WriteLiteral("</span>                  \r\n            </li>  \r\n            <li");

WriteLiteral(" class=\"type h-questionnaireItem\"");

WriteLiteral(" data-id=\"903\"");

WriteLiteral(" data-section=\"PublicLibrary\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sprite-editor-icons imgRadioButton\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1565), Tuple.Create("\"", 1614)
, Tuple.Create(Tuple.Create("", 1573), Tuple.Create<System.Object, System.Int32>(Resources.Types.QuestionTypesRadioButton
, 1573), false)
);

WriteLiteral("></span> \r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

Write(Resources.Types.QuestionTypesRadioButton);

WriteLiteral("</span>  \r\n            </li>\r\n            <li");

WriteLiteral(" class=\"type h-questionnaireItem\"");

WriteLiteral(" data-id=\"909\"");

WriteLiteral(" data-section=\"PublicLibrary\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sprite-editor-icons imgTextAnswer\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1889), Tuple.Create("\"", 1937)
, Tuple.Create(Tuple.Create("", 1897), Tuple.Create<System.Object, System.Int32>(Resources.Types.QuestionTypesTextAnswer
, 1897), false)
);

WriteLiteral("></span> \r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

Write(Resources.Types.QuestionTypesTextAnswer);

WriteLiteral("</span>  \r\n            </li>\r\n            <li");

WriteLiteral(" class=\"type h-questionnaireItem\"");

WriteLiteral(" data-id=\"915\"");

WriteLiteral(" data-section=\"PublicLibrary\"");

WriteLiteral("> \r\n                <span");

WriteLiteral(" class=\"sprite-editor-icons imgChoiceGrid\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2212), Tuple.Create("\"", 2260)
, Tuple.Create(Tuple.Create("", 2220), Tuple.Create<System.Object, System.Int32>(Resources.Types.QuestionTypesChoiceGrid
, 2220), false)
);

WriteLiteral("></span> \r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

Write(Resources.Types.QuestionTypesChoiceGrid);

WriteLiteral("</span>                       \r\n            </li>\r\n        </ul>\r\n        <div");

WriteLiteral(" class=\"item-divider\"");

WriteLiteral("></div>\r\n        <ul");

// The second list gets the extra ordered-types class, which separates it from the fixed menu above
// the divider.
WriteLiteral(" class=\"question-types-menu ordered-types\"");

WriteLiteral(">   \r\n");

            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
             // One li per SelectorTypes item, in enumeration order. An empty sequence leaves an
             // empty ul, and a null sequence throws before any item is written.
             foreach (var x in Model.SelectorTypes)
            {

            
            #line default
            #line hidden
WriteLiteral("            <li");

WriteLiteral(" class=\"type h-questionnaireItem\"");

WriteLiteral(" data-id=\"");

            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                                             // The id is written between literal quotes and
                                             // HTML-encoded, so a quote inside it cannot close the
                                             // attribute early.
                                             Write(x.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-section=\"PublicLibrary\"");

WriteLiteral(">\r\n");

            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                
            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                 // Only a true value adds the beta label. If the property is a nullable bool, null
                 // counts the same as false.
                 if (x.IsBetaQuestion == true)  {

            
            #line default
            #line hidden
WriteLiteral("                    <span");

WriteLiteral(" class=\"beta-question-toolbox-label\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                   Write(Resources.Labels.BetaQuestion);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </span>\r\n");

            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                \r\n");

            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                 // Equals is called on ImageClass itself, so ImageClass must not be null for any
                 // item. The comparison is exact and case-sensitive.
                 if (x.ImageClass.Equals("imgHeatMap"))  {

            
            #line default
            #line hidden
WriteLiteral("                    <span");

// For the heat map item, the item class comes first, giving class="imgHeatMap
// sprite-editor-icons". The literal part is flagged true and written unencoded, while ImageClass
// is encoded.
WriteAttribute("class", Tuple.Create(" class=\"", 3036), Tuple.Create("\"", 3080)
, Tuple.Create(Tuple.Create("", 3044), Tuple.Create<System.Object, System.Int32>(x.ImageClass
, 3044), false), Tuple.Create(Tuple.Create(" ", 3060), Tuple.Create("sprite-editor-icons", 3061), true)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3081), Tuple.Create("\"", 3100)
, Tuple.Create(Tuple.Create("", 3089), Tuple.Create<System.Object, System.Int32>(x.Label
, 3089), false)
);

WriteLiteral("></span>\r\n");

            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                }
                else  { 

            
            #line default
            #line hidden
WriteLiteral("                    <span");

// Every other item puts the shared class first. For example, ImageClass imgTextAnswer gives
// class="sprite-editor-icons imgTextAnswer".
WriteAttribute("class", Tuple.Create(" class=\"", 3196), Tuple.Create("\"", 3240)
, Tuple.Create(Tuple.Create("", 3204), Tuple.Create("sprite-editor-icons", 3204), true), Tuple.Create(Tuple.Create(" ", 3223), Tuple.Create<System.Object, System.Int32>(x.ImageClass
, 3224), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3241), Tuple.Create("\"", 3260)
, Tuple.Create(Tuple.Create("", 3249), Tuple.Create<System.Object, System.Int32>(x.Label
, 3249), false)
);

WriteLiteral("></span>\r\n");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                                            // The same Label feeds both the icon's title and this
                                            // visible text, both encoded.
                                            Write(x.Label);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </li>  \r\n");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </ul>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"v-libraryBrowser\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("        ");

            
            #line 59 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
   // Html.Partial renders the named view with the given model and returns an HTML string. Write
   // does not encode that string again, so the partial's markup is kept intact.
   Write(Html.Partial("LibraryBrowser/_QuestionnairesPanel", Model.QuestionnairesModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

            
            #line 61 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
   Write(Html.Partial("LibraryBrowser/_MyLibraryPanel", Model.MyLibraryModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
   Write(Html.Partial("LibraryBrowser/_PublicLibraryPanel", Model.PublicLibraryModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

            
            #line 65 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
   // QuestionnairesModel is passed to three partials: this one, _QuestionnairesPanel and
   // _AdvancedSearch. Changing its shape affects all three.
   Write(Html.Partial("LibraryBrowser/_StructureOptionsPanel", Model.QuestionnairesModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

            
            #line 67 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
   Write(Html.Partial("LibraryBrowser/_AdvancedSearch", Model.QuestionnairesModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n        \r\n\r\n        <div");

// Both pager arrows are written unconditionally, with only a caret icon inside and no text.
WriteLiteral(" class=\"pager up v-pager\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-caret-up\"");

WriteLiteral("></span></div>\r\n        <div");

WriteLiteral(" class=\"pager down v-pager\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n\r\n        <ul");

// The results list starts with the hidden class and holds a single placeholder item showing the
// no-items-found label.
WriteLiteral(" class=\"found-items-list v-folderList hidden\"");

WriteLiteral(">\r\n            <li>\r\n                <div");

WriteLiteral(" class=\"item noPreview emptyItem\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 73 "..\..\Areas\Survey\Views\Questionnaire\_QuestionSelector.cshtml"
                                         Write(Resources.Labels.NoItemsFound);

            
            #line default
            #line hidden
// Closes the library browser div and then the outer question-selector div opened at the start of
// Execute.
WriteLiteral("</div>\r\n                </div>\r\n            </li>\r\n        </ul>\r\n    </div>\r\n</" +
"div>");

        }
    }
}
