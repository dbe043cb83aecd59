/*
 * Renders the Columns section of a grid translation editor as a table. Its caption can carry an
 * edit-multiple button, and its body holds the output of one RenderPartial call per grid column.
 * The data-items attribute records the column count, which comes from Model.Columns.Count() before
 * the loop enumerates Columns again. For each column, a new GridColumnsColumnTranslatorModel is
 * built from the shared ColumnSettings, DefaultGridWrapper, BaseTranslateModel and ChoiceLists
 * plus that column's Position. Only the position therefore varies between the partial calls.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
    using A4Survey.Areas.Survey.Translate.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed on GridColumnsTranslatorModel, whose Columns sequence drives both the item count and
    /// the per-column rows.
    /// </summary>
    public class _Page_Areas_Survey_Views_Translate_Editors_Translators__GridColumnsTranslator_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.GridColumnsTranslatorModel>
    {
        public _Page_Areas_Survey_Views_Translate_Editors_Translators__GridColumnsTranslator_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Emits the table opening, then the caption and header, then one partial per column, then
        /// the closing tags. The partials' output is placed inside tbody because of this order.
        /// </summary>
        public override void Execute()
        {
WriteLiteral(@"<table");

WriteLiteral(" class=\"data-table v-translatorControl\"");

WriteLiteral(" data-type=\"columns\"");

// The attribute is assembled in pieces: the opening data-items=", then the count written below,
// then the closing quote.
WriteLiteral(" data-items=\"");

            
            #line 7 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
                              // Count() comes from System.Linq. For an empty Columns sequence it
                              // writes 0, the loop below renders nothing, and the table keeps only
                              // its caption and header.
                              Write(Model.Columns.Count());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n    <caption>\r\n");

WriteLiteral("        ");

            
            #line 9 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
   Write(Resources.Labels.Columns);

            
            #line default
            #line hidden
WriteLiteral("        \r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
         // The edit-multiple button is only added to the caption when translations can be
         // modified. Otherwise the caption holds just the Columns label.
         if (Model.BaseTranslateModel.CanModifyTranslations)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"button v-multiEditButton\"");

// Builds the button's title attribute from the EditMultiple label. The final false marks that
// label as a code value rather than literal text, so WriteAttribute encodes it.
WriteAttribute("title", Tuple.Create(" title=\"", 371), Tuple.Create("\"", 409)
            
            #line 11 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
, Tuple.Create(Tuple.Create("", 379), Tuple.Create<System.Object, System.Int32>(Resources.Labels.EditMultiple
            
            #line default
            #line hidden
, 379), false)
);

WriteLiteral(">");

            
            #line 11 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
                                                                                 // The same label is written again as the button's
                                                                                 // visible text, encoded by Write.
                                                                                 Write(Resources.Labels.EditMultiple);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 12 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </caption>\r\n    <thead>\r\n        <tr");

WriteLiteral(" class=\"header-row\"");

WriteLiteral(">\r\n            <th>");

            
            #line 15 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
           // The header has four cells: the Columns label, a Properties label, and the translate
           // and reference headings with their language names.
           Write(Resources.Labels.Columns);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n            <th>");

            
            #line 16 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
           Write(Resources.Labels.Properties);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n            <th>");

            
            #line 17 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
           Write(Resources.Labels.Translate);

            
            #line default
            #line hidden
WriteLiteral(" (");

            
            #line 17 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
                                                                   // GetLanguageLabel maps the translate language code
                                                                   // to the name shown in parentheses, as in the
                                                                   // general settings table.
                                                                   Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.TranslateLanguageCode));

            
            #line default
            #line hidden
WriteLiteral(")</th>\r\n            <th>");

            
            #line 18 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
           Write(Resources.Labels.Reference);

            
            #line default
            #line hidden
WriteLiteral(" (");

            
            #line 18 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
                                                                     // Likewise for the reference language code.
                                                                     Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.ReferenceLanguageCode));

            
            #line default
            #line hidden
WriteLiteral(")</th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
         // Iterates Model.Columns a second time after the count above. The number of rendered
         // partials matches data-items as long as enumeration yields the same items both times.
         foreach (var c in Model.Columns)
        {

            
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
       // RenderPartial writes the column partial straight into this view's output at this point,
       // instead of returning a string, so each column's markup lands in tbody in Columns order.
       Html.RenderPartial("Editors/Translators/_GridColumnsColumnTranslator", new GridColumnsColumnTranslatorModel(Model.ColumnSettings, c.Position, Model.DefaultGridWrapper, Model.BaseTranslateModel, Model.ChoiceLists));

            
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GridColumnsTranslator.cshtml"
                                                                                                                                                                                                                                 
        }

            
            #line default
            #line hidden
// Closes the body and table after the last column partial has written its markup.
WriteLiteral("    </tbody>\r\n</table>\r\n");

        }
    }
}
#pragma warning restore 1591
