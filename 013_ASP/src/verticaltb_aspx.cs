/*
 * Builds the server-side control tree for a vertical toolbar page and streams its markup, most of
 * which is read from a shared string resource by byte offset and length. The constructor fills the
 * static resource and dependency fields once, FrameworkInitialize points the page at that resource
 * and calls the tree builder, and the builder composes the head and the form from the smaller
 * build methods. The head renders through a custom delegate that writes script tags stamped with
 * the application version. Four table rows inside the form start hidden and carry element IDs and
 * class names.
 */
namespace ASP {
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Derives from the VerticalTb page class, so this class only assembles markup and controls
    /// around it. IRequiresSessionState gives the request read-write session access, and
    /// IHttpHandler lets the runtime hand requests straight to ProcessRequest.
    /// </summary>
    public class verticaltb_aspx : global::Torrira.Agent.VerticalTb, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page; once true, later constructors
        /// skip the one-time loading below.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared handle to the page's string resource. Every offset and length passed to
        /// WriteUTF8ResourceString and CreateResourceBasedLiteralControl is a range inside this
        /// resource.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Shared wrapped dependency list, built once from the page's own virtual path and attached
        /// to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path first, then, on the first instance only, reads the string
        /// resource and wraps the file dependencies into the static fields. Later instances reuse
        /// those objects and do not reload them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public verticaltb_aspx() {
            this.AppRelativeVirtualPath = "~/VerticalTb.aspx";
            if ((global::ASP.verticaltb_aspx.@__initialized == false)) {
                global::ASP.verticaltb_aspx.@__stringResource = this.ReadStringResource();
                global::ASP.verticaltb_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/VerticalTb.aspx"});
                global::ASP.verticaltb_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Exposes the request's profile as DefaultProfile. The explicit cast throws
        /// InvalidCastException if Context.Profile holds some other profile type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the running application object; like Profile, the cast throws if the
        /// instance is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the title element with a single literal child holding the page title text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("Torrira Agent - Vertical Toolbar Page"));
            return @__ctrl;
        }
        
        /// <summary>
        /// The stylesheet links below differ only in Href. type and rel are set as raw attributes,
        /// so they are written out exactly as given.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            @__ctrl.Href = "css/VerticalTb.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "Stylesheet");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            @__ctrl.Href = "js/dialpad.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "Stylesheet");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            @__ctrl.Href = "css/smoothness/jquery-ui-1.10.3.custom.css";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "Stylesheet");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl4 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Replaces the head's default child rendering with @__RenderHead1, so only what that
            // method writes reaches the output.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderHead1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the four head children by index and then writes the rest of the head as raw
        /// text. Each script src ends in "?v=" followed by GetApplicationVersion(), so the URL
        /// changes whenever that value changes and a URL-keyed browser cache fetches the script
        /// again.
        /// </summary>
        private void @__RenderHead1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            parameterContainer.Controls[1].RenderControl(@__w);
            parameterContainer.Controls[2].RenderControl(@__w);
            parameterContainer.Controls[3].RenderControl(@__w);
            // Writes 283 bytes starting at offset 17696. That range ends at 17979, exactly where
            // the final resource write below starts.
            this.WriteUTF8ResourceString(@__w, 17696, 283, true);
            @__w.Write(this.GetApplicationVersion());
            // Each literal closes the previous script tag's src attribute and opens the next one,
            // leaving the version to be appended by the following Write.
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/ha" +
                    "shtable.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/App" +
                    "lication.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/Lo" +
                    "gger.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/Dia" +
                    "logBox.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/Dia" +
                    "log.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/ver" +
                    "ticalTBView.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n   \r\n    <script src=\"" +
                    "js/Ph_Scripts.js?v=");
            @__w.Write(this.GetApplicationVersion());
            // Writes 80675 bytes from offset 17979, ending at 98654, which is where the form's
            // first resource literal begins. The text after the last version value comes entirely
            // from this range.
            this.WriteUTF8ResourceString(@__w, 17979, 80675, false);
        }
        
        /// <summary>
        /// Builds the image stored in imgNoSample. The stylesheet skin is applied before ID and the
        /// other properties are set, so any value assigned here overrides the skin. ImageUrl uses
        /// "~/", which is resolved against the application root when rendered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Image @__BuildControlimgNoSample() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Image();
            this.imgNoSample = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "imgNoSample";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onmouseover", "");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "");
            @__ctrl.ImageUrl = "~/Images/NoSampleNew.png";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tilte", "");
            @__ctrl.ImageAlign = global::System.Web.UI.WebControls.ImageAlign.Middle;
            return @__ctrl;
        }

        /// <summary>
        /// Wraps imgNoSample in a td cell, with whitespace literals kept on either side of the
        /// image.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control7() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControlimgNoSample();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the single cell through the row's Cells collection rather than AddParsedSubObject,
        /// which is how HtmlTableRow holds its cells.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control6(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Builds the row stored in trNoSample. It renders with display:none, so it stays hidden
        /// until something on the client changes that style. It shares the vtDynamicInfo class with
        /// the recording and playing rows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControltrNoSample() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            this.trNoSample = @__ctrl;
            @__ctrl.ID = "trNoSample";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "vtNoSampleLogo vtDynamicInfo");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            this.@__BuildControl__control6(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// The cell holds only literal markup: a span whose ##PH_NOMORESAMPLE## token is emitted
        /// unchanged, since nothing in this class replaces it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control9() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                <span id=\"trNoSampleTxtSpan\">##PH_NOMORESAMPLE##</span>\r\n   " +
                        "         "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control8(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Builds the hidden row stored in trNoSampleTxt. Unlike the other three rows, it has only
        /// the vtNoSampleText class and not vtDynamicInfo.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControltrNoSampleTxt() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            this.trNoSampleTxt = @__ctrl;
            @__ctrl.ID = "trNoSampleTxt";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "vtNoSampleText");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            this.@__BuildControl__control8(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds imgRecord with a fixed 20-pixel height. Only the height is set, so the width
        /// follows the image unless the skin sets one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Image @__BuildControlimgRecord() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Image();
            this.imgRecord = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "imgRecord";
            @__ctrl.Height = new global::System.Web.UI.WebControls.Unit(20, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.ImageUrl = "~/Images/RecordAnimation2.png";
            @__ctrl.ImageAlign = global::System.Web.UI.WebControls.ImageAlign.Middle;
            return @__ctrl;
        }

        /// <summary>
        /// Places imgRecord, then a span with ID spRec holding the ##PH_Record_Short## token, in
        /// one cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control11() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControlimgRecord();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                <span id=\"spRec\">##PH_Record_Short##</span>\r\n            "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control10(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control11();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Builds the hidden row stored in trRecording, classed vtRecording and vtDynamicInfo.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControltrRecording() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            this.trRecording = @__ctrl;
            @__ctrl.ID = "trRecording";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "vtRecording vtDynamicInfo");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            this.@__BuildControl__control10(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds imgPlay the same way as imgRecord: skin applied first, a 20-pixel height, and
        /// middle alignment.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Image @__BuildControlimgPlay() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Image();
            this.imgPlay = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "imgPlay";
            @__ctrl.Height = new global::System.Web.UI.WebControls.Unit(20, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.ImageUrl = "~/Images/PlayAnimation2.png";
            @__ctrl.ImageAlign = global::System.Web.UI.WebControls.ImageAlign.Middle;
            return @__ctrl;
        }
        
        /// <summary>
        /// Places imgPlay, then a span with ID spPlay holding the ##PH_Play_Short## token, in one
        /// cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control13() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControlimgPlay();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                <span id=\"spPlay\">##PH_Play_Short##</span>\r\n            "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control12(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control13();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Builds the hidden row stored in trPlaying, classed vtPlaying and vtDynamicInfo.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControltrPlaying() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            this.trPlaying = @__ctrl;
            @__ctrl.ID = "trPlaying";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "vtPlaying vtDynamicInfo");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            this.@__BuildControl__control12(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds form1. Its children, in order, are a resource literal, the rows trNoSample,
        /// trNoSampleTxt, trRecording and trPlaying with whitespace literals between them, and a
        /// closing resource literal. The rows render in exactly this order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Resource range 98654 to 105998, 7344 bytes, which starts right where the head's last
            // range ended.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(98654, 7344, true));
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl1 = this.@__BuildControltrNoSample();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n        \r\n        "));
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl2 = this.@__BuildControltrNoSampleTxt();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n        "));
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl3 = this.@__BuildControltrRecording();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n        "));
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl4 = this.@__BuildControltrPlaying();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Resource range 105998 to 108902, 2904 bytes, which ends exactly where the literal
            // between head and form begins.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(105998, 2904, true));
            return @__ctrl;
        }
        
        /// <summary>
        /// Turns view state off for the page, then calls InitializeCulture before any control is
        /// built. It then adds, in order, the doctype and opening html literal, the head, the
        /// resource range 108902 to 111856, the form, and the closing body and html literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.verticaltb_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://w" +
                        "ww.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w" +
                        "3.org/1999/xhtml\" >\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(108902, 2954, true));
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.verticaltb_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.verticaltb_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant rather than computing a value at run time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1939910837;
        }
        
        /// <summary>
        /// Passes each request straight to the base page pipeline, which runs the page lifecycle
        /// over the tree built above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
