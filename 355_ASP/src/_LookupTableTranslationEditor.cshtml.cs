/*
 * Renders a lookup-table translation grid as an HTML table. Each column name in the model gets one
 * row with three cells: the name, an editable text box holding that column's text in the target
 * language, and the same text in the reference language for comparison. Both texts come from
 * TranslateHelper.GetCustomOrDefaultLookupTableColumnText, using the model's Texts and the
 * matching language code. The class in the second namespace only creates instances of this page.
 */
namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey.Areas.Settings.Models;
    using A4Survey.Helpers; 
    
    /// <summary>
    /// Strongly typed to LookupTableTranslatorEditorModel, so Model exposes the Columns, Texts and
    /// the two language codes read in Execute.
    /// </summary>
    public class _Page_Areas_Settings_Views_Surveys_Editors__LookupTableTranslationEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.LookupTableTranslatorEditorModel>
    {
        public _Page_Areas_Settings_Views_Surveys_Editors__LookupTableTranslationEditor_cshtml()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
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

WriteLiteral("<table");

WriteLiteral(" class=\"data-table\"");

WriteLiteral(">\r\n    <tbody>\r\n");

            
            #line 5 "..\..\Areas\Settings\Views\Surveys\Editors\_LookupTableTranslationEditor.cshtml"
         // Each column name produces exactly one row. An empty Columns sequence yields a table
         // with an empty tbody.
         foreach (string tabletext in this.Model.Columns)
        {

            
            #line default
            #line hidden

WriteLiteral("            <tr");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n                <td>");

            
            #line 9 "..\..\Areas\Settings\Views\Surveys\Editors\_LookupTableTranslationEditor.cshtml"
               // Write HTML-encodes the value, so a column name containing markup characters is
               // shown as plain text.
               Write(tabletext);

            
            #line default
            #line hidden

WriteLiteral("</td>\r\n                <td");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-key=\"");

            
            #line 11 "..\..\Areas\Settings\Views\Surveys\Editors\_LookupTableTranslationEditor.cshtml"
                                            // data-key holds the column name, which is the same
                                            // key passed to the lookup helper for both the box and
                                            // the reference cell.
                                            Write(tabletext);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" class=\"v-translationTextBox v-choiceText v-lookupTableColumnText\"");

// Prefills the box with the target-language text. The false argument marks the value as
// non-literal, so it is encoded before being written between the quotes.
WriteAttribute("value", Tuple.Create(" value=\"", 447), Tuple.Create("\"", 561)
            
            #line 11 "..\..\Areas\Settings\Views\Surveys\Editors\_LookupTableTranslationEditor.cshtml"
, Tuple.Create(Tuple.Create("", 455), Tuple.Create<System.Object, System.Int32>(TranslateHelper.GetCustomOrDefaultLookupTableColumnText(this.Model.Texts, tabletext, this.Model.TranslateLanguageCode)
            
            #line default
            #line hidden
, 455), false)
);

WriteLiteral(@" /> 
                </td>
                <td");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 15 "..\..\Areas\Settings\Views\Surveys\Editors\_LookupTableTranslationEditor.cshtml"
               // Uses the same helper and key as the text box but with ReferenceLanguageCode, so
               // the read-only cell sits beside the editable one.
               Write(TranslateHelper.GetCustomOrDefaultLookupTableColumnText(this.Model.Texts, tabletext, this.Model.ReferenceLanguageCode));

            
            #line default
            #line hidden

WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");

            
            #line 18 "..\..\Areas\Settings\Views\Surveys\Editors\_LookupTableTranslationEditor.cshtml"
        }

            
            #line default
            #line hidden

// Closes the table after the loop and is written even when no rows were produced.
WriteLiteral("    </tbody>\r\n</table>\r\n");

        }
    }
}
namespace __ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    /// <summary>
    /// Has only a private constructor and a private static method, so it cannot be instantiated and
    /// has no public members.
    /// </summary>
    internal class FastObjectFactory_app_web_v5qx0pwr
    {
        
        private FastObjectFactory_app_web_v5qx0pwr()
        {
        }
        
        /// <summary>
        /// Returns a new page instance on every call, and nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_Editors__LookupTableTranslationEditor_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_Editors__LookupTableTranslationEditor_cshtml();
        }
    }
}
