/*
 * Renders the quotas page for a QuotasModel. It first fills two sections: "styles" gets a
 * stylesheet bundle, and "scripts" gets a script bundle plus inline JavaScript objects that hold
 * localized labels and delete-confirmation texts. It then writes the body: hidden inputs that
 * carry the model's flags, a toolbar whose menu items depend on two permission flags, a header
 * message chosen by the synchronization and activity state, an editable objective and summary
 * counts. The body ends with an empty quotas-table container. Classes prefixed "h-" and "v-" are
 * hooks that client script looks up, so renaming one in markup breaks the matching lookup.
 */
#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Survey;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API.Enums;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Resources;
    
    #line 1 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    using Evsano.Resources;
    
    /// <summary>
    /// A strongly typed page, so Model is a QuotasModel, and every value below comes from it or
    /// from the resource classes.
    /// </summary>
    public class _Page_Areas_Survey_Views_Quotas_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuotasModel>
    {
        public _Page_Areas_Survey_Views_Quotas_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax. A standard cast throws
        /// InvalidCastException if that object is some other type, and returns null if it is null.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole response in document order. The two DefineSection calls only register
        /// delegates. The layout runs each one where it renders that section, so their output lands
        /// at that spot, not at this point in the body.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");


  
    // Contributes the page's stylesheet bundle to the layout's "styles" section.
    DefineSection("styles", () => {
WriteLiteral("\r\n");


WriteLiteral("    ");

            
            #line 5 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
      // Styles.Render emits link tags for the bundle path: a single link when bundling
      // optimizations are on, one per file otherwise.
      Write(Styles.Render("~/Content/Style/Survey/Quotas/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

    }
);

WriteLiteral("\r\n");

    // Everything in this delegate goes into the layout's "scripts" section. That includes the
    // bundle, the resource objects and the enum details, in that order.
    DefineSection("scripts", () => {
WriteLiteral("\r\n");


WriteLiteral("    ");

            
            #line 8 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
      // Browsers run scripts in document order. Any bundle code that runs right at load sees the
      // inline objects below as undefined; only code that runs later can read them.
      Write(Scripts.Render("~/bundles/survey/quotas"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("    <script");

WriteLiteral(" type=\"text/javascript\"");

// Builds the global "resources" object. Its keys are fixed names and its values are localized
// labels. Html.Raw writes each label without HTML encoding, so characters such as & appear in the
// JavaScript string as written rather than as entities.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 13 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
               Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Position\": \"");

            
            #line 14 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Position));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Criterion\": \"");

            
            #line 15 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.Criterion));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 16 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Label\": \"");

            
            #line 17 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Label));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Objective\": \"");

            
            #line 18 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                     // The key "Objective" is filled from Labels.Quota, not from a label named
                     // Objective. Renaming either side must keep this pairing.
                     Write(Html.Raw(Resources.Labels.Quota));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unused\": \"");

            
            #line 19 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Unused));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Online\": \"");

            
            #line 20 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Online));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");

            
            #line 21 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.Completed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ToDo\": \"");

            
            #line 22 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.ToDo));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Achievement\": \"");

            
            #line 23 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.Achievement));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StatusOpen\": \"");

            
            #line 24 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                       // The three Status* values come from the Types resource class. The Open,
                       // HalfOpen and Close values further down come from Labels, so the two
                       // groups are separate strings even where the words look alike.
                       Write(Html.Raw(Resources.Types.QuotaStatusOpen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StatusHalfOpen\": \"");

            
            #line 25 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                           Write(Html.Raw(Resources.Types.QuotaStatusHalfOpen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StatusClosed\": \"");

            
            #line 26 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                         Write(Html.Raw(Resources.Types.QuotaStatusClosed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Open\": \"");

            
            #line 27 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Open));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"HalfOpen\": \"");

            
            #line 28 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.HalfOpen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Close\": \"");

            
            #line 29 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Close));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 30 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 31 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifyObjective\": \"");

            
            #line 32 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                             // The key "ModifyObjective" reads Labels.ModifyQuota. The pencil
                             // icon's tooltip further down uses Labels.ModifyObjective instead.
                             Write(Html.Raw(Resources.Labels.ModifyQuota));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"InsertStratumAbove\": \"");

            
            #line 33 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                              Write(Html.Raw(Resources.Labels.InsertStratumAbove));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"InsertStratumBelow\": \"");

            
            #line 34 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                              Write(Html.Raw(Resources.Labels.InsertStratumBelow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllStrata\": \"");

            
            #line 35 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.AllStrata));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchStrata\": \"");

            
            #line 36 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.SearchStrata));

            
            #line default
            #line hidden
// Starts confirmDeleteStrataResources with four keys: Title, Message, CheckBoxText and
// ConfirmButton. Unlike the labels above, these values go through Write, which HTML-encodes them,
// so an & arrives in the JavaScript string as &amp;.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteStrataResources = {\r\n            \"Title\"" +
": \"");

            
            #line 40 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
            Write(Resources.Titles.DeleteStrata);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 41 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
              Write(Resources.BlockTexts.DeleteStrata);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 42 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                Write(Resources.InlineTexts.DeleteStrataConfirmation);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 43 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                 Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
// confirmDeleteAllStrataResources has the same four keys, filled from the DeleteAllStrata texts,
// so client code can treat both dialogs alike.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteAllStrataResources = {\r\n            \"" +
"Title\": \"");

            
            #line 46 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
            Write(Resources.Titles.DeleteAllStrata);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 47 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
              Write(Resources.BlockTexts.DeleteAllStrata);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 48 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                Write(Resources.InlineTexts.DeleteAllStrataConfirmation);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 49 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                 // Both confirmation objects use the same Labels.Delete text for their
                 // ConfirmButton.
                 Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");


WriteLiteral("    ");


            
            #line 52 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
        // Writes whatever this helper returns for the QuotaStatus enum, inside the scripts section
        // and after the resource objects.
        Write(Html.RenderJavascriptEnumDetails<Evsano.API.Enums.QuotaStatus>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

    }
    );

WriteLiteral("\r\n");


// Root element of the page body. The v-quotas class is one of the hooks the page exposes to
// script.
WriteLiteral("<div");

WriteLiteral(" class=\"quotas v-quotas\"");

WriteLiteral(">\r\n");


WriteLiteral("    ");


            
            #line 57 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
// HiddenFor writes a hidden input named after the property, holding its current value. Booleans
// come out as "True" or "False", so script can read these four flags without another request.
Write(Html.HiddenFor(x => x.Active));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 58 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
Write(Html.HiddenFor(x => x.InPercent));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 59 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
// The permission flags also decide on the server which toolbar and objective markup is written.
// These hidden copies only tell the client the same values.
Write(Html.HiddenFor(x => x.CanModifyQuotas));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 60 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
Write(Html.HiddenFor(x => x.CanModifyQuotaDefinitions));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");


WriteLiteral("        ");


            
            #line 62 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
     // Html.Partial with only a name renders "_MainHeader" with this page's model and view data.
     Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"outdated-strata-panel v-outdatedStrataPanel\"");

// The outdated-strata panel gets display:inline-block when OutdatedStrata is above 0 and
// display:none otherwise. For example, 3 shows "3" followed by the label, and 0 hides it. The
// panel is written in both cases, so its v- hooks always exist.
WriteAttribute("style", Tuple.Create(" style=\"", 3025), Tuple.Create("\"", 3094)
, Tuple.Create(Tuple.Create("", 3033), Tuple.Create("display:", 3033), true)
, Tuple.Create(Tuple.Create("", 3041), Tuple.Create<System.Object, System.Int32>((Model.OutdatedStrata > 0 ? "inline-block" : "none")
, 3041), false)
);

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-outdatedStrataCount\"");

WriteLiteral(">");


            
            #line 65 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                                         // The count goes through Write, so it is HTML-encoded
                                         // like the labels around it.
                                         Write(Model.OutdatedStrata);

            
            #line default
            #line hidden
WriteLiteral("</span> ");


            
            #line 65 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                                                            Write(Resources.Labels.OutdatedStrata);

            
            #line default
            #line hidden
// href="#" keeps the browser on the page. The recalculation is bound through the
// h-calculateCounters class, not through a URL.
WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"h-calculateCounters link-button\"");

WriteLiteral(">");


            
            #line 65 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                                                                                                                         Write(Resources.Labels.CalculateCounters);

            
            #line default
            #line hidden
WriteLiteral("</a>                \r\n            </span>\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container button-group-actions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button dropdown-toggle\"");

WriteLiteral(">");


            
            #line 68 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                                              Write(Resources.Labels.Actions);

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n");


            
            #line 70 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 70 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                     // Copy, delete-all, the divider and import appear only when both flags are
                     // true. With CanModifyQuotaDefinitions true but CanModifyQuotas false, the
                     // menu holds only export, a divider and the report link.
                     if (Model.CanModifyQuotaDefinitions && Model.CanModifyQuotas)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <li");

WriteLiteral(" class=\"h-copyStrata button-copyfrom\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");


                                                                                                           Write(Resources.InlineTexts.CopyStrata);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

WriteLiteral("                        <li");

WriteLiteral(" class=\"h-deleteAll\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");


                                                                         Write(Resources.Labels.DeleteAll);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

WriteLiteral("                        <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

WriteLiteral("                        <li");

WriteLiteral(" class=\"h-importQuotas button-import\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");


                                                                            Write(Resources.Labels.Import);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");


            
            #line 75 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                    }

            
            #line default
            #line hidden
// Export, the second divider and the report link are written for every user, outside the
// permission check.
WriteLiteral("                    <li");

WriteLiteral(" class=\"h-exportQuotas button-export\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");


                                                                        Write(Resources.Labels.Export);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n                    <li><a");

// With a single value, WriteAttribute leaves the href attribute out when QuotasReportUrl is null.
// Otherwise it writes the URL HTML-encoded.
WriteAttribute("href", Tuple.Create(" href=\"", 4292), Tuple.Create("\"", 4321)
            
            #line 79 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
, Tuple.Create(Tuple.Create("", 4299), Tuple.Create<System.Object, System.Int32>(Model.QuotasReportUrl
            
            #line default
            #line hidden
, 4299), false)
);

// target="_blank" opens the report in a new browsing context and leaves the quotas page in place.
WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");


                                                                                                             Write(Resources.Labels.ViewQuotasReport);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>\r\n");


            
            #line 82 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
              
                // The "New" dropdown needs only CanModifyQuotaDefinitions. This differs from the
                // copy/delete/import items above, which also need CanModifyQuotas.
                if (Model.CanModifyQuotaDefinitions)
                {

            
            #line default
            #line hidden
            
            #line 85 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
// Passes two options, Stratum and MultipleStrata, tagged h-addStratum and h-addMultipleStrata. It
// also passes Labels.New as the button text and a class string for the group. The markup itself
// comes from RenderButtonDropDown.
Write(Html.RenderButtonDropDown(new[] {new ButtonDropDownOptionModel(Resources.Labels.Stratum, new { @class = "h-addStratum" }),
                                                                  new ButtonDropDownOptionModel(Resources.Labels.MultipleStrata, new { @class = "h-addMultipleStrata" })}, Resources.Labels.New, "h-addStrataMenu button-group-new"));

            
            #line default
            #line hidden
            
            #line 86 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                }
            

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n        <div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n");


            
            #line 88 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
             // Synchronize is checked first. When it is true, only the synchronized message shows,
             // even if Active is false. When Synchronize is false and Active is true, this header
             // area stays empty.
             if (Model.Synchronize)
            {

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"synchronized-quotas-message\"");

WriteLiteral(">");


                                                                        Write(Resources.InlineTexts.QuotasSynchronized);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("<span");

WriteLiteral(" class=\"item-separator\"");

WriteLiteral("></span>\r\n");


            
            #line 90 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
            }
            else if (!Model.Active)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"page-warning-container v-inactiveQuotasMessage\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"service-stopped-message\"");

WriteLiteral(">");


                                                      Write(Resources.InlineTexts.QuotasInactive);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <a");

WriteLiteral(" href=\"#\"");

// The activation link works like the other actions: href="#" plus an h- class for script to bind
// to.
WriteLiteral(" class=\"h-activateQuotas link-button\"");

WriteLiteral(">");


                                                                         Write(Resources.InlineTexts.ClickToActivate);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                </div>\r\n");


            
            #line 96 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
            }
            

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"page-title quotasInfo\"");

WriteLiteral(">\r\n            <span>\r\n                <span>");


                         Write(Resources.Labels.Objective);

            
            #line default
            #line hidden
WriteLiteral(":</span>\r\n                <span");

WriteLiteral(" class=\"v-displayObjective display-objective\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"v-objectiveLabel\"");

WriteLiteral(">");


                                               // SurveyObjective is written twice: here as display
                                               // text and below as the textbox value. Both copies
                                               // are encoded, and a change on one side must be
                                               // mirrored on the other.
                                               Write(Model.SurveyObjective);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 104 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 104 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                     // Only the pencil icon depends on CanModifyQuotas. The edit span, its textbox
                     // and its cancel and confirm icons are written for every user, and nothing in
                     // this page hides either span.
                     if (Model.CanModifyQuotas)
                    {

            
            #line default
            #line hidden
            
            #line 106 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                   Write(Html.RenderIcon("pencil", "edit-objective-icon h-editObjective", Resources.Labels.ModifyObjective));

            
            #line default
            #line hidden
            
            #line 107 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </span>\r\n                <span");

WriteLiteral(" class=\"v-editObjective edit-objective\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" class=\"v-objectiveTextbox objective-textbox\"");

WriteLiteral(" type=\"text\"");

// The value attribute follows the same rule as the report link: it is left out when
// SurveyObjective is null and HTML-encoded otherwise.
WriteAttribute("value", Tuple.Create(" value=\"", 6303), Tuple.Create("\"", 6333)
, Tuple.Create(Tuple.Create("", 6311), Tuple.Create<System.Object, System.Int32>(Model.SurveyObjective, 6311), false)
);

WriteLiteral(" />\r\n");


WriteLiteral("                    ");


            
            #line 109 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
Write(Html.RenderIcon("close", "h-editObjectiveCancel", Resources.Labels.Cancel));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("                    ");


            
            #line 110 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
Write(Html.RenderIcon("check", "h-editObjectiveConfirm", Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </span>\r\n            </span>\r\n            <span>");

            
            #line 112 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
             Write(Resources.Labels.Completed);

            
            #line default
            #line hidden
WriteLiteral(": <span");

WriteLiteral(" class=\"v-completedSurveysCount\"");

WriteLiteral(">");


                                                                                 // Completed, unused and to-do counts are written as
                                                                                 // they stand in the model. This page does not
                                                                                 // compute or check them.
                                                                                 Write(Model.CompletedSurveys);

            
            #line default
            #line hidden
WriteLiteral("</span></span>\r\n            <span>");

            
            #line 113 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
             Write(Resources.Labels.Unused);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 113 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                                  Write(Model.UnusedSample);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span>");

            
            #line 114 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
             Write(Resources.Labels.ToDo);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 114 "..\..\Areas\Survey\Views\Quotas\Index.cshtml"
                        Write(Model.ToDo);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"h-quotasTable\"");

// The empty h-quotasTable div is the only container for the quotas table. The closing tags end
// main-content and the root quotas div.
WriteLiteral("></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
