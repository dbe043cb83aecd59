/*
 * Renders the library area's multimedia gallery index page for a MultimediaModel. Rendering first
 * registers a "scripts" section and then writes the body: a header, a toolbar and an empty table
 * container. The section loads a script bundle and declares global JavaScript objects filled with
 * localized labels, type names and delete-confirmation texts, followed by the model's edit
 * permission and web path. Model.CanModify is read in both parts: once as script through a
 * security helper, and twice in the body to decide whether the toolbar buttons are written. A
 * separate factory class holds static methods that each create a new instance of a page class.
 */
namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Library.Models;
    using A4Survey.Helpers;
    using Evsano.API;
    using Evsano.Framework;
    using System;
    using System.IO.Compression;
    using System.Linq;
    using System.Security;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Microsoft.CSharp.RuntimeBinder;
    
    #line 5 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    #line 6 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    
    #line 7 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using Evsano.API.Multimedia;
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using A4Survey.Areas.Library;
    
    #line default
    #line hidden
    
    
    #line 10 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using A4Survey.Areas.Library.Models;
    
    #line default
    #line hidden
    
    
    #line 1 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    
    #line 2 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
    using Evsano.Framework;
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\_ViewImports.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    
    #line 17 "..\..\_ViewImports.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    
    #line 18 "..\..\_ViewImports.cshtml"
    using Evsano.API.Multimedia;
    
    #line default
    #line hidden
    
    
    #line 19 "..\..\_ViewImports.cshtml"
    
    #line default
    #line hidden
    
    
    #line 20 "..\..\_ViewImports.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    
    #line 21 "..\..\_ViewImports.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    #line 22 "..\..\_ViewImports.cshtml"
    using A4Survey.Areas.Library;
    
    #line default
    #line hidden
    
    
    #line 23 "..\..\_ViewImports.cshtml"
    using A4Survey.Areas.Library.Models;
    
    #line default
    #line hidden
    
    
    #line 24 "..\..\_ViewImports.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    
    #line 25 "..\..\_ViewImports.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    
    #line 26 "..\..\_ViewImports.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Strongly typed view page, so Model is a MultimediaModel and the Html helper works against
    /// that type.
    /// </summary>
    public class _Page_Areas_Library_Views_MultimediaGallery_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Library.Models.MultimediaModel>
    {
        public _Page_Areas_Library_Views_MultimediaGallery_Index_cshtml()
        {
        }
        /// <summary>
        /// Gives the current request's application object as global_asax. The cast throws
        /// InvalidCastException if the running application object is not of that type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page body in document order. The scripts section is only registered here; its
        /// lambda does not run at this point.
        /// </summary>
        public override void Execute()
        {
            // The lambda runs when the layout renders the "scripts" section, so its output appears
            // wherever the layout places that section rather than here. Inside it, the bundle
            // comes before the inline script, so objects the bundle defines already exist when
            // that script runs.
            DefineSection("scripts", () => {
                WriteLiteral("\r\n");
                
                #line 5 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                 
                #line default
                #line hidden
                
                WriteLiteral("    ");
                
                #line 6 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
// Scripts.Render emits script tags for the named bundle. The inline script below assigns
// multimediaLibrary, which must already be a global by then, for example defined by this bundle;
// otherwise the browser throws a ReferenceError on that line.
Write(Scripts.Render("~/bundles/library/multimediaGallery"));
                
                #line default
                #line hidden
                WriteLiteral("\r\n\r\n    <script");
                WriteLiteral(" type=\"text/javascript\"");
                // Opens a JavaScript object literal whose string values are localized labels. Each
                // value is written between the double quotes the literals supply.
                WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");
                
                #line 9 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
              // Html.Raw writes the label unencoded, so its characters land in the JavaScript
              // string exactly as the resource holds them.
              Write(Html.Raw(Resources.Labels.Id));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Preview\": \"");
                
                #line 10 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Preview));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Name\": \"");
                
                #line 11 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Name));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Url\": \"");
                
                #line 12 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Url));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Public\": \"");
                
                #line 13 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                    // The "Public" key takes the PublicLibrary label, so the key and resource
                    // names differ here.
                    Write(Html.Raw(Resources.Labels.PublicLibrary));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Category\": \"");
                
                #line 14 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.Category));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Type\": \"");
                
                #line 15 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Type));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Description\": \"");
                
                #line 16 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.Description));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Delete\": \"");
                
                #line 17 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Delete));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Rename\": \"");
                
                #line 18 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Rename));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Add\": \"");
                
                #line 19 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Add));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Manage\": \"");
                
                #line 20 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Manage));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"AddFile\": \"");
                
                #line 21 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.AddFile));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"ChangeCategory\": \"");
                
                #line 22 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ChangeCategory));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Edit\": \"");
                
                #line 23 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Edit));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"QuestionnaireId\": \"");
                
                #line 24 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                            // The "QuestionnaireId" key takes the Survey label rather than a label
                            // named after the key.
                            Write(Html.Raw(Resources.Labels.Survey));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CreatedOn\": \"");
                
                #line 25 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.CreatedOn));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"AllMultimediaGallery\": \"");
                
                #line 26 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                               Write(Html.Raw(Resources.Labels.AllMultimediaGallery));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"SearchMultimediaFiles\": \"");
                
                #line 27 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                                  Write(Html.Raw(Resources.Labels.SearchMultimediaFiles));
                
                #line default
                #line hidden
                // Closes the resources object and starts the types map. Its "All" entry comes from
                // Labels, while the four media entries come from Resources.Types.
                WriteLiteral("\"\r\n        };\r\n\r\n        var types = {\r\n            \"All\": \"");
                
                #line 30 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
              Write(Html.Raw(Resources.Labels.All));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Image\": \"");
                
                #line 31 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Types.Image));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Video\": \"");
                
                #line 32 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Types.Video));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Audio\": \"");
                
                #line 33 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  Write(Html.Raw(Resources.Types.Audio));
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"HTML\": \"");
                
                #line 34 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                 Write(Html.Raw(Resources.Types.HTML));
                
                #line default
                #line hidden
                // Builds the texts for the delete-confirmation dialog: a title, a message, the
                // confirm button label and the checkbox text.
                WriteLiteral("\",\r\n        };\r\n\r\n        var confirmDeleteMultimediaResources = {\r\n    " +
                        "        \"Title\": \"");
                
                #line 37 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                          // Unlike the Html.Raw values above, Write HTML-encodes its argument, so
                          // characters such as & or quotes reach the script as entities, for
                          // example & becomes &amp;.
                          Write(Resources.Titles.DeleteItems);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"Message\": \"");
                
                #line 38 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                            Write(Resources.BlockTexts.DeleteItems);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
                
                #line 39 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                          Write(Resources.Labels.Delete);
                
                #line default
                #line hidden
                WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
                
                #line 40 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                         Write(Resources.InlineTexts.DeleteItemsConfirmation);
                
                #line default
                #line hidden
                WriteLiteral("\"\r\n        };\r\n\r\n");
                WriteLiteral("        ");
                
                #line 43 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
   // The helper's result is written inside the open script block, so it must be valid JavaScript
   // at that position. It takes the same CanModify flag that controls the toolbar buttons.
   Write(System.Web.Mvc.Html.SecurityHelper.WriteCanModify(Model.CanModify));
                
                #line default
                #line hidden
                WriteLiteral("\r\n        var webPath = \"");
                
                #line 44 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                  // Model.WebPath is HTML-encoded by Write and ends up as the value of the global
                  // webPath string.
                  Write(Model.WebPath);
                
                #line default
                #line hidden
                // Points the global parentLibrary at multimediaLibrary, then closes the script
                // block.
                WriteLiteral("\";\r\n        var parentLibrary = multimediaLibrary;\r\n    </script>\r\n\r\n");
                WriteLiteral("    ");
                
                #line 49 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
// Written after the closing script tag, so this helper's output stands as page markup and not as
// script inside the block above.
Write(EnumHelpers.RenderJavascriptEnumDetails<MediaType>(Html));
                
                #line default
                #line hidden
                WriteLiteral("\r\n");
            }
            );
            WriteLiteral("\r\n<div");
            WriteLiteral(" id=\"main-header\"");
            WriteLiteral(">\r\n");
            WriteLiteral("    ");
            
            #line 53 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
// The shared header partial renders first, so it sits above the toolbar inside the main-header
// div.
Write(Html.Partial("_MainHeader"));
            
            #line default
            #line hidden
            WriteLiteral("\r\n    <div");
            WriteLiteral(" class=\"toolbar\"");
            WriteLiteral(">\r\n");
            
            #line 55 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
         // The manage-categories button is written only when the model allows changes; when
         // CanModify is false the toolbar div stays empty.
         if (Model.CanModify)
        {

            
            #line default
            #line hidden
            WriteLiteral("            <div");
            WriteLiteral(" class=\"button h-manage-category\"");
            WriteLiteral(">");
            
            #line 57 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                                                 Write(Resources.Labels.ManageCategories);
            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            
            #line 58 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
        }

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 60 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
         // Checks the same flag again for the "new file" button. Both buttons appear together or
         // not at all.
         if (Model.CanModify)
        {

            
            #line default
            #line hidden
            WriteLiteral("            <div");
            WriteLiteral(" class=\"button important h-addFile button-new\"");
            WriteLiteral(">");
            
            #line 62 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
                                                                Write(Resources.Labels.New);
            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            
            #line 63 "..\..\Areas\Library\Views\MultimediaGallery\Index.cshtml"
        }

            
            #line default
            #line hidden
            // Closes the toolbar and header, then opens the content area with the table container.
            WriteLiteral("    </div>\r\n</div>\r\n\r\n<div");
            WriteLiteral(" class=\"main-content\"");
            WriteLiteral(">\r\n    <div");
            WriteLiteral(" class=\"multimedia-table h-multimediaTable\"");
            // The container is written empty; this page puts no rows or cells into it.
            WriteLiteral("></div>\r\n</div>");
        }
    }
}
namespace __ASP {
    /// <summary>
    /// Static creation methods, one for each page class named in them. The private constructor
    /// keeps the class itself from being instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_1lyd0543
    {
        private FastObjectFactory_app_web_1lyd0543()
        {
        }
        /// <summary>
        /// Returns a new instance of the item editor page on each call; nothing is cached or
        /// reused.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views_MultimediaGallery_ItemEditor_cshtml()
        {
            return new ASP._Page_Areas_Library_Views_MultimediaGallery_ItemEditor_cshtml();
        }
        /// <summary>
        /// Returns a fresh instance of the index page above on each call. Because nothing is shared
        /// between calls, no state carries over from one page object to the next.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views_MultimediaGallery_Index_cshtml()
        {
            return new ASP._Page_Areas_Library_Views_MultimediaGallery_Index_cshtml();
        }
    }
}
#pragma warning restore 1591
