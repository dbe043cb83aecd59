/*
 * Renders one editable HTML table row for a block randomization entry, or no row at all when the
 * model is null. Execute first reads an optional IsReadonly flag from ViewData, and that flag then
 * shapes the input attributes, the class of the synchronization select and whether a delete button
 * appears. Hidden inputs for Id, Position, State and the two entity ids sit alongside the visible
 * text boxes and dropdowns, so the row posts back as a complete model. A second class holds static
 * creation methods, each returning a new instance of one view page type.
 */
namespace ASP
{
    using Evsano.API.Enums;
    using A4Survey.Areas.Survey.Models;
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    /// <summary>
    /// View page typed on BlockRandomizationModel, so the lambda helpers below bind inputs to that
    /// model's properties.
    /// </summary>
    public class _Page_Areas_Survey_Views_Settings_EditorTemplates_BlockRandomizationModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.BlockRandomizationModel>
    {
        public _Page_Areas_Survey_Views_Settings_EditorTemplates_BlockRandomizationModel_cshtml()
        {
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException if the running application instance is not
        /// a global_asax.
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

#line 1 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
  
    // Defaults to false, so rows are editable whenever the caller sets no IsReadonly entry.
    var isReadonly = false;

    if (ViewData.ContainsKey("IsReadonly"))
    {
        // The entry must be a boxed bool: null makes the unboxing throw NullReferenceException,
        // and any other type throws InvalidCastException.
        isReadonly = (bool)ViewData["IsReadonly"];
    }

#line default
#line hidden

WriteLiteral("\r\n\r\n");





#line 12 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
 // With a null model only the leading line breaks are written and no row appears.
 if (Model != null)
{

#line default
#line hidden
WriteLiteral("    <tr");

// Builds the row id from the literal Row plus Model.Id, so an Id of 42 gives id="Row42".
WriteAttribute("id", Tuple.Create(" id=\"", 267), Tuple.Create("\"", 286)
, Tuple.Create(Tuple.Create("", 272), Tuple.Create("Row", 272), true)
, Tuple.Create(Tuple.Create("", 275), Tuple.Create<System.Object, System.Int32>(Model.Id
, 275), false)
);

// The class always holds v-editableItem and row0, and gains deleted only when ObjectState is
// Deleted.
WriteAttribute("class", Tuple.Create(" class=\"", 287), Tuple.Create("\"", 382)
, Tuple.Create(Tuple.Create("", 295), Tuple.Create("v-editableItem", 295), true)
, Tuple.Create(Tuple.Create(" ", 309), Tuple.Create("row0", 310), true)
, Tuple.Create(Tuple.Create(" ", 314), Tuple.Create<System.Object, System.Int32>(new HelperResult(__razor_attribute_value_writer => {

#line 14 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
WriteLiteralTo(__razor_attribute_value_writer, 
                Model.ObjectState == ObjectState.Deleted ? "deleted" : ""
                )
            ;

#line default
#line hidden
}), 315), false)
);

WriteLiteral(" ");

#line 15 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
// Deleted rows are still rendered, only hidden with an inline style, so their hidden fields remain
// in the form and are posted with it.
WriteLiteral(Model.ObjectState == ObjectState.Deleted ? "style=\"display:none;\"" : "");

#line default
#line hidden
WriteLiteral(">\r\n        <td>\r\n            <span");

WriteLiteral(" class=\"v-itemIndex\"");

WriteLiteral(">");

#line 17 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
                            // Position is shown as plain text in the index span, while the hidden
                            // field below carries the same value for posting back.
                            Write(Model.Position);

#line default
#line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("            ");

#line 18 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       Write(Html.HiddenFor(m => m.Id));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

#line 19 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       // The v-rowPosition class marks this hidden field apart from the visible index span.
       Write(Html.HiddenFor(m => m.Position, new { @class = "v-rowPosition" }));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

#line 20 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       // State is posted through a hidden field marked v-rowState.
       Write(Html.HiddenFor(m => m.State, new { @class = "v-rowState" }));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            ");

#line 23 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       // The start entity's name is the visible text box and its id is the hidden field that
       // follows; the class string and isReadonly are passed together to GetHtmlAttributes.
       Write(Html.TextBoxFor(m => m.StartEntityName, Html.GetHtmlAttributes("h-start-autocomplete h-block-autocomplete randomizationEntity", isReadonly)));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

#line 24 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       Write(Html.HiddenFor(m => m.StartEntityId));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            ");

#line 27 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       // Same name-and-hidden-id pairing as the start entity, but with the end autocomplete class.
       Write(Html.TextBoxFor(m => m.EndEntityName, Html.GetHtmlAttributes("h-end-autocomplete h-block-autocomplete randomizationEntity", isReadonly)));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

#line 28 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
       Write(Html.HiddenFor(m => m.EndEntityId));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("             ");

#line 31 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
        // Pattern choices come from Model.GetSynchronizationValues, and the attributes come from
        // GetHtmlAttributesForDisableable with the read-only flag.
        Write(Html.DropDownListFor(m => m.Pattern, Model.GetSynchronizationValues(), Html.GetHtmlAttributesForDisableable("h-randomization-dropdown patternTypeControl", isReadonly)));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            ");
WriteLiteral("<select");

// In read-only mode the class is empty, which drops the h-updateRowState and synchronizeWith class
// names from the select.
WriteAttribute("class", Tuple.Create(" class=\"", 1462), Tuple.Create("\"", 1535)
, Tuple.Create(Tuple.Create("", 1470), Tuple.Create<System.Object, System.Int32>((isReadonly ? string.Empty : "h-updateRowState synchronizeWith")
, 1470), false)
);

// The select is written by hand, so IdFor and NameFor supply the id and name that bind it to
// SynchronizedWith, matching the helper-built inputs.
WriteAttribute("id", Tuple.Create(" id=\"", 1536), Tuple.Create("\"", 1577)
, Tuple.Create(Tuple.Create("", 1541), Tuple.Create<System.Object, System.Int32>(Html.IdFor(m => m.SynchronizedWith)
, 1541), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 1578), Tuple.Create("\"", 1623)
, Tuple.Create(Tuple.Create("", 1585), Tuple.Create<System.Object, System.Int32>(Html.NameFor(m => m.SynchronizedWith)
, 1585), false)
);

// Width is always 100%, and display: none is appended whenever Pattern is anything other than
// Same.
WriteAttribute("style", Tuple.Create(" style=\"", 1624), Tuple.Create("\"", 1732)
, Tuple.Create(Tuple.Create("", 1632), Tuple.Create("width:", 1632), true)
, Tuple.Create(Tuple.Create(" ", 1638), Tuple.Create("100%;", 1639), true)
, Tuple.Create(Tuple.Create(" ", 1644), Tuple.Create<System.Object, System.Int32>(new HelperResult(__razor_attribute_value_writer => {

#line 34 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
WriteLiteralTo(__razor_attribute_value_writer, 
                        Model.Pattern != RandomizationPattern.Same ? " " + "display: none;" + " " : ""
                        )
            ;

#line default
#line hidden
}), 1645), false)
);

WriteLiteral(">\r\n");

#line 36 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
                // For Pattern Same the select gets a single option whose value and text are both
                // the current SynchronizedWith; for any other pattern it is written with no
                // options.
                if (Model.Pattern == RandomizationPattern.Same)
                {

#line default
#line hidden
WriteLiteral("                    <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1838), Tuple.Create("\"", 1869)
, Tuple.Create(Tuple.Create("", 1846), Tuple.Create<System.Object, System.Int32>(Model.SynchronizedWith
, 1846), false)
);

WriteLiteral(">");

#line 37 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
                                                  Write(Model.SynchronizedWith);

#line default
#line hidden
WriteLiteral("</option>\r\n");

#line 38 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
                }

#line default
#line hidden
WriteLiteral("            </select>\r\n        </td>\r\n        <td>\r\n");

#line 41 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
            // The delete button is written only for editable rows; read-only rows get an empty
            // cell.
            if (isReadonly == false)
            {

#line default
#line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"button deleteButton icon-only h-deleteRow\"");

// The tooltip text comes from the Resources.Labels.Delete resource.
WriteAttribute("title", Tuple.Create(" title=\"", 2093), Tuple.Create("\"", 2125)
, Tuple.Create(Tuple.Create("", 2101), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
, 2101), false)
);

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-close\"");

WriteLiteral("></span></span>\r\n");

#line 44 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
            }

#line default
#line hidden
// Closes the last cell and the row that were opened under the non-null model check.
WriteLiteral("        </td>\r\n    </tr>\r\n");

#line 47 "..\..\Areas\Survey\Views\Settings\EditorTemplates\BlockRandomizationModel.cshtml"
}

#line default
#line hidden
        }
    }
}

namespace __ASP
{
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.IO;
    using System.Resources;
    using System.Text.Encodings.Web;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Security.AntiXss;
    using System.Web.Optimization;
    
    
    /// <summary>
    /// The private constructor prevents instances; each private static method returns a new page
    /// object as object.
    /// </summary>
    internal class FastObjectFactory_app_web_ogdul2ms
    {
        private FastObjectFactory_app_web_ogdul2ms()
        {
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Settings_EditorTemplates_ShortcutModel_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views_Settings_EditorTemplates_ShortcutModel_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Settings_EditorTemplates_RespondentColumnModel_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views_Settings_EditorTemplates_RespondentColumnModel_cshtml();
        }
        /// <summary>
        /// Returns a new instance of the block randomization row page defined above.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Settings_EditorTemplates_BlockRandomizationModel_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views_Settings_EditorTemplates_BlockRandomizationModel_cshtml();
        }
    }
}
