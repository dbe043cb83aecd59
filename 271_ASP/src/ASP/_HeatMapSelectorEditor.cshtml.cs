/*
 * Renders the editor for a heat-map selector: an upload label with a hidden input that holds the
 * current image URL, a category drop-down, and a preview box for the image map. The hidden input
 * and the drop-down carry the data-name values ImageUrl and ImageSelectedUrl plus marker classes,
 * and client-side code can find them and read their settings through these. From the model the
 * view reads only Model.Media.ImageURL; all other content is fixed markup and labels from
 * Resources.Labels.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
    using Evsano;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
    using TelvoTia;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
    using TelvoTia.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
    
    #line default
    #line hidden
    
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed to HeatMapSelectorModel. Model and Model.Media must both be non-null, otherwise
    /// reading ImageURL throws while the value attribute is being written.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__HeatMapSelectorEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.HeatMapSelectorModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__HeatMapSelectorEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(" style=\"margin: 15px 0px;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"label image-url\"");

WriteLiteral(">");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
                             // Label text goes through Write, so it is HTML-encoded like any other
                             // value.
                             Write(Resources.Labels.Upload);

WriteLiteral("</div>\r\n    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" hidden");

WriteLiteral(" data-name=\"ImageUrl\"");

WriteLiteral(" class=\"imageSelector h-imageUrl v-translatableSetting v-imageUrl imageSelectS" +
"electorHeatMap\"");

// WriteAttribute emits value only when ImageURL is not null; a null URL drops the whole attribute
// rather than writing it empty. A non-null URL is HTML-encoded inside the quotes.
WriteAttribute("value", Tuple.Create(" value=\"", 368), Tuple.Create("\"", 397)
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
, Tuple.Create(Tuple.Create("", 376), Tuple.Create<System.Object, System.Int32>(Model.Media.ImageURL
            
            #line default
            #line hidden
, 376), false)
);

// title repeats the same URL under the same null rule, so value and title are either both present
// or both absent.
WriteAttribute("title", Tuple.Create(" title=\"", 398), Tuple.Create("\"", 427)
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
                                                                                                                          , Tuple.Create(Tuple.Create("", 406), Tuple.Create<System.Object, System.Int32>(Model.Media.ImageURL
            
            #line default
            #line hidden
, 406), false)
);

// The drop-down is written right after the hidden input inside the same container, so both
// settings sit under the upload label.
WriteLiteral(" />\r\n    <select");

WriteLiteral(" class=\"heatmap-upload-category imageSelectSelector h-imageSelectedUrl imageSelec" +
"tedUrl\"");

WriteLiteral(" data-name=\"ImageSelectedUrl\"");

WriteLiteral(" value=\"image\"");

WriteLiteral(">\r\n        <option");

// The list has a single option, image, so that option is the one selected on first render.
WriteLiteral(" value=\"image\"");

WriteLiteral(">");

            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapSelectorEditor.cshtml"
                                     Write(Resources.Labels.Image);

WriteLiteral("</option>\r\n    </select>\r\n</div>\r\n\r\n<div");

// The preview sits in its own container after the upload controls, and the marker classes let
// client code locate the map box and its image.
WriteLiteral(" class=\"image-map-container v-imageMapContainer\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"image-map v-imageMap\"");

WriteLiteral(">\r\n        <img");

WriteLiteral(" class=\"v-imageMapImage\"");

// The inline style fixes the preview at 230 by 140 pixels, so any picture shown in it is scaled to
// that box whatever its own proportions.
WriteLiteral(" style=\"width:230px;height:140px;\"");

WriteLiteral(" src=\"\"");

WriteLiteral(" />\r\n       \r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
