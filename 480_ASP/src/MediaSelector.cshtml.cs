/*
 * Renders the media selector dialog for a MediaSelectorModel inside the dialog layout. It
 * registers a styles section and a scripts section. The scripts section loads two script bundles,
 * then fills the client-side mediaSelector object and several global objects with categories,
 * media types and localized texts. The body holds a header with title, category input, search box
 * and "new" actions, then a list area with a pager. Next comes an uploader container filled by the
 * _MediaUpload partial, then two footers, one for selecting and one for uploading. Section lambdas
 * run when the layout renders them, not where they appear in Execute.
 */
#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    #line hidden

    /// <summary>
    /// The generic argument types Model as MediaSelectorModel, so every Model member read below is
    /// checked at build time; Execute runs once per render of this view.
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_MediaSelector_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.MediaSelectorModel>
    {
        public _Page_Areas_Home_Views_Shared_MediaSelector_cshtml()
        {
        }
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the running application object is
        /// not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the body markup in order to the output; the two DefineSection calls only store
        /// lambdas and write nothing when they are reached.
        /// </summary>
        public override void Execute()
        {

        #line 4 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"

    
    // The body below is rendered inside _LayoutDialog; a section defined here that the layout
    // never renders makes the page fail with an exception.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

        #line default
        #line hidden
WriteLiteral("\r\n\r\n");

        #line 9 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"

          
            // The stylesheet links are emitted where the layout renders the "styles" section,
            // typically in the head, rather than in the dialog body.
            DefineSection("styles", () =>
            {

                #line default
                #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 12 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
// Styles.Render emits one link per file when bundling is off and a single bundle URL when
// optimization is on.
Write(System.Web.Optimization.Styles.Render("~/Content/Style/Fancybox/css"));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 13 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
Write(System.Web.Optimization.Styles.Render("~/Content/Style/imageSelector.css"));

#line default
#line hidden
WriteLiteral("\r\n");

#line 14 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
            
            });
        

        #line default
        #line hidden
WriteLiteral("\r\n");

        #line 16 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
         
            // The bundles are written before the inline script because that script assigns
            // properties on mediaSelector, which must already exist or the first assignment throws
            // a TypeError.
            DefineSection("scripts", () =>
            {

                #line default
                #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 19 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
Write(System.Web.Optimization.Scripts.Render("~/bundles/home/mediaSelector"));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 20 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
Write(System.Web.Optimization.Scripts.Render("~/bundles/home/mediaUpload"));

#line default
#line hidden
// Both arrays are reset before the category loop pushes into them, so each render starts from
// empty lists.
WriteLiteral("\r\n\r\n    <script>\r\n        mediaSelector.allImageCategories = [];\r\n        mediaSelec" +
"tor.imageCategories = [];\r\n        mediaSelector.selectedItemId = \"");

#line 25 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                  // Write HTML-encodes a value that is not already an HTML string.
                                  // A double quote therefore becomes &quot; instead of closing the
                                  // string, and the script receives the encoded form rather than
                                  // the raw character.
                                  Write(Model.SelectedItemId);

#line default
#line hidden
WriteLiteral("\";\r\n        mediaSelector.path = \"");

#line 26 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Model.Path);

#line default
#line hidden
WriteLiteral("\";\r\n        mediaSelector.isExternalSource = \"");

#line 27 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                     Write(Model.IsExternalSource);

#line default
#line hidden
// The bool is written through ToString as "True" or "False" and compared in script, e.g. true
// gives "True" == "True", which is the boolean true.
WriteLiteral("\" == \"True\";\r\n\r\n");

#line 29 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
             // Every category goes into allImageCategories, and only those with IsBaseCategory
             // false also go into imageCategories; for three categories with one base category,
             // the arrays end up with 3 and 2 entries.
             foreach (Evsano.API.Library.CategoryDTO item in Model.Categories)
            {

#line default
#line hidden
WriteLiteral("            ");

#line 30 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
       WriteLiteral("mediaSelector.allImageCategories.push({ \"Id\": \"");
       Write(item.Id);
       WriteLiteral("\", \"Name\": \"");
       Write(item.Name);
       WriteLiteral("\", \"BaseCategory\": ");
       // ToString gives "True" or "False", and ToLower turns that into the bare JavaScript literal
       // true or false, written without quotes.
       Write(item.IsBaseCategory.ToString().ToLower());
       WriteLiteral(" });");

#line default
#line hidden
WriteLiteral("\r\n");

#line 31 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                // Base categories stay out of imageCategories, so every record pushed inside this
                // block carries BaseCategory false.
                if (!item.IsBaseCategory)
                {

#line default
#line hidden
WriteLiteral("                ");

#line 32 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
           // Builds the same record shape as the push above, so both arrays hold objects with Id,
           // Name and BaseCategory.
           WriteLiteral("mediaSelector.imageCategories.push({ \"Id\": \"");
           Write(item.Id);
           WriteLiteral("\", \"Name\": \"");
           Write(item.Name);
           WriteLiteral("\", \"BaseCategory\": ");
           Write(item.IsBaseCategory.ToString().ToLower());
           WriteLiteral(" });");

#line default
#line hidden
WriteLiteral("\r\n");

#line 33 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                }
            }

#line default
#line hidden
WriteLiteral("\r\n        var MediaTypes = [\r\n");

#line 37 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
             // Enum.GetValues yields each defined member sorted by underlying value; each one adds
             // an object followed by a comma, and JavaScript accepts the trailing comma after the
             // last element.
             foreach (Evsano.API.Multimedia.MediaType type in Enum.GetValues(typeof(Evsano.API.Multimedia.MediaType)))
            {

#line default
#line hidden
WriteLiteral("                ");

#line 38 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
           WriteLiteral("{ \"Value\": ");
           // The result is written without quotes, so whatever ToValueString returns becomes a
           // bare token in the script.
           Write(type.ToValueString());
           WriteLiteral(", \"Label\": \"");
           // Enum ToString gives the member name, used as the display label.
           Write(type.ToString());
           WriteLiteral("\" },");

#line default
#line hidden
WriteLiteral("\r\n");

#line 39 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
            }

#line default
#line hidden
WriteLiteral("        ]\r\n\r\n        var resources = {\r\n            \"FileTooLarge\": \'");

#line 43 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                       // This is the only value in single quotes. Write HTML-encodes it, so an
                       // apostrophe in the text arrives as &#39; and does not close the literal.
                       Write(Resources.ErrorMessages.SelectedFileTooLarge);

#line default
#line hidden
WriteLiteral("\',\r\n            \"Info\": \"");

#line 44 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                  // Html.Raw skips encoding, so markup in this resource reaches the script
                  // unchanged; the text must hold no double quote or line break, or the string
                  // literal ends early.
                  Write(Html.Raw(Resources.InlineTexts.DataTableInfo));

#line default
#line hidden
WriteLiteral("\"\r\n        }\r\n\r\n        var languageResources = {\r\n            \"NameRequired\": \"");

#line 48 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                        // These validation texts go through Write and are HTML-encoded, the same
                        // as the overwrite texts below.
                        Write(Resources.ErrorMessages.NameRequired);

#line default
#line hidden
WriteLiteral("\",\r\n            \"DescriptionRequired\": \"");

#line 49 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                               Write(Resources.ErrorMessages.DescriptionRequired);

#line default
#line hidden
WriteLiteral("\",\r\n            \"FileRequired\": \"");

#line 50 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                          Write(Resources.ErrorMessages.FileRequired);

#line default
#line hidden
WriteLiteral("\",\r\n            \"UrlRequired\": \"");

#line 51 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Resources.ErrorMessages.UrlRequired);

#line default
#line hidden
WriteLiteral("\",\r\n            \"CategoryRequired\": \"");

#line 52 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                             Write(Resources.ErrorMessages.CategoryRequired);

#line default
#line hidden
WriteLiteral("\",\r\n            \"All\": \"");

#line 53 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                Write(Resources.Labels.All);

#line default
#line hidden
WriteLiteral("\"\r\n        }\r\n\r\n        var confirmOverwriteResources = {\r\n            \"Title\": \"" +
"");

#line 57 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                  // The overwrite dialog texts are encoded, while the delete dialog texts below
                  // are written raw; "Save & close" would arrive here as "Save &amp; close" but as
                  // "Save & close" below.
                  Write(Resources.Titles.OverwriteExistingFile);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 58 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                    Write(Resources.InlineTexts.ConfirmOverwriteFile);

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 59 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                          Write(Resources.Labels.Confirm);

#line default
#line hidden
WriteLiteral("\",\r\n            \"CancelButton\": \"");

#line 60 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Resources.Labels.Cancel);

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 61 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Resources.InlineTexts.OverwriteFile);

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteImageResources = {\r\n            \"T" +
"itle\": \"");

#line 65 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                  // All five delete-image values pass through Html.Raw, so markup such as tags in
                  // these resources is kept as written.
                  Write(Html.Raw(Resources.Titles.DeleteImage));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 66 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                    Write(Html.Raw(Resources.BlockTexts.DeleteImage));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 67 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                          Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CancelButton\": \"");

#line 68 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Html.Raw(Resources.Labels.Cancel));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 69 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteImageConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteCategoryResources = {\r\n            \"T" +
"itle\": \"");

#line 73 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                  // Built the same way as the delete-image object, with raw category-specific
                  // texts and the same Delete and Cancel labels.
                  Write(Html.Raw(Resources.Titles.DeleteCategory));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 74 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                    Write(Html.Raw(Resources.BlockTexts.DeleteCategory));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 75 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                          Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CancelButton\": \"");

#line 76 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Html.Raw(Resources.Labels.Cancel));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 77 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteCategoryConfirmation));

#line default
#line hidden
// Closes the script element; the closing of the scripts lambda follows, after which output again
// goes to the body.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

#line 79 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
            
            });
        

        #line default
        #line hidden
// From here the markup is written directly during Execute and becomes the content the layout
// places through RenderBody.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"image-selector modernEditor compact v-imageSelector\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header v-header fixed\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

#line 83 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                 // The title is HTML-encoded, so markup in it shows as text.
                                 Write(Model.Title);

#line default
#line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"categories-containter\"");

WriteLiteral(">\r\n            <input");

// The category autocomplete input starts with an empty value; no category is preselected in the
// markup.
WriteLiteral(" class=\"h-categories-autocomplete\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteLiteral(">\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"modern-editor-header-filter v-searchBoxContainer\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" class=\"v-searchBox\"");

WriteLiteral(" type=\"search\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 88 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
       Write(A4Survey.Helpers.IconsHelpers.RenderIcon(Html, "search", "filter-button h-filterButton"));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"actions\"");

WriteLiteral(">\r\n");

#line 90 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
             // With an external source the header offers a dropdown with both a new file and a new
             // category; otherwise it offers a single link that adds a media file only.
             if (Model.IsExternalSource)
            {

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"button-group dropdown-container h-newModuleMenu button-group-new\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"button important dropdown-toggle\"");

WriteLiteral(">");

#line 92 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                  Write(Resources.Labels.New);

#line default
#line hidden
WriteLiteral(" <span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                    <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                        <li");

WriteLiteral(" class=\"h-addNewMediaFile\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

#line 94 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                                    Write(Resources.Labels.File);

#line default
#line hidden
WriteLiteral("</a></li>\r\n                        <li");

WriteLiteral(" class=\"h-addNewMediaCategory\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

#line 95 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                                       Write(Resources.Labels.Category);

#line default
#line hidden
WriteLiteral("</a></li>\r\n                    </ul>\r\n                </div>\r\n");

#line 98 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
            }
            else
            {

#line default
#line hidden
WriteLiteral("                <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"h-addNewMediaFile button\"");

WriteLiteral(">");

#line 100 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                      Write(Resources.Labels.AddNewMediaFile);

#line default
#line hidden
WriteLiteral("</a>\r\n");

#line 101 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
            }

#line default
#line hidden
WriteLiteral("        </div>\r\n    </div>\r\n\r\n");

WriteLiteral("    ");

#line 105 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
Write(Html.ValidationSummaryForXSS(true));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 106 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
// HiddenFor writes a hidden input named and identified MediaType that carries the model's current
// value.
Write(Html.HiddenFor(x => x.MediaType));

#line default
#line hidden
WriteLiteral("\r\n    <input");

// This input has an id but no name, so a form submit does not post it.
WriteLiteral(" id=\"v-selectedURL\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />\r\n\r\n    <div");

WriteLiteral(" class=\"content selector-container v-selectorContainer\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"content clearfix\"");

// The list starts empty; nothing in this view writes items into it.
WriteLiteral(">\r\n            <ul></ul>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"pager v-pager clearfix\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" style=\"float: left;\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"pager-info v-pagerInfo\"");

WriteLiteral("></span>\r\n            </div>\r\n            <div");

WriteLiteral(" style=\"float: right;\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"link-button h-pagerBack\"");

WriteLiteral(">");

#line 114 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                     Write(Resources.Labels.Previous);

#line default
#line hidden
WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"link-button h-pagerNext\"");

WriteLiteral(">");

#line 115 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                     Write(Resources.Labels.Next);

#line default
#line hidden
WriteLiteral("</span>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div");

// The uploader container starts with the hidden class, so at first only the selector list and its
// footer are visible.
WriteLiteral(" class=\"content uploader-container hidden v-uploaderContainer\"");

WriteLiteral(">\r\n");

#line 119 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
 // Without a default category the partial receives id 0 and an empty name; with one, its Id and
 // Name are passed. Both branches pass the default media type as its integer value and as its
 // member name.
 if (Model.DefaultCategory != null)
{
    

#line default
#line hidden

#line 121 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
// RenderPartial writes the partial straight to the output at this point instead of returning a
// string, so it lands inside the uploader container.
Html.RenderPartial("_MediaUpload", new A4Survey.Models.MediaUploadModel(Model.DefaultCategory.Id, Model.DefaultCategory.Name, (int)Model.DefaultMediaType, Model.DefaultMediaType.ToString(), "Local", "", Model.IsExternalSource, 0));

#line default
#line hidden
}
else
{
    

#line default
#line hidden

#line 124 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
// Reads nothing from DefaultCategory, so this branch is the one that runs when that property is
// null.
Html.RenderPartial("_MediaUpload", new A4Survey.Models.MediaUploadModel(0, "", (int)Model.DefaultMediaType, Model.DefaultMediaType.ToString(), "Local", "", Model.IsExternalSource, 0));

#line default
#line hidden
}

#line default
#line hidden
WriteLiteral("    </div>\r\n    <div");

WriteLiteral(" class=\"footer fixed v-footerSelector\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"info v-info\"");

WriteLiteral("></div>\r\n        <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

WriteLiteral(" class=\"button primary v-confirmButton button-confirm\"");

// The final false marks the value as non-literal, so the Confirm label is attribute-encoded before
// it is written between the quotes.
WriteAttribute("value", Tuple.Create(" value=\"", 6205), Tuple.Create("\"", 6238)
#line 128 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                     , Tuple.Create(Tuple.Create("", 6213), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
#line default
#line hidden
, 6213), false)
);

WriteLiteral(" />\r\n        <span");

WriteLiteral(" class=\"link-button h-cancelButton button-cancel\"");

WriteLiteral(">");

#line 129 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                          Write(Resources.Labels.Cancel);

#line default
#line hidden
WriteLiteral("</span>\r\n    </div>\r\n    <div");

// Starts hidden to match the hidden uploader container above, pairing each footer with its own
// content area.
WriteLiteral(" class=\"footer fixed v-footerUpload hidden\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"submit\"");

// Uses a different id from the selector footer's submit input because both inputs are on the page
// at the same time.
WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary h-uploadSubmitButton button-add\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6502), Tuple.Create("\"", 6531)
#line 131 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                               , Tuple.Create(Tuple.Create("", 6510), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Add
#line default
#line hidden
, 6510), false)
);

WriteLiteral(" />\r\n        <span");

WriteLiteral(" class=\"link-button h-uploadCancelButton button-cancel\"");

WriteLiteral(">");

#line 132 "..\..\Areas\Home\Views\Shared\MediaSelector.cshtml"
                                                 Write(Resources.Labels.Cancel);

#line default
#line hidden
// Closes the outer image-selector element opened at the start of the body.
WriteLiteral("</span>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
