/*
 * Renders a non-working preview of a survey navigation bar as HTML. The model supplies every
 * variable part: the bar's position and float, the button labels, tooltips and image URLs, and a
 * CSS display value for each element. An outer container carries the position in its id, class and
 * data attributes. Inside it an inner bar holds five button containers in a fixed order: back,
 * next, quit, clear and terminate. Each container holds a text submit button and an image button
 * whose clicks are cancelled in the browser, so the preview never posts a form.
 */
namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey;
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    
    #line default
    #line hidden
    using System.Web.Security;
    using A4Survey.Controllers;
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
    
    #line default
    #line hidden
    using System.Xml.Serialization;
    
    /// <summary>
    /// A web view page typed to NavigationBarControlModel. All dynamic output comes from the Model
    /// property, and Execute is the only member that writes markup. Changing a property name on the
    /// model breaks the build here, because every value is read by name inside Execute.
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__NavigationBarControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.NavigationBarControlModel>
    {
        /// <summary>
        /// Does nothing. Model, Context and the output writer are supplied by the WebViewPage base
        /// class before Execute runs, so this class keeps no state of its own.
        /// </summary>
        public _Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__NavigationBarControl_cshtml()
        {
        }
        /// <summary>
        /// Casts the current HttpContext's application object to global_asax. The cast throws
        /// InvalidCastException if the running application instance is of any other type, and it
        /// needs Context to be set, so it only works during a request.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the markup strictly in call order, so moving a call moves its fragment in the
        /// output. WriteLiteral emits text as is, while Write and the dynamic parts of
        /// WriteAttribute HTML-encode model values. In each WriteAttribute call the first two
        /// tuples are the opening text, such as ` style="`, and the closing quote. Each later tuple
        /// is a prefix, a value and a flag, where true means a fixed string and false means a model
        /// value to encode. The integers in the tuples are positions and are not written to the
        /// page.
        /// </summary>
        public override void Execute()
        {
// Opens the outer container, which the final closing literal ends together with the inner bar.
WriteLiteral("<div");

            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// The id is a single concatenated part. String concatenation never yields null, so the attribute
// is always written. For a Position that renders as "Top" the id is NavigationBarTop. A null
// Position gives just NavigationBar, which is the same id as the fixed inner div written further
// down.
WriteAttribute("id", Tuple.Create(" id=\"", 56), Tuple.Create("\"", 96)
, Tuple.Create(Tuple.Create("", 61), Tuple.Create<System.Object, System.Int32>("NavigationBar" + Model.Position, 61), false)
);

            
            #line default
            #line hidden
            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Produces three space-separated classes from one value. With Position "Top" the result is
// class="navigationBarTop navigationBarTopContainer navigationBarContainer". The last class is
// fixed, so a stylesheet rule on navigationBarContainer matches whatever the position.
WriteAttribute("class", Tuple.Create(" class=\"", 97), Tuple.Create("\"", 213)
, Tuple.Create(Tuple.Create("", 105), Tuple.Create<System.Object, System.Int32>("navigationBar" + Model.Position, 105), false)
, Tuple.Create(Tuple.Create(" ", 140), Tuple.Create<System.Object, System.Int32>("navigationBar" + Model.Position + "Container", 141), false)
, Tuple.Create(Tuple.Create(" ", 190), Tuple.Create("navigationBarContainer", 191), true)
);

            
            #line default
            #line hidden
// data-location repeats the raw Position through Write, which encodes it. Script reading this
// attribute sees the position without the navigationBar prefix that the class names add.
WriteLiteral(" data-location=\"");


            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
                                                                                                                                                                                                             // Written between two literal quote characters, so
                                                                                                                                                                                                             // an empty or null Position yields data-location=""
                                                                                                                                                                                                             // rather than dropping the attribute.
                                                                                                                                                                                                             Write(Model.Position);

            
            #line default
            #line hidden
WriteLiteral("\"");

// data-float takes HorizontalPosition the same way: it is encoded and always present, even when
// empty.
WriteLiteral(" data-float=\"");


            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
                                                                                                                                                                                                                                                         Write(Model.HorizontalPosition);

            
            #line default
            #line hidden
WriteLiteral("\"");

            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Builds style="display:X;" from two fixed parts around the model value. The fixed parts are never
// null, so the style attribute is always emitted. With NavigationBarDisplay "none" the result is
// style="display:none;". With a null value the result is style="display:;", which browsers ignore,
// so the element falls back to its stylesheet display.
WriteAttribute("style", Tuple.Create(" style=\"", 285), Tuple.Create("\"", 329)
, Tuple.Create(Tuple.Create("", 293), Tuple.Create("display:", 293), true)
, Tuple.Create(Tuple.Create("", 301), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarDisplay, 301), false)
, Tuple.Create(Tuple.Create("", 328), Tuple.Create(";", 328), true)
);

            
            #line default
            #line hidden
// Starts the inner bar. Its id and class are fixed literals, unlike the outer container's, so they
// do not change with Position.
WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"NavigationBar\"");

WriteLiteral(" class=\"navigationBar\"");

WriteLiteral(">\r\n        <div");

// Back container. Its data-class names the class that the inputs inside it carry, backButton.
// BackContainerDisplay can hide both inputs at once, on top of their own display settings.
WriteLiteral(" id=\"NavigationBackContainer\"");

WriteLiteral(" data-class=\"backButton\"");

// Each of the five containers shares buttonContainer, editLink and prvEffects, followed by one
// per-button class. A stylesheet or script can address all containers together or one kind alone.
WriteLiteral(" class=\"buttonContainer navigationBackButton editLink prvEffects\"");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Same display pattern as the outer div: "display:" plus BackContainerDisplay plus ";". For
// example, "inline-block" gives style="display:inline-block;".
WriteAttribute("style", Tuple.Create(" style=\"", 515), Tuple.Create("\"", 559)
, Tuple.Create(Tuple.Create("", 523), Tuple.Create("display:", 523), true)
, Tuple.Create(Tuple.Create("", 531), Tuple.Create<System.Object, System.Int32>(Model.BackContainerDisplay, 531), false)
, Tuple.Create(Tuple.Create("", 558), Tuple.Create(";", 558), true)
);

            
            #line default
            #line hidden
// Text variant of the back button. Its label is the input's value attribute, not element content.
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Single dynamic part. When BackButtonText is null the whole value attribute is left out, and the
// browser then shows its own default submit label instead of an empty button.
WriteAttribute("value", Tuple.Create(" value=\"", 595), Tuple.Create("\"", 624)
, Tuple.Create(Tuple.Create("", 603), Tuple.Create<System.Object, System.Int32>(Model.BackButtonText, 603), false)
);

            
            #line default
            #line hidden
// onclick returns false, which cancels the default submit action. Clicking the preview button
// therefore does not send the surrounding form, if there is one.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// The tooltip comes from BackButtonToolTip, encoded. The image variant below reuses the same
// property, so both forms of the button show the same title.
WriteAttribute("title", Tuple.Create(" title=\"", 661), Tuple.Create("\"", 693)
, Tuple.Create(Tuple.Create("", 669), Tuple.Create<System.Object, System.Int32>(Model.BackButtonToolTip, 669), false)
);

            
            #line default
            #line hidden
            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Joins fixed classes with a position-specific one. The "navigation", Position and "Button" parts
// have empty prefixes, so they fuse into one token. With Position "Top" the result is
// class="backButton themePreviewButton v-allButtons navigationTopButton".
WriteAttribute("class", Tuple.Create(" class=\"", 694), Tuple.Create("\"", 778)
, Tuple.Create(Tuple.Create("", 702), Tuple.Create("backButton", 702), true)
, Tuple.Create(Tuple.Create(" ", 712), Tuple.Create("themePreviewButton", 713), true)
, Tuple.Create(Tuple.Create(" ", 731), Tuple.Create("v-allButtons", 732), true)
, Tuple.Create(Tuple.Create(" ", 744), Tuple.Create("navigation", 745), true)
, Tuple.Create(Tuple.Create("", 755), Tuple.Create<System.Object, System.Int32>(Model.Position, 755), false)
, Tuple.Create(Tuple.Create("", 772), Tuple.Create("Button", 772), true)
);

            
            #line default
            #line hidden
            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Display of the text button alone, via BackButtonDisplay, independent of the container's display
// and of the image button's display.
WriteAttribute("style", Tuple.Create(" style=\"", 779), Tuple.Create("\"", 820)
, Tuple.Create(Tuple.Create("", 787), Tuple.Create("display:", 787), true)
, Tuple.Create(Tuple.Create("", 795), Tuple.Create<System.Object, System.Int32>(Model.BackButtonDisplay, 795), false)
, Tuple.Create(Tuple.Create("", 819), Tuple.Create(";", 819), true)
);

            
            #line default
            #line hidden
// Image variant of the back button. The model chooses text, image or both by setting the two
// display values, for example "none" on one and "inline" on the other.
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"image\"");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Same tooltip source as the text button above.
WriteAttribute("title", Tuple.Create(" title=\"", 855), Tuple.Create("\"", 887)
, Tuple.Create(Tuple.Create("", 863), Tuple.Create<System.Object, System.Int32>(Model.BackButtonToolTip, 863), false)
);

            
            #line default
            #line hidden
// Fixed classes backButton and hidden. The inline style written next is a separate control, and an
// inline display value outranks ordinary stylesheet rules unless they are marked important.
WriteLiteral(" class=\"backButton hidden\"");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// A null BackButtonImageURL drops the src attribute entirely. An empty string keeps src="".
WriteAttribute("src", Tuple.Create(" src=\"", 914), Tuple.Create("\"", 945)
, Tuple.Create(Tuple.Create("", 920), Tuple.Create<System.Object, System.Int32>(Model.BackButtonImageURL, 920), false)
);

            
            #line default
            #line hidden
// Cancels the image input's built-in submit, as it does on the text button.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Image visibility comes from BackButtonImageDisplay. A null value again yields "display:;" and
// falls back to stylesheet rules.
WriteAttribute("style", Tuple.Create(" style=\"", 982), Tuple.Create("\"", 1028)
, Tuple.Create(Tuple.Create("", 990), Tuple.Create("display:", 990), true)
, Tuple.Create(Tuple.Create("", 998), Tuple.Create<System.Object, System.Int32>(Model.BackButtonImageDisplay, 998), false)
, Tuple.Create(Tuple.Create("", 1027), Tuple.Create(";", 1027), true)
);

            
            #line default
            #line hidden
// Closes the back container and opens the next container. The embedded line breaks only format the
// HTML source.
WriteLiteral(">\r\n        </div>\r\n\r\n        <div");

// Next container. It repeats the back container's structure with Next properties and the
// nextButton class.
WriteLiteral(" id=\"NavigationNextContainer\"");

WriteLiteral(" data-class=\"nextButton\"");

WriteLiteral(" class=\"buttonContainer navigationNextButton editLink prvEffects\"");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// NextContainerDisplay controls both next inputs at once.
WriteAttribute("style", Tuple.Create(" style=\"", 1180), Tuple.Create("\"", 1224)
, Tuple.Create(Tuple.Create("", 1188), Tuple.Create("display:", 1188), true)
, Tuple.Create(Tuple.Create("", 1196), Tuple.Create<System.Object, System.Int32>(Model.NextContainerDisplay, 1196), false)
, Tuple.Create(Tuple.Create("", 1223), Tuple.Create(";", 1223), true)
);

            
            #line default
            #line hidden
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Next label. A null NextButtonText omits the value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 1260), Tuple.Create("\"", 1289)
, Tuple.Create(Tuple.Create("", 1268), Tuple.Create<System.Object, System.Int32>(Model.NextButtonText, 1268), false)
);

            
            #line default
            #line hidden
// Cancels the submit so the preview stays inert.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// The tooltip is shared with the image input further down.
WriteAttribute("title", Tuple.Create(" title=\"", 1326), Tuple.Create("\"", 1358)
, Tuple.Create(Tuple.Create("", 1334), Tuple.Create<System.Object, System.Int32>(Model.NextButtonToolTip, 1334), false)
);

            
            #line default
            #line hidden
            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// With Position "Top" the result is class="nextButton themePreviewButton v-allButtons
// navigationTopButton". Only the first token differs from the back button.
WriteAttribute("class", Tuple.Create(" class=\"", 1359), Tuple.Create("\"", 1443)
, Tuple.Create(Tuple.Create("", 1367), Tuple.Create("nextButton", 1367), true)
, Tuple.Create(Tuple.Create(" ", 1377), Tuple.Create("themePreviewButton", 1378), true)
, Tuple.Create(Tuple.Create(" ", 1396), Tuple.Create("v-allButtons", 1397), true)
, Tuple.Create(Tuple.Create(" ", 1409), Tuple.Create("navigation", 1410), true)
, Tuple.Create(Tuple.Create("", 1420), Tuple.Create<System.Object, System.Int32>(Model.Position, 1420), false)
, Tuple.Create(Tuple.Create("", 1437), Tuple.Create("Button", 1437), true)
);

            
            #line default
            #line hidden
            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// NextButtonDisplay, independent of NextButtonImageDisplay.
WriteAttribute("style", Tuple.Create(" style=\"", 1444), Tuple.Create("\"", 1485)
, Tuple.Create(Tuple.Create("", 1452), Tuple.Create("display:", 1452), true)
, Tuple.Create(Tuple.Create("", 1460), Tuple.Create<System.Object, System.Int32>(Model.NextButtonDisplay, 1460), false)
, Tuple.Create(Tuple.Create("", 1484), Tuple.Create(";", 1484), true)
);

            
            #line default
            #line hidden
// Image form of the next button.
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"image\"");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Same NextButtonToolTip as the text form.
WriteAttribute("title", Tuple.Create(" title=\"", 1520), Tuple.Create("\"", 1552)
, Tuple.Create(Tuple.Create("", 1528), Tuple.Create<System.Object, System.Int32>(Model.NextButtonToolTip, 1528), false)
);

            
            #line default
            #line hidden
// Fixed classes; visibility is set by the inline style that follows.
WriteLiteral(" class=\"nextButton hidden\"");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// A null NextButtonImageURL leaves out src.
WriteAttribute("src", Tuple.Create(" src=\"", 1579), Tuple.Create("\"", 1610)
, Tuple.Create(Tuple.Create("", 1585), Tuple.Create<System.Object, System.Int32>(Model.NextButtonImageURL, 1585), false)
);

            
            #line default
            #line hidden
// Prevents the image input from submitting.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Controlled by NextButtonImageDisplay.
WriteAttribute("style", Tuple.Create(" style=\"", 1647), Tuple.Create("\"", 1693)
, Tuple.Create(Tuple.Create("", 1655), Tuple.Create("display:", 1655), true)
, Tuple.Create(Tuple.Create("", 1663), Tuple.Create<System.Object, System.Int32>(Model.NextButtonImageDisplay, 1663), false)
, Tuple.Create(Tuple.Create("", 1692), Tuple.Create(";", 1692), true)
);

            
            #line default
            #line hidden
// Ends the next container and begins the quit container.
WriteLiteral(">\r\n        </div>\r\n\r\n        <div");

// Quit container, following the same pattern with Quit properties and the quitButton class.
WriteLiteral(" id=\"NavigationQuitContainer\"");

WriteLiteral(" data-class=\"quitButton\"");

WriteLiteral(" class=\"buttonContainer navigationQuitButton editLink prvEffects\"");

            
            #line 30 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// QuitContainerDisplay wraps both quit inputs.
WriteAttribute("style", Tuple.Create(" style=\"", 1845), Tuple.Create("\"", 1889)
, Tuple.Create(Tuple.Create("", 1853), Tuple.Create("display:", 1853), true)
, Tuple.Create(Tuple.Create("", 1861), Tuple.Create<System.Object, System.Int32>(Model.QuitContainerDisplay, 1861), false)
, Tuple.Create(Tuple.Create("", 1888), Tuple.Create(";", 1888), true)
);

            
            #line default
            #line hidden
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

            
            #line 31 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Quit label. A null QuitButtonText omits the value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 1925), Tuple.Create("\"", 1954)
, Tuple.Create(Tuple.Create("", 1933), Tuple.Create<System.Object, System.Int32>(Model.QuitButtonText, 1933), false)
);

            
            #line default
            #line hidden
// Click cancelled, so no submit happens.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 31 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// QuitButtonToolTip is encoded and shared with the image variant.
WriteAttribute("title", Tuple.Create(" title=\"", 1991), Tuple.Create("\"", 2023)
, Tuple.Create(Tuple.Create("", 1999), Tuple.Create<System.Object, System.Int32>(Model.QuitButtonToolTip, 1999), false)
);

            
            #line default
            #line hidden
            
            #line 31 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// With Position "Top" the result is class="quitButton themePreviewButton v-allButtons
// navigationTopButton".
WriteAttribute("class", Tuple.Create(" class=\"", 2024), Tuple.Create("\"", 2108)
, Tuple.Create(Tuple.Create("", 2032), Tuple.Create("quitButton", 2032), true)
, Tuple.Create(Tuple.Create(" ", 2042), Tuple.Create("themePreviewButton", 2043), true)
, Tuple.Create(Tuple.Create(" ", 2061), Tuple.Create("v-allButtons", 2062), true)
, Tuple.Create(Tuple.Create(" ", 2074), Tuple.Create("navigation", 2075), true)
, Tuple.Create(Tuple.Create("", 2085), Tuple.Create<System.Object, System.Int32>(Model.Position, 2085), false)
, Tuple.Create(Tuple.Create("", 2102), Tuple.Create("Button", 2102), true)
);

            
            #line default
            #line hidden
            
            #line 31 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// QuitButtonDisplay governs only this text input.
WriteAttribute("style", Tuple.Create(" style=\"", 2109), Tuple.Create("\"", 2150)
, Tuple.Create(Tuple.Create("", 2117), Tuple.Create("display:", 2117), true)
, Tuple.Create(Tuple.Create("", 2125), Tuple.Create<System.Object, System.Int32>(Model.QuitButtonDisplay, 2125), false)
, Tuple.Create(Tuple.Create("", 2149), Tuple.Create(";", 2149), true)
);

            
            #line default
            #line hidden
// Image form of the quit button.
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"image\"");

            
            #line 32 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Same tooltip as the text form.
WriteAttribute("title", Tuple.Create(" title=\"", 2185), Tuple.Create("\"", 2217)
, Tuple.Create(Tuple.Create("", 2193), Tuple.Create<System.Object, System.Int32>(Model.QuitButtonToolTip, 2193), false)
);

            
            #line default
            #line hidden
// Fixed classes, with display set inline below.
WriteLiteral(" class=\"quitButton hidden\"");

            
            #line 32 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// A null QuitButtonImageURL omits src.
WriteAttribute("src", Tuple.Create(" src=\"", 2244), Tuple.Create("\"", 2275)
, Tuple.Create(Tuple.Create("", 2250), Tuple.Create<System.Object, System.Int32>(Model.QuitButtonImageURL, 2250), false)
);

            
            #line default
            #line hidden
// Cancels the image input's submit.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 32 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Uses QuitButtonImageDisplay.
WriteAttribute("style", Tuple.Create(" style=\"", 2312), Tuple.Create("\"", 2358)
, Tuple.Create(Tuple.Create("", 2320), Tuple.Create("display:", 2320), true)
, Tuple.Create(Tuple.Create("", 2328), Tuple.Create<System.Object, System.Int32>(Model.QuitButtonImageDisplay, 2328), false)
, Tuple.Create(Tuple.Create("", 2357), Tuple.Create(";", 2357), true)
);

            
            #line default
            #line hidden
// Closes the quit container and opens the clear container.
WriteLiteral(">\r\n        </div>\r\n\r\n        <div");

// Clear container. Its inputs carry the clearButton class and read the Clear properties.
WriteLiteral(" id=\"NavigationClearContainer\"");

// The data-class written here is quitButton, the same value as the quit container's. Script
// reading data-class cannot tell these two containers apart by that attribute.
WriteLiteral(" data-class=\"quitButton\"");

// Its per-button class navigationClearButton separates it from the other containers in CSS
// selectors.
WriteLiteral(" class=\"buttonContainer navigationClearButton editLink prvEffects\"");

            
            #line 36 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// ClearContainerDisplay hides or shows both clear inputs.
WriteAttribute("style", Tuple.Create(" style=\"", 2512), Tuple.Create("\"", 2557)
, Tuple.Create(Tuple.Create("", 2520), Tuple.Create("display:", 2520), true)
, Tuple.Create(Tuple.Create("", 2528), Tuple.Create<System.Object, System.Int32>(Model.ClearContainerDisplay, 2528), false)
, Tuple.Create(Tuple.Create("", 2556), Tuple.Create(";", 2556), true)
);

            
            #line default
            #line hidden
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Clear label. A null ClearButtonText omits the value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 2593), Tuple.Create("\"", 2623)
, Tuple.Create(Tuple.Create("", 2601), Tuple.Create<System.Object, System.Int32>(Model.ClearButtonText, 2601), false)
);

            
            #line default
            #line hidden
// The onclick handler stops the submit.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// ClearButtonToolTip is shared by both clear inputs.
WriteAttribute("title", Tuple.Create(" title=\"", 2660), Tuple.Create("\"", 2693)
, Tuple.Create(Tuple.Create("", 2668), Tuple.Create<System.Object, System.Int32>(Model.ClearButtonToolTip, 2668), false)
);

            
            #line default
            #line hidden
            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// With Position "Top" the result is class="clearButton themePreviewButton v-allButtons
// navigationTopButton".
WriteAttribute("class", Tuple.Create(" class=\"", 2694), Tuple.Create("\"", 2779)
, Tuple.Create(Tuple.Create("", 2702), Tuple.Create("clearButton", 2702), true)
, Tuple.Create(Tuple.Create(" ", 2713), Tuple.Create("themePreviewButton", 2714), true)
, Tuple.Create(Tuple.Create(" ", 2732), Tuple.Create("v-allButtons", 2733), true)
, Tuple.Create(Tuple.Create(" ", 2745), Tuple.Create("navigation", 2746), true)
, Tuple.Create(Tuple.Create("", 2756), Tuple.Create<System.Object, System.Int32>(Model.Position, 2756), false)
, Tuple.Create(Tuple.Create("", 2773), Tuple.Create("Button", 2773), true)
);

            
            #line default
            #line hidden
            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// ClearButtonDisplay, for the text input only.
WriteAttribute("style", Tuple.Create(" style=\"", 2780), Tuple.Create("\"", 2822)
, Tuple.Create(Tuple.Create("", 2788), Tuple.Create("display:", 2788), true)
, Tuple.Create(Tuple.Create("", 2796), Tuple.Create<System.Object, System.Int32>(Model.ClearButtonDisplay, 2796), false)
, Tuple.Create(Tuple.Create("", 2821), Tuple.Create(";", 2821), true)
);

            
            #line default
            #line hidden
// Image form of the clear button.
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"image\"");

            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Same tooltip source as the text form.
WriteAttribute("title", Tuple.Create(" title=\"", 2857), Tuple.Create("\"", 2890)
, Tuple.Create(Tuple.Create("", 2865), Tuple.Create<System.Object, System.Int32>(Model.ClearButtonToolTip, 2865), false)
);

            
            #line default
            #line hidden
// Fixed classes clearButton and hidden.
WriteLiteral(" class=\"clearButton hidden\"");

            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// A null ClearButtonImageURL omits src.
WriteAttribute("src", Tuple.Create(" src=\"", 2918), Tuple.Create("\"", 2950)
, Tuple.Create(Tuple.Create("", 2924), Tuple.Create<System.Object, System.Int32>(Model.ClearButtonImageURL, 2924), false)
);

            
            #line default
            #line hidden
// Cancels the image submit.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Controlled by ClearButtonImageDisplay.
WriteAttribute("style", Tuple.Create(" style=\"", 2987), Tuple.Create("\"", 3034)
, Tuple.Create(Tuple.Create("", 2995), Tuple.Create("display:", 2995), true)
, Tuple.Create(Tuple.Create("", 3003), Tuple.Create<System.Object, System.Int32>(Model.ClearButtonImageDisplay, 3003), false)
, Tuple.Create(Tuple.Create("", 3033), Tuple.Create(";", 3033), true)
);

            
            #line default
            #line hidden
// Ends the clear container and begins the terminate container, the last of the five.
WriteLiteral(">\r\n        </div>\r\n\r\n        <div");

// Terminate container. Its data-class and inner class are both terminateButton.
WriteLiteral(" id=\"NavigationTerminateContainer\"");

WriteLiteral(" data-class=\"terminateButton\"");

WriteLiteral(" class=\"buttonContainer navigationTerminateButton editLink prvEffects\"");

            
            #line 42 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// TerminateContainerDisplay controls both terminate inputs.
WriteAttribute("style", Tuple.Create(" style=\"", 3201), Tuple.Create("\"", 3250)
, Tuple.Create(Tuple.Create("", 3209), Tuple.Create("display:", 3209), true)
, Tuple.Create(Tuple.Create("", 3217), Tuple.Create<System.Object, System.Int32>(Model.TerminateContainerDisplay, 3217), false)
, Tuple.Create(Tuple.Create("", 3249), Tuple.Create(";", 3249), true)
);

            
            #line default
            #line hidden
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

            
            #line 43 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Terminate label. A null TerminateButtonText omits the value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 3286), Tuple.Create("\"", 3320)
, Tuple.Create(Tuple.Create("", 3294), Tuple.Create<System.Object, System.Int32>(Model.TerminateButtonText, 3294), false)
);

            
            #line default
            #line hidden
// Click returns false, so nothing is submitted.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 43 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// TerminateButtonToolTip is encoded and shared with the image form.
WriteAttribute("title", Tuple.Create(" title=\"", 3357), Tuple.Create("\"", 3394)
, Tuple.Create(Tuple.Create("", 3365), Tuple.Create<System.Object, System.Int32>(Model.TerminateButtonToolTip, 3365), false)
);

            
            #line default
            #line hidden
            
            #line 43 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// With Position "Top" the result is class="terminateButton themePreviewButton v-allButtons
// navigationTopButton".
WriteAttribute("class", Tuple.Create(" class=\"", 3395), Tuple.Create("\"", 3484)
, Tuple.Create(Tuple.Create("", 3403), Tuple.Create("terminateButton", 3403), true)
, Tuple.Create(Tuple.Create(" ", 3418), Tuple.Create("themePreviewButton", 3419), true)
, Tuple.Create(Tuple.Create(" ", 3437), Tuple.Create("v-allButtons", 3438), true)
, Tuple.Create(Tuple.Create(" ", 3450), Tuple.Create("navigation", 3451), true)
, Tuple.Create(Tuple.Create("", 3461), Tuple.Create<System.Object, System.Int32>(Model.Position, 3461), false)
, Tuple.Create(Tuple.Create("", 3478), Tuple.Create("Button", 3478), true)
);

            
            #line default
            #line hidden
            
            #line 43 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// TerminateButtonDisplay applies to the text form only.
WriteAttribute("style", Tuple.Create(" style=\"", 3485), Tuple.Create("\"", 3531)
, Tuple.Create(Tuple.Create("", 3493), Tuple.Create("display:", 3493), true)
, Tuple.Create(Tuple.Create("", 3501), Tuple.Create<System.Object, System.Int32>(Model.TerminateButtonDisplay, 3501), false)
, Tuple.Create(Tuple.Create("", 3530), Tuple.Create(";", 3530), true)
);

            
            #line default
            #line hidden
// Image form of the terminate button.
WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"image\"");

            
            #line 44 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Same tooltip as the text form.
WriteAttribute("title", Tuple.Create(" title=\"", 3566), Tuple.Create("\"", 3603)
, Tuple.Create(Tuple.Create("", 3574), Tuple.Create<System.Object, System.Int32>(Model.TerminateButtonToolTip, 3574), false)
);

            
            #line default
            #line hidden
// Fixed classes, with inline display below.
WriteLiteral(" class=\"terminateButton hidden\"");

            
            #line 44 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// A null TerminateButtonImageURL omits src.
WriteAttribute("src", Tuple.Create(" src=\"", 3635), Tuple.Create("\"", 3671)
, Tuple.Create(Tuple.Create("", 3641), Tuple.Create<System.Object, System.Int32>(Model.TerminateButtonImageURL, 3641), false)
);

            
            #line default
            #line hidden
// Prevents submission from the image input.
WriteLiteral(" onclick=\"javascript: return false;\"");

            
            #line 44 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_NavigationBarControl.cshtml"
// Uses TerminateButtonImageDisplay. This is the last model-driven value written.
WriteAttribute("style", Tuple.Create(" style=\"", 3708), Tuple.Create("\"", 3759)
, Tuple.Create(Tuple.Create("", 3716), Tuple.Create("display:", 3716), true)
, Tuple.Create(Tuple.Create("", 3724), Tuple.Create<System.Object, System.Int32>(Model.TerminateButtonImageDisplay, 3724), false)
, Tuple.Create(Tuple.Create("", 3758), Tuple.Create(";", 3758), true)
);

            
            #line default
            #line hidden
// Closes, in order, the terminate container, the inner bar and the outer container. This literal
// must balance the three divs opened earlier in Execute.
WriteLiteral(">\r\n        </div>\r\n    </div>\r\n</div>\r\n<div");

// The trailing empty div is a sibling of the outer container, not inside it. Its clear class is
// fixed, so its effect depends on stylesheet rules for that class.
WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>");

        }
    }
}
#pragma warning restore 1591
