/*
 * Renders the header of a panelist filter chooser as HTML from a PanelistsFilterModel: a title
 * label, a text box for searching filters by name, and buttons that depend on the editor mode.
 * Execute writes markup strictly in page order, mixing fixed fragments with values read from the
 * model and resource labels. IsSampleEditor, IsPopupEditor and FilterIsMaximized decide which
 * parts appear. In sample editor mode a clear icon takes the place of the save and delete buttons,
 * and the box's filterId attribute is forced to 0.
 */
namespace ASP {
    using System;
    using System.Security.Authentication;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Newtonsoft.Json;

    #line 2 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using System.Web.Mvc;

    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using System.Web.Mvc.Ajax;

    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using System.Web.Mvc.Html;

    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using System.Web.Optimization;

    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using System.Web.Routing;

    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using Evsano.API;

    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using Evsano.Resources;

    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
    using Microsoft.JScript;

    #line default
    #line hidden
    

    /// <summary>
    /// View page typed to PanelistsFilterModel, so every Model access below reads that filter
    /// model.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Panel_Views_Panelists_Controls__PanelistFilterChooser_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.PanelistsFilterModel> {
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax; if the running application object is
        /// of another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Each Write and WriteLiteral call appends to the output in sequence, so reordering calls
        /// reorders the produced markup.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div class=\"filter-header filterHeader\">\r\n    <div");

// Builds the class attribute from three fixed names plus one conditional name. With IsPopupEditor
// true it renders class="section filter-selector filterSelector width-100"; otherwise the last
// part is an empty string.
WriteAttribute("class", Tuple.Create(" class=\"", 107), Tuple.Create("\"", 195)
, Tuple.Create(Tuple.Create("", 115), Tuple.Create("section", 115), true)
, Tuple.Create(Tuple.Create(" ", 122), Tuple.Create("filter-selector", 123), true)
, Tuple.Create(Tuple.Create(" ", 138), Tuple.Create("filterSelector", 139), true)

, Tuple.Create(Tuple.Create(" ", 153), Tuple.Create<System.Object, System.Int32>(Model.IsPopupEditor ? "width-100" : "" 
, 154), false)
);

WriteLiteral(">\r\n        <div class=\"title\">\r\n");


            
            #line 16 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
             // The "Filter" label appears only when the filter is not maximized and the page is a
             // sample or popup editor. With FilterIsMaximized true, the title div stays empty
             // whatever the editor flags are.
             if (!Model.FilterIsMaximized)
            {
                if (Model.IsSampleEditor || Model.IsPopupEditor)
                {


            
            #line default
            #line hidden

WriteLiteral("                <span class=\"width-35 display-inline\"><b>");

            
            #line 20 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
                                                                  // Write HTML-encodes the resource text before
                                                                  // placing it inside the bold tag.
                                                                  Write(Resources.Labels.Filter);

            
            #line default
            #line hidden

WriteLiteral("</b></span>\r\n");


            
            #line 21 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
                }
            }

            
            #line default
            #line hidden

WriteLiteral("        </div>\r\n        <div class=\"field width-100\">\r\n");

WriteLiteral("            ");

            
            #line 24 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
       // The anonymous object's properties become HTML attributes; @class is needed because class
       // is a C# keyword. The box always starts empty, while title carries the current filter's
       // name. In sample editor mode filterId is 0 even when FilterId is 12; elsewhere it renders
       // filterId="12".
       Write(Html.TextBox("FilterNameTextBox", "", new
            {
                @class = "filtersAutoComplete autoComplete",
                autocomplete = "off",
                filterId = (Model.IsSampleEditor) ? 0 : Model.FilterId,
                title = Model.FilterName,
                @placeholder = Resources.Labels.SearchFilter
            }));

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");


            
            #line 32 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
             // The clear icon is shown only in sample editor mode once a filter is chosen. A
             // FilterId of 0 counts as no filter, so the icon is left out.
             if (Model.IsSampleEditor && Model.FilterId != 0)
            {


            
            #line default
            #line hidden

WriteLiteral("                <span class=\"fa fa-remove fa-lg clear-filter clearFilter\"");

// The tooltip text comes from the ClearFilter resource label and is encoded into the title
// attribute.
WriteAttribute("title", Tuple.Create(" title=\"", 1152), Tuple.Create("\"", 1189)
            
            #line 35 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
, Tuple.Create(Tuple.Create("", 1160), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ClearFilter
            
            #line default
            #line hidden
, 1160), false)
);

WriteLiteral("></span>\r\n");


            
            #line 36 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
            }

            
            #line default
            #line hidden

WriteLiteral("            ");


            
            #line 37 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
             // Saving is offered only outside sample editor mode, which is the opposite of the
             // clear icon condition above.
             if (!Model.IsSampleEditor)
            {


            
            #line default
            #line hidden

// The button's type is button, so clicking it does not submit an enclosing form by itself.
WriteLiteral("                <button type=\"button\" id=\"SaveFilter\" class=\"saveFilter modernB" +
"utton\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1356), Tuple.Create("\"", 1386)
, Tuple.Create(Tuple.Create("", 1364), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
, 1364), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1387), Tuple.Create("\"", 1423)
, Tuple.Create(Tuple.Create("", 1395), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SaveFilter
, 1395), false)
);

WriteLiteral("> <span class=\"icon\"><i class=\"fa fa-save\"></i></span></button>\r\n");


            
            #line 40 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
            }

            
            #line default
            #line hidden

WriteLiteral("            ");


            
            #line 41 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
             // Delete follows the same mode rule as Save, so both buttons appear or are absent
             // together.
             if (!Model.IsSampleEditor)
            {


            
            #line default
            #line hidden

WriteLiteral("                <button type=\"button\" id=\"DeleteFilter\" ");


            
            #line 44 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
                                                    // Writes the bare word disabled inside the tag when
                                                    // FilterId is 0, leaving nothing saved to delete.
                                                    // Any other id writes an empty string, so the button
                                                    // stays enabled.
                                                    Write(Model.FilterId == 0 ? "disabled" : "");

            
            #line default
            #line hidden

WriteLiteral(" class=\"onGrey deleteFilter modernButton\" value=\"");

            
            #line 44 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
                                                                                                                                                // The label is written between literal quotes of the
                                                                                                                                                // value attribute; encoding keeps quotes in the text
                                                                                                                                                // from ending the attribute early.
                                                                                                                                                Write(Resources.Labels.Delete);

            
            #line default
            #line hidden

WriteLiteral("\" title=\"");

            
            #line 44 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
                                                                                                                                                                                 Write(Resources.Labels.DeleteFilter);

            
            #line default
            #line hidden

WriteLiteral("\"> <span class=\"icon\"><i class=\"fa fa-trash\"></i></span></button>\r\n");


            
            #line 45 "..\..\Areas\Panel\Views\Panelists\Controls\_PanelistFilterChooser.cshtml"
            }

            
            #line default
            #line hidden

// Closes the field and selector containers, then adds a div with class clear before closing the
// header.
WriteLiteral("        </div>\r\n    </div>\r\n    <div class=\"clear\"></div>\r\n</div> ");

        }
    }
}
