/*
 * Renders the diagnostics error-log page as an ASP.NET MVC Razor view. The page class builds its
 * body and a separate "scripts" section through Execute. The scripts section loads a script bundle
 * and writes a JavaScript object named resources, filled with localized label strings. The body
 * holds a shared header partial and an empty table container. The view's model type is object, and
 * Execute never reads the model.
 */
namespace ASP
{
    #line 2 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Dynamic;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 30 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 31 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 32 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.ComponentModel;
    
    #line default
    #line hidden
    
    #line 33 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 34 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Diagnostics.CodeAnalysis;
    
    #line default
    #line hidden
    
    #line 35 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Diagnostics.CodeAnalysis;
    
    #line default
    #line hidden
    
    #line 36 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Diagnostics.CodeAnalysis;
    
    #line default
    #line hidden
    
    #line 37 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Diagnostics.CodeAnalysis;
    
    #line default
    #line hidden
    
    #line 38 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 39 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 40 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 41 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 42 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Configuration;
    
    #line default
    #line hidden
    
    #line 43 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Hosting;
    
    #line default
    #line hidden
    
    #line 44 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 45 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 46 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 47 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 48 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.SessionState;
    
    #line default
    #line hidden
    
    #line 49 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using Microsoft.Win32;
    
    #line default
    #line hidden
    
    #line 50 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 51 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 52 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 53 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 54 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 55 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 56 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 57 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 58 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 59 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 60 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 61 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 62 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 63 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 64 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 65 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 66 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Dynamic;
    
    #line default
    #line hidden
    
    #line 67 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 68 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 69 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 70 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 71 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 72 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 73 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 74 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 75 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    
    #line default
    #line hidden
    
    #line 76 "..\..\Views\Diagnostics\ErrorsLogs.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls.WebParts;
    
    
    ///<summary>
    ///_Page_Areas_Project_Views_Diagnostics_ErrorsLogs_cshtml
    ///</summary>
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Diagnostics/ErrorsLogs.cshtml")]
    public class _Page_Areas_Project_Views_Diagnostics_ErrorsLogs_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        /// <summary>
        /// The constructor does nothing. All output is produced later, when the MVC view engine
        /// calls Execute.
        /// </summary>
        public _Page_Areas_Project_Views_Diagnostics_ErrorsLogs_cshtml()
        {
        }
        /// <summary>
        /// Gives typed access to the running HttpApplication by casting the context's
        /// ApplicationInstance to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // A C# cast throws InvalidCastException when the application object is of some
                // other type. A null application instance passes through as null. So any caller
                // must run where the application class is global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page in one pass. The section registration comes first and the body markup
        /// follows. WriteLiteral sends its text unchanged. Write HTML-encodes its argument unless
        /// the argument is an IHtmlString. Scripts.Render, Html.Raw and Html.Partial all return
        /// IHtmlString, so this page encodes none of its output.
        /// </summary>
        public override void Execute()
        {
            
            #line 3 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Writes the line break that stands between the view's header lines and the first markup.
WriteLiteral("\r\n");
            
            #line 5 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Registers the "scripts" section rather than writing it in place. The lambda runs only when the
// layout renders a section by that name, so its output lands wherever the layout puts it. MVC
// raises an error when a defined section is never rendered by the layout. Renaming the section
// therefore also means changing the layout.
DefineSection("scripts", () => {

// Leading whitespace inside the section. It only affects the formatting of the emitted HTML.
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 6 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Emits the script tags for the "~/bundles/project/diagnostics" bundle. With bundle optimization
// off, each file gets its own tag. With it on, a single tag points at the combined, minified
// bundle. The bundle tags come before the inline script below.
Write(Scripts.Render("~/bundles/project/diagnostics"));

            
            #line default
            #line hidden
// Opens the inline script element that holds the label table. Its attributes are written as
// separate literals, one after another.
WriteLiteral("\r\n\r\n    <script");

// Marks the element as JavaScript, so its body is parsed as script.
WriteLiteral(" type=\"text/javascript\"");

// Starts the resources object literal and its first key, ServerName. Each label value that follows
// sits between double quotes that the literals supply.
WriteLiteral(">\r\n        var resources = {\r\n            \"ServerName\": \"");

            
            #line 9 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Html.Raw writes the label with no HTML encoding, so characters such as & or < reach the script
// exactly as stored. The label text has to be valid inside a double-quoted JavaScript string. A
// double quote, backslash or line break in a label would end or break the string literal.
Write(Html.Raw(Resources.Labels.ServerName));

            
            #line default
            #line hidden
// Closes the previous value with a quote, a comma and a line break, then opens the next key. For
// example, if ErrorCode's label were "Code", this pair would come out as "ErrorCode": "Code",.
WriteLiteral("\",\r\n            \"ErrorCode\": \"");

            
            #line 10 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Same pattern as ServerName: the localized ErrorCode label, unencoded, inside the quoted value.
Write(Html.Raw(Resources.Labels.ErrorCode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ErrorLabel\": \"");

            
            #line 11 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized ErrorLabel text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.ErrorLabel));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Date\": \"");

            
            #line 12 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized Date text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.Date));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Description\": \"");

            
            #line 13 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized Description text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.Description));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Today\": \"");

            
            #line 14 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized Today text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.Today));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisWeek\": \"");

            
            #line 15 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized ThisWeek text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.ThisWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisMonth\": \"");

            
            #line 16 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized ThisMonth text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.ThisMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Custom\": \"");

            
            #line 17 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized Custom text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.Custom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized From text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized To text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllLogs\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// Localized AllLogs text, written raw into its quoted value.
Write(Html.Raw(Resources.Labels.AllLogs));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchLogs\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
// SearchLogs is the last entry written into the object.
Write(Html.Raw(Resources.Labels.SearchLogs));

            
            #line default
            #line hidden
// Closes the final value with a quote and no comma, then ends the object and the script element. A
// key added after SearchLogs needs a comma placed before it, and this closing literal must stay
// the last piece.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

// Body markup starts here, after the section registration. It is written at this point in the
// page, not at the layout's section slot.
WriteLiteral("\r\n<div");

// The outer wrapper for the whole error-log view.
WriteLiteral(" class=\"v-errorLogs\"");

WriteLiteral(">\r\n    <div");

// The header container. It holds only the shared header partial.
WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 27 "..\..\Areas\Project\Views\Diagnostics\ErrorsLogs.cshtml"
   // Renders the "_MainHeader" partial view, using the current view data, to a string. Because
   // that string is an IHtmlString, Write inserts it without encoding it again. If MVC cannot find
   // a partial by that name, rendering stops with an exception.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

// The content area below the header.
WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

// Wraps the table host element.
WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

// This page writes the h-errorLogs-table element with no content. It ends the body by closing the
// table host, the table container, the content area and the outer wrapper in reverse order of
// opening.
WriteLiteral(" class=\"h-errorLogs-table\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
