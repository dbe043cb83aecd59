/*
 * Three view pages render pieces of an HTML help page for a web API, each writing fixed markup
 * with WriteLiteral and model values with Write or WriteAttribute. The first page opens a
 * collapsible resource section, with its heading and option links, only when the model says the
 * section has changed. It also closes the previous section's lists before opening a new one. The
 * other two pages each render one complete section: one lists custom types and the other lists
 * result codes, with one list item per entry in the model's collection. Each page exposes the
 * running application object cast to global_asax.
 */
namespace ASP {
    using CommandCenter.WebAPI.Models;
    using CommandCenter.WebAPI.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    /// <summary>
    /// Renders the boundary between help sections, driven by the model's current and last section
    /// names rather than by any collection.
    /// </summary>
    public class _Page_Views_Home_HelpBeginEndSection_cshtml : System.Web.Mvc.WebViewPage<CommandCenter.WebAPI.Models.HelpStartSection> {
        
        public _Page_Views_Home_HelpBeginEndSection_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax; this throws InvalidCastException
        /// if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Emits markup only when the section changes, so a caller can render this page before
        /// every entry and get one heading per run of equal section names. For example, the
        /// sequence "Users", "Users", "Orders" with LastSection tracking the previous value gives
        /// an opening for "Users", whitespace only, then a close and an opening for "Orders".
        /// </summary>
        public override void Execute() {
            // String != compares by value, so two equal names with different references still
            // count as the same section; a null Model throws here before anything is written.
            if ((this.Model.CurrentSection != this.Model.LastSection)) {
                // An empty LastSection marks the first section, which has no open lists to close;
                // a null LastSection is not equal to "" and would still write the closing tags.
                if ((this.Model.LastSection != "")) {
                    WriteLiteral("        ");
                    
                    // Closes the endpoints list and the resource item left open by the previous
                    // section's heading.
                    WriteLiteral("</ul></li>\r\n");
                    
                }
                WriteLiteral("     ");
                
                WriteLiteral("<li class=\"active resource\">\r\n");
                
                WriteLiteral("        <div");
                
                WriteLiteral(" class=\"heading\"");
                
                WriteLiteral(">\r\n            <h2>\r\n                <a");
                
                WriteLiteral(" class=\"toggleMain\"");
                
                WriteLiteral(">");
                
                // Write HTML-encodes the title, so markup characters in the section name appear as
                // text rather than tags.
                Write(this.Model.CurrentSectionTitled);
                
                WriteLiteral("</a>\r\n            </h2>\r\n            <ul");
                
                WriteLiteral(" class=\"options\"");
                
                WriteLiteral(">\r\n                <li><a");
                
                WriteLiteral(" class=\"toggle\"");
                
                WriteLiteral(">Show/Hide</a></li>\r\n                <li><a");
                
                WriteLiteral(" class=\"list\"");
                
                WriteLiteral(">List Operations</a></li>\r\n                <li><a");
                
                WriteLiteral(" class=\"expand\"");
                
                WriteLiteral(">Expand Operations</a></li>\r\n            </ul>\r\n        </div>\r\n");
                
                WriteLiteral("        ");
                
                // The endpoints list and its enclosing item are left open here so that markup
                // rendered afterwards becomes part of this section; a later section change closes
                // them.
                WriteLiteral("<ul class=\"endpoints\">\r\n");
                
            }
            // Written on every call, whether or not the section changed.
            WriteLiteral("              \r\n     \r\n");
        }
    }
}
namespace ASP {
    using CommandCenter.WebAPI.Models;
    using CommandCenter.WebAPI.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    /// <summary>
    /// Renders a single "Custom Types" resource section with one entry for each item in the model's
    /// Types collection.
    /// </summary>
    public class _Page_Views_Home_HelpCustomTypes_cshtml : System.Web.Mvc.WebViewPage<CommandCenter.WebAPI.Models.HelpCustomTypes> {
        
        public _Page_Views_Home_HelpCustomTypes_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The outer heading and Show/Hide link wrap a list whose entries are produced by the loop
        /// below; an empty Types collection leaves the list with no items, and a null one throws
        /// when the loop starts.
        /// </summary>
        public override void Execute() {
            WriteLiteral("  ");
            
            WriteLiteral("<div");
            
            WriteLiteral(" style=\"line-height: 10px;\"");
            
            WriteLiteral(">&nbsp;</div>\r\n\r\n<ul");
            
            WriteLiteral(" class=\"resources\"");
            
            WriteLiteral(">\r\n    <li");
            
            WriteLiteral(" class=\"active resource\"");
            
            WriteLiteral(">\r\n        <div");
            
            WriteLiteral(" class=\"heading\"");
            
            WriteLiteral(">\r\n            <h2>\r\n                <a");
            
            WriteLiteral(" class=\"toggleContent\"");
            
            WriteLiteral(">Custom Types</a>\r\n            </h2>\r\n            <ul");
            
            WriteLiteral(" class=\"options\"");
            
            WriteLiteral(">\r\n                <li><a");
            
            WriteLiteral(" class=\"toggleContent\"");
            
            WriteLiteral(">Show/Hide</a></li>\r\n            </ul>\r\n        </div>\r\n        <ul");
            
            // The "hidden" class is written unconditionally, so the list always starts out with
            // that class and only markup or script elsewhere can change it.
            WriteLiteral(" class=\"operations customTypes hidden\"");
            
            WriteLiteral(">\r\n");
            
            // Each CustomTypeValues entry becomes one list item, in the collection's enumeration
            // order.
            foreach (CustomTypeValues f in this.Model.Types) {
                WriteLiteral("            <li");
                
                WriteLiteral(" class=\"operation get\"");
                
                // Uses the type's Name as the element id, so two entries with the same Name yield
                // duplicate ids; when Name is null the id attribute is left out.
                WriteAttribute("id", Tuple.Create(" id=\"", 577), Tuple.Create("\"", 594)
                , Tuple.Create(Tuple.Create("", 582), Tuple.Create<System.Object, System.Int32>(f.Name
                , 582), false)
                );
                
                WriteLiteral(">\r\n                <div");
                
                WriteLiteral(" class=\"heading\"");
                
                WriteLiteral(">\r\n                    <h3>\r\n                        <span");
                
                WriteLiteral(" class=\"http_method\"");
                
                WriteLiteral("><a>");
                
                // The Type value is placed in the span styled for HTTP methods, reusing that
                // layout for the type's kind.
                Write(f.Type);
                
                WriteLiteral("</a></span>\r\n                        <span");
                
                WriteLiteral(" class=\"path\"");
                
                WriteLiteral("><a>");
                
                Write(f.Name);
                
                WriteLiteral("</a></span>\r\n                    </h3>\r\n                    <ul");
                
                WriteLiteral(" class=\"options\"");
                
                WriteLiteral(">\r\n                        <li><a>");
                
                // Values is written as one HTML-encoded string, so any list of values must already
                // be joined into it.
                Write(f.Values);
                
                WriteLiteral("</a></li>\r\n                    </ul>\r\n                </div>\r\n            </li>     \r\n");
                
            }
            
            WriteLiteral("        </ul>\r\n    </li>\r\n</ul>");
        }
    }
}
namespace ASP {
    using CommandCenter.WebAPI.Models;
    using CommandCenter.WebAPI.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    /// <summary>
    /// Renders a single "Result Codes" resource section with one entry for each HelpResultCode in
    /// the model's Results collection.
    /// </summary>
    public class _Page_Views_Home_HelpResults_cshtml : System.Web.Mvc.WebViewPage<CommandCenter.WebAPI.Models.HelpResultCodes> {
        
        public _Page_Views_Home_HelpResults_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Uses the same outer heading and Show/Hide structure as the custom types page; an empty
        /// Results collection gives an empty list, and a null one throws at the loop.
        /// </summary>
        public override void Execute() {
            WriteLiteral("  ");
            
            WriteLiteral("<div");
            
            WriteLiteral(" style=\"line-height: 10px;\"");
            
            WriteLiteral(">&nbsp;</div>\r\n\r\n<ul");
            
            WriteLiteral(" class=\"resources\"");
            
            WriteLiteral(">\r\n    <li");
            
            WriteLiteral(" class=\"active resource\"");
            
            WriteLiteral(">\r\n        <div");
            
            WriteLiteral(" class=\"heading\"");
            
            WriteLiteral(">\r\n            <h2>\r\n                <a");
            
            WriteLiteral(" class=\"toggleContent\"");
            
            WriteLiteral(">Result Codes</a>\r\n            </h2>\r\n            <ul");
            
            WriteLiteral(" class=\"options\"");
            
            WriteLiteral(">\r\n                <li><a");
            
            WriteLiteral(" class=\"toggleContent\"");
            
            WriteLiteral(">Show/Hide</a></li>\r\n            </ul>\r\n        </div>\r\n        <ul");
            
            WriteLiteral(" class=\"operations hidden\"");
            
            WriteLiteral(">\r\n");
            
            // Entries are written in the collection's enumeration order, with no sorting or
            // grouping by category.
            foreach (HelpResultCode f in this.Model.Results) {
                WriteLiteral("            <li");
                
                // The class is built by concatenating "operation " with HttpCategory, so a
                // category of "get" gives class="operation get". A null category gives just
                // "operation ", because string concatenation treats null as empty.
                WriteAttribute("class", Tuple.Create(" class=\"", 545), Tuple.Create("\"", 602)
                , Tuple.Create(Tuple.Create("", 553), Tuple.Create<System.Object, System.Int32>("operation " + f.HttpCategory
                , 553), false)
                );
                
                WriteLiteral(">\r\n                <div");
                
                WriteLiteral(" class=\"heading\"");
                
                WriteLiteral(">\r\n                    <h3>\r\n                        <span");
                
                WriteLiteral(" class=\"http_method\"");
                
                WriteLiteral("><a>");
                
                // Code goes in the HTTP-method span and Status in the path span, reusing the
                // endpoint layout for a result's code and status.
                Write(f.Code);
                
                WriteLiteral("</a></span>\r\n                        <span");
                
                WriteLiteral(" class=\"path\"");
                
                WriteLiteral("><a>");
                
                Write(f.Status);
                
                WriteLiteral("</a></span>\r\n                    </h3>\r\n                    <ul");
                
                WriteLiteral(" class=\"options\"");
                
                WriteLiteral(">\r\n                        <li><a>");
                
                // Message is HTML-encoded like the other values, so it is shown as plain text.
                Write(f.Message);
                
                WriteLiteral("</a></li>\r\n                    </ul>\r\n                </div>\r\n            </li>     \r\n");
                
            }
            
            // Closes the operations list, the resource item and the outer resources list opened at
            // the start, so this page's markup is self-contained.
            WriteLiteral("        </ul>\r\n    </li>\r\n</ul>");
        }
    }
}
