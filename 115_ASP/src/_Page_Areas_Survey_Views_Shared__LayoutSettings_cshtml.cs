/*
 * Wraps survey settings pages in a single POST form and nests itself inside the site's main
 * _Layout. Each of its three sections re-emits the child view's section of the same name, and the
 * styles and scripts sections append the settings bundles after it, so the child's content passes
 * through to the outer layout. The body writes a header with Cancel and Save buttons that both
 * start disabled, then the survey id helper output, then the child view via RenderBody, all inside
 * the form. Model is dynamic, so members such as IsReadonly are bound only at run time.
 */
namespace ASP
{
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System;

    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"

    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"

    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"

    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"

    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web;

    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.Helpers;

    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.Mvc;

    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.Mvc.Ajax;

    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.Mvc.Html;

    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.Routing;

    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.Security;

    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.UI;

    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
using System.Web.WebPages;

    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Web.Optimization;

    #line hidden

    /// <summary>
    /// Typed as dynamic, so any model type compiles against this layout. Member access on Model is
    /// checked only when the line runs.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Shared__LayoutSettings_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        #line hidden

        public _Page_Areas_Survey_Views_Shared__LayoutSettings_cshtml()
        {
        }

        /// <summary>
        /// Returns the running HttpApplication cast to global_asax; an application object of any
        /// other type makes the cast throw.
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
            // Setting a layout here nests this page: the outer _Layout renders the sections
            // defined below and uses this page's output as its body.
            this.Layout = "~/Views/Shared/_Layout.cshtml";		

            // GetRequiredString throws InvalidOperationException when the route data has no value
            // for the key, so this page fails on any route that lacks an action or a controller
            // value.
            var action = this.ViewContext.RouteData.GetRequiredString("action");
            var controller = this.ViewContext.RouteData.GetRequiredString("controller");

            WriteLiteral("\r\n\r\n");


            // RenderSection with required: false returns nothing when the child view defines no
            // meta section, so child views may leave it out. Defining meta here again is what lets
            // a child's meta content reach the outer layout.
            DefineSection("meta", () => {


                WriteLiteral("\r\n");


                WriteLiteral("    ");


                Write(RenderSection("meta", required: false));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


            }
            );

            WriteLiteral("\r\n");

            // Child styles are written before the settings stylesheet bundle, so under the CSS
            // cascade the settings rules win over child rules of equal specificity.
            DefineSection("styles", () => {


                WriteLiteral("\r\n");


                WriteLiteral("    ");


                Write(RenderSection("styles", required: false));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


                WriteLiteral("    ");


                
                #line 17 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
              Write(Styles.Render("~/Content/Style/Survey/Settings/css"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


            }
            );

            WriteLiteral("\r\n");

            // Child scripts come first, then the surveyMenu bundle, then the settings bundle, in
            // that order.
            DefineSection("scripts", () => {


                WriteLiteral("\r\n");


                WriteLiteral("    ");


                Write(RenderSection("scripts", required: false));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


                WriteLiteral("    ");


                
                #line 22 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
              Write(Scripts.Render("~/bundles/survey/surveyMenu"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


                WriteLiteral("    ");


                
                #line 23 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
              Write(Scripts.Render("~/bundles/survey/settings"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");


            }
            );

            WriteLiteral("\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
   // BeginForm with null action and controller names posts back to the current route's action and
   // controller. Disposing it at the end of the using block writes the closing form tag, so the
   // header, the toolbar and the child body all sit inside one form.
   using (Html.BeginForm(null, null, FormMethod.Post, new { @class = "validate-save", autocomplete = "off" }))
{

            
            #line default
            #line hidden
            WriteLiteral("    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");


                Write(Html.Partial("_MainHeader"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"button\"");

// Both toolbar buttons are written with disabled="disabled", and no server code in this page
// removes that attribute.
WriteLiteral(" class=\"link-button h-reloadFormButton button-cancel\"");

WriteLiteral(" disabled=\"disabled\"");

WriteAttribute("value", Tuple.Create(" value=\"", 875), Tuple.Create("\"", 907)
, Tuple.Create(Tuple.Create("", 883), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Cancel
, 883), false)
);

WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

WriteLiteral(" disabled=\"disabled\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1013), Tuple.Create("\"", 1043)
, Tuple.Create(Tuple.Create("", 1021), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
, 1021), false)
);

WriteLiteral(" ");


// Writes whatever the helper returns for Model.IsReadonly into the Save input tag. Because Model
// is dynamic, a model without IsReadonly raises a runtime binder exception here, and a null Model
// throws as well.
Write(SecurityHelper.OutputDisabledHtmlIf(Model.IsReadonly));

                
                #line default
                #line hidden
                WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");


                // The helper's output is written inside the form and ahead of the child view's
                // body.
                Write(Html.CurrentItemId("SurveyId"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n\r\n");

WriteLiteral("        ");


                // RenderBody inserts the child view's output at this point; a layout that never
                // calls it makes every page using it fail.
                Write(RenderBody());

                
                #line default
                #line hidden
                WriteLiteral("        \r\n    </div>\r\n");


            
            #line 44 "..\..\Areas\Survey\Views\Shared\_LayoutSettings.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
