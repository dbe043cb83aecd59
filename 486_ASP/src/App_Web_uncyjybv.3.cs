/*
 * Renders the editor markup for a TimeSlotModel's TimeSlotCounters collection. The output is a
 * table with localized Level and Maximum headings and one row per existing counter, followed by
 * the field's validation message and a div whose id carries the field name. After that comes a
 * block holding a single empty counter row, then an Add button. Execute writes all of this in one
 * pass, in document order, interleaving literal fragments with helper output. A separate factory
 * class supplies new instances of the page.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    
    #line 2 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed view page: Model and the lambda-based Html helpers below all refer to a TimeSlotModel.
    /// </summary>
    public class _Page_Areas_Project_Views_CallBacks_Controls__TimeSlotsEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TimeSlotModel>
    {
        public _Page_Areas_Project_Views_CallBacks_Controls__TimeSlotsEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application instance to global_asax; an explicit cast like
        /// this throws InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Each WriteLiteral and Write call appends to the response in sequence, so reordering
        /// calls reorders the emitted HTML and can break tag nesting.
        /// </summary>
        public override void Execute()
        {

WriteLiteral("<div");

WriteLiteral(" class=\"dynamic-editor v-dynamicEditor v-conditionControl\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" class=\"dataTable timeslotscounter-table v-dynamicEditorTable\"");

WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n                <th>#</th>\r\n                <th>");

            
            #line 8 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
               Write(Resources.Labels.Level);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th>");

            
            #line 9 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
               Write(Resources.Labels.Maximum);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody");

WriteLiteral(" class=\"v-dynamicTableBody v-itemsContainer\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 13 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
       // The anonymous object is passed as additional view data, so the collection's editor
       // template sees isOneItem set to false.
       Write(Html.EditorFor(m => m.TimeSlotCounters, new {isOneItem = false}));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </tbody>\r\n    </table>\r\n    <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 16 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
                   // Emits any model-state error recorded under the TimeSlotCounters field, or
                   // empty content if there is none.
                   Write(Html.ValidationMessageFor(m => m.TimeSlotCounters));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n    <div");

// Writes an id attribute whose value is the form field name for TimeSlotCounters. The false flag
// marks that value as non-literal, so it goes through the encoding Write path.
WriteAttribute("id", Tuple.Create(" id=\"", 664), Tuple.Create("\"", 707)
, Tuple.Create(Tuple.Create("", 669), Tuple.Create<System.Object, System.Int32>(Html.NameFor(m => m.TimeSlotCounters)
, 669), false)
);

WriteLiteral(" class=\"editorControlName\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" class=\"new-item v-newItems\"");

WriteLiteral(">\r\n        <table>\r\n            <tbody");

WriteLiteral(" class=\"v-newItemBody\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
                // RenderPartial writes straight to the output rather than returning markup, so it
                // is not wrapped in Write. It renders one blank counter row and needs a non-null
                // Model.
                Html.RenderPartial("EditorTemplates/TimeSlotCounterModel", Model.GetEmptyTimeSlotsCounterTemplate());

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n\r\n    <span");

WriteLiteral(" class=\"button primary add-row v-addRow button-add\"");

WriteLiteral(">");

            
            #line 25 "..\..\Areas\Project\Views\CallBacks\Controls\_TimeSlotsEditor.cshtml"
                                                            Write(Resources.Labels.Add);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n</div>\r\n");

        }
    }
}
namespace __ASP
{
    using System;
    
    /// <summary>
    /// The private constructor prevents instances; the class only exposes a static creation method.
    /// </summary>
    internal class FastObjectFactory_app_web_uncyjybv
    {
        private FastObjectFactory_app_web_uncyjybv()
        {
        }
        /// <summary>
        /// Returns a fresh page object on each call, so no state is shared between renders.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_CallBacks_Controls__TimeSlotsEditor_cshtml()
        {
            return new ASP._Page_Areas_Project_Views_CallBacks_Controls__TimeSlotsEditor_cshtml();
        }
    }
}
#pragma warning restore 1591
