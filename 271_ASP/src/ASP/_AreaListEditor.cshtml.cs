/*
 * Renders the editing panel for a list of areas as HTML. The panel has a header with a hidden
 * desync warning and a localized title, a table with one row per variable in the model, an add
 * panel with two links, and a hidden block holding one more row. Each row's markup comes from the
 * "_AreaListRow" partial, given an AreaListRowModel built from a variable, a running index and the
 * model's language. The hidden block renders that same partial for a new, empty Variable with
 * index 0, so its markup matches the listed rows.
 */
using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Mvc.Ajax;
using System.Web.UI;
using A4Survey;
using A4Survey.Areas.Survey.Models;
using A4Survey.Helpers;
using Resources;
using Torrira.SAT.DAL.Entities;

#line 1 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"

#line default
#line hidden

namespace ASP
{
    #line hidden
    /// <summary>
    /// View page typed to AreaListModel; all output is produced by Execute from the Model it is
    /// given.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__AreaListEditor_cshtml : System.Web.Mvc.WebViewPage<AreaListModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__AreaListEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; if that object is of another type
        /// the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Writes the fragment as a straight sequence of literal and value writes, so the order of
        /// the calls is the order of the HTML; moving a call moves its markup.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"choice-list-editor v-areaEditor\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header clearfix v-listHeader\"");

WriteLiteral(">        \r\n        <div");

WriteLiteral(" class=\"warning-content hidden v-editMessage v-desyncTitle\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 14 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
       // Html.Raw writes the resource text without HTML encoding, so any tags in it render as
       // markup; it sits inside a div that starts with the "hidden" class.
       Write(Html.Raw(BlockTexts.TranslationDesync));

#line default
#line hidden

WriteLiteral("\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"section-title\"");

WriteLiteral(">\r\n            <h2");

WriteLiteral(" class=\"left\"");

WriteLiteral(">");

            
            #line 17 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                         // Plain values passed to Write are HTML-encoded, so the localized title
                         // cannot inject markup.
                         Write(Labels.Areas);

#line default
#line hidden

WriteLiteral("</h2>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"items-container v-itemsContainer v-areasContainer\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"dataTable choice-list-table v-areaListTable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr>\r\n                    <th");

WriteLiteral(" class=\"card-index\"");

WriteLiteral(">&nbsp;</th>\r\n                    <th");

WriteLiteral(" class=\"area-name\"");

WriteLiteral(">");

            
            #line 28 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                                     Write(Labels.Name);

#line default
#line hidden

WriteLiteral("</th>\r\n                    <th");

WriteLiteral(" class=\"area-text\"");

WriteLiteral(">");

            
            #line 29 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                                     Write(Labels.Text);

#line default
#line hidden

WriteLiteral("</th>\r\n                    <th");

WriteLiteral(" class=\"card-edition\"");

WriteLiteral(">&nbsp;</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody");

WriteLiteral(" class=\"v-itemsBody itemsContent\"");

WriteLiteral(">\r\n");

            
            #line 33 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                
                // Counter for the row numbers passed to the partial; it starts at 1 because index
                // 0 is used by the hidden row near the end.
                int rowIndex = 1;

#line default
#line hidden

WriteLiteral("\r\n\r\n");

            
            #line 36 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                 // An empty Variables collection leaves the table body with no rows; a null one
                 // makes the foreach throw NullReferenceException.
                 foreach (Evsano.API.Entities.IVariable variable in Model.Variables)
                 {

#line default
#line hidden

            
            #line 38 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
               // rowIndex++ passes the current value and then advances it, so three variables get
               // indexes 1, 2 and 3. The partial's result is already HTML, so Write does not
               // encode it again.
               Write(Html.Partial("ReservedControls/_AreaListRow", new AreaListRowModel(variable, rowIndex++, Model.Language)));

#line default
#line hidden

            
            #line 38 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                                                                                                                            
                 }

#line default
#line hidden

WriteLiteral("            </tbody>\r\n        </table>        \r\n\r\n        <div");

WriteLiteral(" class=\"lockOnReadOnly add-item-panel v-addPanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-img-link-container h-addItemRow\"");

WriteLiteral(">\r\n                <a");

// Builds the title attribute from a prefix, a suffix and one value, each paired with its position;
// the false flag marks Labels.Add as a value to encode, not literal markup. Under Razor's
// conditional-attribute rules a null label drops the whole attribute.
WriteAttribute("title", Tuple.Create(" title=\"", 1506), Tuple.Create("\"", 1535)
            
            #line 43 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                        , Tuple.Create(Tuple.Create("", 1514), Tuple.Create<System.Object, System.Int32>(Labels.Add
            
            #line default
            #line hidden
            , 1514), false)
);

WriteLiteral(">                     \r\n");

WriteLiteral("                    ");

            
            #line 44 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
               // The same icon call is used for both add links, so they show the same icon.
               Write(IconsHelpers.RenderIcon(Html, "plus", "", "", default(IconStyle)));

#line default
#line hidden

WriteLiteral("\r\n                    <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 45 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                                         Write(Labels.Add);

#line default
#line hidden

WriteLiteral("</span>  \r\n                </a> \r\n            </div>\r\n            <div");

WriteLiteral(" class=\"ui-img-link-container h-addMultipleRows\"");

WriteLiteral(">\r\n                <a");

// The tooltip here comes from Labels.AddMultipleChoice while the visible span text comes from
// Labels.AddEditMultiple, so the two can read differently.
WriteAttribute("title", Tuple.Create(" title=\"", 1805), Tuple.Create("\"", 1848)
            
            #line 48 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                             , Tuple.Create(Tuple.Create("", 1813), Tuple.Create<System.Object, System.Int32>(Labels.AddMultipleChoice
            
            #line default
            #line hidden
            , 1813), false)
);

WriteLiteral("> \r\n");

WriteLiteral("                    ");

            
            #line 49 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
               Write(IconsHelpers.RenderIcon(Html, "plus", "", "", default(IconStyle)));

#line default
#line hidden

WriteLiteral("\r\n                    <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 50 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
                                         Write(Labels.AddEditMultiple);

#line default
#line hidden

WriteLiteral("</span>  \r\n                </a> \r\n            </div>            \r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"hidden v-newChoice v-newItem\"");

WriteLiteral(">\r\n        <table>\r\n            <tbody>\r\n");

WriteLiteral("                ");

            
            #line 58 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_AreaListEditor.cshtml"
           // Template row: a new Variable and index 0 set it apart from the listed rows, which are
           // numbered from 1.
           Write(Html.Partial("ReservedControls/_AreaListRow", new AreaListRowModel(new Variable(), 0, Model.Language)));

#line default
#line hidden

WriteLiteral("\r\n            </tbody>\r\n        </table>         \r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
