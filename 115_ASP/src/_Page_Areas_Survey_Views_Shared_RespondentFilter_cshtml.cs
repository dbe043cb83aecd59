/*
 * Renders the respondent filter as a dialog page inside the _LayoutDialog layout, typed to
 * RespondentFilterModel. Execute sets the layout, registers a scripts section and a styles section
 * for that layout, and then writes the dialog body. The body's content area is filled by the
 * _RespondentFilter child action of the Shared controller, which receives the survey id, the
 * distributions flag and the current filter string. Confirm has no server handler in this page: a
 * delegated click handler in the scripts section asks the client-side respondentFilter object for
 * the filter, hands a valid one to the parent window's SetRespondentFilter and closes the dialog.
 * Cancel only closes the dialog.
 */
namespace ASP
{
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System;

    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web;

    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Helpers;

    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Mvc;

    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Mvc.Ajax;

    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Mvc.Html;

    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Routing;

    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Security;

    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.UI;

    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.WebPages;

    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using System.Web.Mvc;

    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using A4Survey.Helpers;

    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using A4Survey.Models;

    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using A4Survey.StateManagement;

    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"

    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using A4Survey.Helpers;

    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using Evsano.API;

    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
using A4Survey.Areas.Survey.Models;

    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Web.Optimization;

    #line hidden

    /// <summary>
    /// Model is the RespondentFilterModel passed in by the controller. Only SurveyId,
    /// ForDistributions, RespondentFilter, ExcludeEmptyEmails and ExcludeEmptyPhones are read, and
    /// a null Model throws on the first of these reads.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Shared_RespondentFilter_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.RespondentFilterModel>
    {
        #line hidden

        public _Page_Areas_Survey_Views_Shared_RespondentFilter_cshtml()
        {
        }

        /// <summary>
        /// Casts the running HttpApplication to global_asax. The cast throws InvalidCastException
        /// if the application object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The layout path is only stored here. The layout runs after Execute returns and emits
            // the sections defined below where it calls RenderSection with the same names, so a
            // section name the layout never renders makes the page fail.
            this.Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";


            WriteLiteral("\r\n\r\n");

            // The lambda is not run at this point in Execute; it runs when the layout renders the
            // scripts section. It writes the respondentFilter bundle first and the inline script
            // after it, so the bundle's script tags precede the code that calls
            // respondentFilter.getFilter.
            DefineSection("scripts", () => {


                WriteLiteral("\r\n");


                WriteLiteral("    ");


                
                #line 4 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
Write(Scripts.Render("~/bundles/home/respondentFilter"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"AllUsers\": \"");


                
                #line 8 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                     // The resources object maps fixed keys to localized texts, each placed inside
                     // a double-quoted JavaScript string. Html.Raw skips HTML encoding, so
                     // characters such as & or apostrophes reach the script as typed rather than
                     // as entity codes.
                     Write(Html.Raw(Resources.Labels.AllUsers));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Days\": \"");


                
                #line 9 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                 Write(Html.Raw(Resources.Labels.Days));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Hours\": \"");


                
                #line 10 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                  Write(Html.Raw(Resources.Labels.HoursPlu));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"StartedSurveyDays\": \"");


                
                #line 11 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                             Write(Html.Raw(Resources.Titles.StartedSurveyFilterDay));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"StartedSurveyHours\": \"");


                
                #line 12 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                              Write(Html.Raw(Resources.Titles.StartedSurveyFilterHour));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"TerminatedSurveyDays\": \"");


                
                #line 13 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                                Write(Html.Raw(Resources.Titles.TerminatedSurveyFilterDay));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"TerminatedSurveyHours\": \"");


                
                #line 14 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                                 Write(Html.Raw(Resources.Titles.TerminatedSurveyFilterHour));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"EmailSentDays\": \"");


                
                #line 15 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                           Write(Html.Raw(Resources.Titles.EmailSentFilterDay));

                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"EmailSentHours\": \"");


                
                #line 16 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                            Write(Html.Raw(Resources.Titles.EmailSentFilterHour));

                
                #line default
                #line hidden
                // Passes four arguments to getFilter: the callback, the literal true, the e-mails
                // flag and the phones flag. The callback acts only when filter.IsValid is truthy,
                // so an invalid filter leaves the dialog open and the parent unchanged. The
                // handler is delegated from .modernEditor, so it works only while the confirm
                // button stays inside the div with that class written below.
                WriteLiteral("\"\r\n        };\r\n\r\n        $(document).ready(function () {\r\n            $(\".modernEd" +
"itor\").on(\"click\", \".v-confirmButton\", function () {\r\n                respondentFi" +
"lter.getFilter(function (filter) {\r\n                    if (filter.IsValid) {\r" +
"\n                        a4.parent().SetRespondentFilter(filter);\r\n         " +
"               modalDialog.close();\r\n                    }\r\n                }, " +
"true, ");


                
                #line 25 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                                  // Boolean.ToString gives "True" or "False", and ToLower turns
                                  // these into the JavaScript literals true and false. For
                                  // example, ExcludeEmptyEmails = true becomes "True" and then
                                  // true as the third argument; without ToLower the script would
                                  // name an undefined identifier True.
                                  Write(Model.ExcludeEmptyEmails.ToString().ToLower());

                
                #line default
                #line hidden
                WriteLiteral(", ");


                
                #line 25 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
                                                                               // Same conversion for ExcludeEmptyPhones, which
                                                                               // becomes the fourth argument of getFilter.
                                                                               Write(Model.ExcludeEmptyPhones.ToString().ToLower());

                
                #line default
                #line hidden
                WriteLiteral(");\r\n            });\r\n        });\r\n    </script>\r\n");


            }
            );

            WriteLiteral("\r\n");

            // Like scripts, this lambda runs only when the layout renders the styles section, and
            // it adds only the Fancybox stylesheet bundle.
            DefineSection("styles", () => {


                WriteLiteral("\r\n");


                WriteLiteral("    ");


                
                #line 32 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
               Write(Styles.Render("~/Content/Style/Fancybox/css"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


            }
            );

            // Dialog markup written directly by Execute, after both sections are registered; this
            // output is what the layout places at its RenderBody call.
            WriteLiteral("\r\n<div");

WriteLiteral(" class=\"modernEditor compact\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


                                           // Write HTML-encodes the title text, unlike the
                                           // Html.Raw labels inside the script.
                                           Write(Resources.Titles.RespondentFilter);

                
                #line default
                #line hidden
                WriteLiteral("</div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");


                
                #line 37 "..\..\Areas\Survey\Views\Shared\RespondentFilter.cshtml"
        // RenderAction runs the _RespondentFilter action during this render and writes its output
        // straight to the response, which is why it is a statement and not wrapped in Write. The
        // anonymous object's property names become route values, so they must keep matching the
        // action's parameter names surveyId, forDistributions and respFilterStr for model binding
        // to fill them.
        Html.RenderAction("_RespondentFilter", "Shared", new { surveyId = Model.SurveyId, forDistributions = Model.ForDistributions, respFilterStr = Model.RespondentFilter});

        
                
                #line default
                #line hidden
                WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

// The v-confirmButton class is the selector the script section's click handler listens for, so
// removing it disconnects Confirm from the filter logic.
WriteLiteral(" class=\"button primary v-confirmButton button-confirm\"");

// Writes the value attribute with the localized Confirm label as its text.
WriteAttribute("value", Tuple.Create(" value=\"", 2104), Tuple.Create("\"", 2137)
, Tuple.Create(Tuple.Create("", 2112), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
, 2112), false)
);

WriteLiteral(" />\r\n        <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// Cancel closes the dialog without reading the filter, so SetRespondentFilter is not called and
// the parent keeps its previous filter.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");


                                                                                  Write(Resources.Labels.Cancel);

                
                #line default
                #line hidden
                WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n");


        }
    }
}
#pragma warning restore 1591
