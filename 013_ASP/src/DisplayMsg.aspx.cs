/*
 * Builds a message pop-up page's control tree on each request. The head holds a title, a
 * stylesheet link and a block of stored markup. The form holds a From row, a sent-date row, a
 * subject row with both a label and a text box, a multi-line body box, a client-side close button
 * and a server reply button. FrameworkInitialize calls __BuildControlTree, which calls the head
 * and form builders. Each builder creates one control, stores it in the matching base-class field
 * and appends children in document order, so call order equals output order. The first instance
 * fills the static fields and every later instance shares them.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page class for the message pop-up. It builds the control tree declared in DisplayMsg.aspx on
    /// top of Torrira.Agent.DisplayMsg, which supplies the fields assigned here and the
    /// btnAction_Click handler. IRequiresSessionState gives each request read-write session access.
    /// </summary>
    public class displaymsg_aspx : Torrira.Agent.DisplayMsg, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true once the first instance has cached the string resource and the file
        /// dependencies, so later constructors skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the page's string resource, the store of static markup that
        /// CreateResourceBasedLiteralControl reads from. It is shared by every instance of this
        /// page type.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list, added to each response by FrameworkInitialize so the response
        /// depends on the page's markup file.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public displaymsg_aspx() {
            // The app-relative path identifies this page to the framework, which uses it when
            // resolving relative paths such as the stylesheet link.
            this.AppRelativeVirtualPath = "~/DisplayMsg.aspx";
            // Only the first instance enters this block; once the flag is set, every later
            // constructor leaves the cached values as they are.
            if ((displaymsg_aspx.__initialized == false)) {
                // This must be read before any request builds its tree, because
                // FrameworkInitialize points the page at this resource before the builders run.
                displaymsg_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                // The only dependency is the page's own markup file.
                dependencies[0] = "~/DisplayMsg.aspx";
                displaymsg_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                displaymsg_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request's profile. The cast throws InvalidCastException if the profile
        /// is of another type, and a null profile comes back as null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the application object serving this request to global_asax, so members declared
        /// there can be reached from the page.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Creates the title element and stores it in pgtitle, which makes its text reachable from
        /// code. Its only child is the literal token ##PH_Message##, and no code in this class
        /// swaps that token for other text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControlpgtitle() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            this.pgtitle = @__ctrl;
            @__ctrl.ID = "pgtitle";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_Message##"));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the stylesheet link with a relative Href. It has no ID and no field, so it can
        /// only be reached by its position among Head1's children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "css/DisplayMsg.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }

        /// <summary>
        /// Builds the head. The title goes first, then the stylesheet link, then a block of stored
        /// markup, and they render in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // The tag name is passed so the element renders as head.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.__BuildControlpgtitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlLink __ctrl2;
            __ctrl2 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(__ctrl2);
            // This block's text is read from the string resource that FrameworkInitialize pointed
            // the page at. Without that pointer, there is nothing here to read.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(318728, 1013, true));
            return @__ctrl;
        }

        /// <summary>
        /// Header cell of the From row. Its text is the ##PH_To## token and a colon, wrapped in the
        /// whitespace of the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tdinfohdr");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t\t##PH_To##:\r\n\t\t\t\t"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the sender label and stores it in lblFrom. Its text starts empty, so the cell
        /// shows nothing unless code sets it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblFrom() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblFrom = @__ctrl;
            // The skin is applied before the properties below, so those explicit values override
            // anything the theme sets.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblFrom";
            @__ctrl.Text = "";
            return @__ctrl;
        }

        /// <summary>
        /// Value cell of the From row. It holds lblFrom between two whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tdinfoval");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t\t"));
            System.Web.UI.WebControls.Label __ctrl1;
            __ctrl1 = this.__BuildControllblFrom();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t"));
            return @__ctrl;
        }

        /// <summary>
        /// Adds the header cell and then the value cell to trFrom's cells; this order sets the
        /// column order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control3(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1;
            __ctrl1 = this.__BuildControl__control4();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2;
            __ctrl2 = this.__BuildControl__control5();
            @__ctrl.Add(__ctrl2);
        }

        /// <summary>
        /// Creates the From row and stores it in trFrom, which makes the whole row reachable from
        /// code as one control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow __BuildControltrFrom() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            this.trFrom = @__ctrl;
            @__ctrl.ID = "trFrom";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "trinfo");
            // Cells go in through the row's Cells collection, not through AddParsedSubObject.
            this.__BuildControl__control3(@__ctrl.Cells);
            return @__ctrl;
        }

        /// <summary>
        /// Header cell of the sent-date row. It shows the ##PH_MessageSendDate## token and a colon.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tdinfohdr");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t\t##PH_MessageSendDate##:\r\n\t\t\t\t"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the sent-date label and stores it in lblWhen. It stays empty until code sets its
        /// text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblWhen() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblWhen = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblWhen";
            @__ctrl.Text = "";
            return @__ctrl;
        }

        /// <summary>
        /// Value cell of the sent-date row. It holds lblWhen between two whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control8() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tdinfoval");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t\t"));
            System.Web.UI.WebControls.Label __ctrl1;
            __ctrl1 = this.__BuildControllblWhen();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t"));
            return @__ctrl;
        }

        /// <summary>
        /// Adds the header cell and then the value cell to trSent's cells, in that column order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control6(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1;
            __ctrl1 = this.__BuildControl__control7();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2;
            __ctrl2 = this.__BuildControl__control8();
            @__ctrl.Add(__ctrl2);
        }

        /// <summary>
        /// Creates the sent-date row and stores it in trSent, so the row can be reached from code
        /// as one control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow __BuildControltrSent() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            this.trSent = @__ctrl;
            @__ctrl.ID = "trSent";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "trinfo");
            this.__BuildControl__control6(@__ctrl.Cells);
            return @__ctrl;
        }

        /// <summary>
        /// Creates the subject label and stores it in lblSubj, with empty text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblSubj() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblSubj = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblSubj";
            @__ctrl.Text = "";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the subject text box and stores it in txtSubject. It shares a cell with lblSubj,
        /// and which of the two is shown is not decided here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtSubject() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtSubject = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtSubject";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the body box. It is 300 pixels high, takes the full width of its cell and has a
        /// white background.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlMsgBody() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.MsgBody = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "MsgBody";
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(300, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Percentage);
            // MultiLine makes the box render as a textarea, which the Height and Width above then
            // size.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            @__ctrl.BackColor = System.Drawing.Color.White;
            return @__ctrl;
        }

        /// <summary>
        /// Creates the server reply button and stores it in btnAction. Its caption is the
        /// ##PH_Reply## token with a space on each side.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button __BuildControlbtnAction() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnAction = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnAction";
            @__ctrl.Text = " ##PH_Reply## ";
            // Removing the handler before adding it leaves exactly one subscription, even if this
            // builder runs twice on one page. One click then calls btnAction_Click once.
            @__ctrl.Click -= new System.EventHandler(this.btnAction_Click);
            @__ctrl.Click += new System.EventHandler(this.btnAction_Click);
            return @__ctrl;
        }

        /// <summary>
        /// Fills form1 in document order: From row, sent row, subject row, body box, then a row of
        /// buttons. Literal strings carry the table markup between the server controls. Moving a
        /// control therefore means splitting those strings at the matching place.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div>\r\n\t\t<table cellspacing=\"0\">\r\n\t\t\t"));
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl1;
            __ctrl1 = this.__BuildControltrFrom();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t"));
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl2;
            __ctrl2 = this.__BuildControltrSent();
            @__parser.AddParsedSubObject(__ctrl2);
            // The subject row is plain markup with no ID. Unlike trFrom and trSent it cannot be
            // reached as a row from code; only lblSubj and txtSubject can.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t<tr class=\"trinfo\">\r\n\t\t\t\t<td class=\"tdinfohdr\">\r\n\t\t\t\t\t##PH_Subject##: \r\n\t\t\t\t</td>\r\n\t\t\t\t<td class=\"tdinfoval\">\r\n\t\t\t\t\t"));
            System.Web.UI.WebControls.Label __ctrl3;
            __ctrl3 = this.__BuildControllblSubj();
            @__parser.AddParsedSubObject(__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t\t"));
            System.Web.UI.WebControls.TextBox __ctrl4;
            __ctrl4 = this.__BuildControltxtSubject();
            @__parser.AddParsedSubObject(__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t\t<tr>\r\n\t\t\t\t<td colspan=\"2\">\r\n\t\t\t\t\t"));
            System.Web.UI.WebControls.TextBox __ctrl5;
            __ctrl5 = this.__BuildControlMsgBody();
            @__parser.AddParsedSubObject(__ctrl5);
            // btnClose is plain markup, not a server control. Its click runs the client function
            // onCloseWindow and never posts back.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t\t<tr class=\"buttons\">\t\t\t\t\r\n\t\t\t\t<td id=\"trbuttonsClose\">\r\n\t\t\t\t\t<input id=\"btnClose\" type=\"button\" value=\" ##PH_Close## \" onclick=\"onCloseWindow();\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t<td id=\"trbuttonsSend\">\r\n\t\t\t\t\t"));
            System.Web.UI.WebControls.Button __ctrl6;
            __ctrl6 = this.__BuildControlbtnAction();
            @__parser.AddParsedSubObject(__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t</table>\r\n    </div>\r\n    "));
            return @__ctrl;
        }

        /// <summary>
        /// Adds the page's own children: the doctype and opening html tag, the head, a body tag
        /// whose onload calls onPageLoaded, the form, then the closing tags.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(ASP.displaymsg_aspx @__ctrl) {
            // With view state off, values set on controls in code are not carried into the next
            // postback, so they have to be set again on each request.
            @__ctrl.EnableViewState = false;
            // Culture is set here, before any control is created, so it is already in place while
            // the tree is built.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n"));
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControlHead1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body onload=\"onPageLoaded();\">\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.__BuildControlform1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }

        /// <summary>
        /// Sets up the page for one request in a fixed order. It points the page at the cached
        /// string resource, builds the tree, adds the file dependency and then turns on request
        /// validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // This has to come before __BuildControlTree, because the head builder reads a block
            // of markup from this resource.
            this.SetStringResourcePointer(displaymsg_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            // Adds the cached dependency on the markup file to this response.
            this.AddWrappedFileDependencies(displaymsg_aspx.__fileDependencies);
            // After this call, any later read of form, query-string or cookie values that contain
            // markup-like text throws HttpRequestValidationException instead of returning the
            // value.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// The framework treats this fixed number as the identity of this page type when handling
        /// view state, so it must stay the same for this type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1352764314;
        }
        
        /// <summary>
        /// Hands the request to Page.ProcessRequest, which runs the page life cycle, including
        /// FrameworkInitialize.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
