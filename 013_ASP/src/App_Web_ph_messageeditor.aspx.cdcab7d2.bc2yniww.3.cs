/*
 * Builds the server control tree for a message-editing page and serves it as an HTTP handler on
 * top of the MessageEditor base class. The constructor loads a shared string resource and a
 * one-file dependency list once per type. FrameworkInitialize then points the page at that
 * resource and calls __BuildControlTree, which adds the head first and then a form holding a
 * script manager, the editor block and a window manager. Each builder method creates one control,
 * stores it in the page field of the same name, sets its properties and attaches its children, so
 * the call nesting matches the element nesting of the rendered page. Static text between controls
 * is added as literal controls in document order, so reordering the calls reorders the output.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Telerik.Web.UI;
    using Torrira.Agent;

    
    /// <summary>
    /// messageeditor_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class messageeditor_aspx : Torrira.Agent.MessageEditor, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call so that later instances skip rereading the string
        /// resource and dependency list; until then the two fields below are null.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// String resource shared by all instances; FrameworkInitialize passes it to
        /// SetStringResourcePointer so that resource-based literals can read slices of it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list for this page's own file, added to each request's file
        /// dependencies in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path first, then on the first instance only reads the string
        /// resource and wraps the one-entry dependency array; later instances only set the path.
        /// The flag is set last, so if reading the resource throws, it stays false and the next
        /// instance tries again.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public messageeditor_aspx() {
            this.AppRelativeVirtualPath = "~/MessageEditor.aspx";
            if ((ASP.messageeditor_aspx.__initialized == false)) {
                ASP.messageeditor_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies = new string[1];
dependencies[0] = "~/MessageEditor.aspx";
                ASP.messageeditor_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.messageeditor_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// This is used strictly as part of the typed Profile support.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile; if the context holds a profile of
                // another type, the cast throws InvalidCastException.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// This is used strictly as part of the typed Application support.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application instance to global_asax, throwing
                // InvalidCastException if the application object is some other type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the page title; its only child is the literal token text, and the head builder
        /// adds it as the first child of the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_Message##"));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the stylesheet link; rel and type are set as raw attributes through
        /// IAttributeAccessor, so they render exactly as written next to the href.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "css/Ph_MessageEditor.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the code block placed in the head and stores it in RadCodeBlock1; its only
        /// content is one literal taken from the shared string resource rather than from an inline
        /// string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Telerik.Web.UI.RadCodeBlock __BuildControlRadCodeBlock1() {
            Telerik.Web.UI.RadCodeBlock @__ctrl;
            @__ctrl = new Telerik.Web.UI.RadCodeBlock();
            this.RadCodeBlock1 = @__ctrl;
            @__ctrl.ID = "RadCodeBlock1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Reads the slice at offset 0 with size 4046 from the resource installed by
            // SetStringResourcePointer, with the third argument marking it as ASCII-only. This
            // depends on FrameworkInitialize setting the pointer before it builds the tree; if
            // those two calls were swapped, there would be no resource to read.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(0, 
                            4046, 
                            true));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the page head, stores it in MessageEditorHederId and appends the title,
        /// stylesheet link and code block in that order, so the code block renders after the
        /// stylesheet.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlMessageEditorHederId() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.MessageEditorHederId = @__ctrl;
            @__ctrl.ID = "MessageEditorHederId";
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            Telerik.Web.UI.RadCodeBlock @__ctrl3 = this.__BuildControlRadCodeBlock1();
            @__parser.AddParsedSubObject(@__ctrl3);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the script manager and stores it in RadScriptManager1; the form builder adds it
        /// as the form's first control, ahead of the editor block and the window manager.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Telerik.Web.UI.RadScriptManager __BuildControlRadScriptManager1() {
            Telerik.Web.UI.RadScriptManager @__ctrl;
            @__ctrl = new Telerik.Web.UI.RadScriptManager();
            this.RadScriptManager1 = @__ctrl;
            @__ctrl.ID = "RadScriptManager1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the send button, 70 by 51 pixels, and stores it in btnSendMsg; the editor block
        /// places it in the first table cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlbtnSendMsg() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnSendMsg = @__ctrl;
            // The theme skin is applied before any property is set, so the ID, size, text and
            // client handler assigned below take precedence over skin values; the other skinned
            // controls follow the same order.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnSendMsg";
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(51D, System.Web.UI.WebControls.UnitType.Pixel);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "left:0px;  \r\n                                    top: 0px");
            @__ctrl.Text = "##PH_Send##";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(70D, System.Web.UI.WebControls.UnitType.Pixel);
            // The client function's return value controls the postback: if OnClientSendClick
            // returns false, the form is not submitted and no server-side click runs.
            @__ctrl.OnClientClick = "javascript:return OnClientSendClick();";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlbtnTo() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnTo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnTo";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Text = "##PH_To##...";
            // The trailing return false cancels the submit every time, so clicking this button
            // only runs OnClientSelectContact in the browser and never posts the form itself.
            @__ctrl.OnClientClick = "OnClientSelectContact();return false;";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds an empty, smaller-font label 60 pixels wide that floats left, sharing the second
        /// cell with the To button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControllblTo() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblTo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblTo";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Font.Size = System.Web.UI.WebControls.FontUnit.Smaller;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:left");
            @__ctrl.Text = "";
            @__ctrl.Visible = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControltextBoxTo() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.textBoxTo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "textBoxTo";
            @__ctrl.Columns = 62;
            @__ctrl.Text = "";
            // Read-only, so on postback the server ignores any posted value and keeps the text
            // assigned in code. Because view state is off for the page, that text starts empty on
            // every request unless server code sets it.
            @__ctrl.ReadOnly = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the date label in a smaller font; it renders after the recipient box in the same
        /// cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControllblDate() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblDate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblDate";
            // The text is fixed here, so any other date must be assigned by server code on each
            // request.
            @__ctrl.Text = "Send: 9/15/2010 12:12:26 PM";
            @__ctrl.Font.Size = System.Web.UI.WebControls.FontUnit.Smaller;
            return @__ctrl;
        }
        
        /// <summary>
        /// The first of four hidden fields built the same way, each starting empty. HiddenField
        /// reads its value from posted form data, so values written into these fields in the
        /// browser reach the server even with view state disabled.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField __BuildControlFieldUserID() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.FieldUserID = @__ctrl;
            @__ctrl.ID = "FieldUserID";
            @__ctrl.Value = "";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField __BuildControlFieldUserName() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.FieldUserName = @__ctrl;
            @__ctrl.ID = "FieldUserName";
            @__ctrl.Value = "";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField __BuildControlFieldFullName() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.FieldFullName = @__ctrl;
            @__ctrl.ID = "FieldFullName";
            @__ctrl.Value = "";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField __BuildControlFieldCreationDate() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.FieldCreationDate = @__ctrl;
            @__ctrl.ID = "FieldCreationDate";
            @__ctrl.Value = "";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the subject caption; the CssClass value matches the control ID, and that class
        /// name is what stylesheets can target.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControllblSubject() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblSubject = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblSubject";
            @__ctrl.CssClass = "lblSubject";
            @__ctrl.Text = "##PH_Subject##:";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the single-line subject box, 92 columns wide. Unlike the recipient box it is
        /// editable, so its posted text is loaded on postback.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlTextSubject() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.TextSubject = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "TextSubject";
            @__ctrl.Columns = 92;
            @__ctrl.Text = "";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the message body as a multi-line box of 17 rows by 89 columns with wrapping on,
        /// which renders as a textarea with the inline margins below.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlTextBody() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.TextBody = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "TextBody";
            @__ctrl.Columns = 89;
            @__ctrl.Rows = 17;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left:2px; margin-bottom:5px;");
            @__ctrl.Text = "";
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            @__ctrl.Wrap = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the editor block and stores it in DivNewMsg. Inside it is a two-row table: row
        /// one holds the send button, the To button with its label, and the recipient box, date and
        /// hidden fields. Row two holds the subject caption and subject box. The body box follows
        /// after the table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDivNewMsg() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DivNewMsg = @__ctrl;
            @__ctrl.ID = "DivNewMsg";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "DivNewMsg");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The first cell uses rowspan 2, so the send button sits beside both the recipient row
            // and the subject row.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                 <table style=\"position: relative; width: 100%;\">\r\n                    " +
                        "<tr width=\"100%\">\r\n                        <td rowspan=\"2\" id=\"tdSend\" style=\"width:3" +
                        "%; text-align: left;\">\r\n                             "));
            System.Web.UI.WebControls.Button @__ctrl1 = this.__BuildControlbtnSendMsg();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        </td>
                        <td style=""width:5%; margin-left:0px; text-align:left"">
                          "));
            // The To button and its label share the second cell; the literal between them is only
            // whitespace.
            System.Web.UI.WebControls.Button @__ctrl2 = this.__BuildControlbtnTo();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                          "));
            System.Web.UI.WebControls.Label @__ctrl3 = this.__BuildControllblTo();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </td>\r\n                        <td style=\"width:8" +
                        "8%\" id=\"tdToId\"  >\r\n                          "));
            // The wide third cell holds the recipient box, date label and all four hidden fields,
            // in that order, separated only by whitespace literals.
            System.Web.UI.WebControls.TextBox @__ctrl4 = this.__BuildControltextBoxTo();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                          "));
            System.Web.UI.WebControls.Label @__ctrl5 = this.__BuildControllblDate();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                          "));
            System.Web.UI.WebControls.HiddenField @__ctrl6 = this.__BuildControlFieldUserID();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                          "));
            System.Web.UI.WebControls.HiddenField @__ctrl7 = this.__BuildControlFieldUserName();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                          "));
            System.Web.UI.WebControls.HiddenField @__ctrl8 = this.__BuildControlFieldFullName();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                          "));
            System.Web.UI.WebControls.HiddenField @__ctrl9 = this.__BuildControlFieldCreationDate();
            @__parser.AddParsedSubObject(@__ctrl9);
            // Closes row one and opens row two, whose first cell lines up with the To column.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        </td>
                    </tr>
                    <tr width=""100%"">
                       <td style=""width:5%; margin-left:0px;text-align:left"">
                         "));
            System.Web.UI.WebControls.Label @__ctrl10 = this.__BuildControllblSubject();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                       </td>\r\n                       <td >\r\n                          "));
            System.Web.UI.WebControls.TextBox @__ctrl11 = this.__BuildControlTextSubject();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                       </td>\r\n                    </tr>\r\n                 <" +
                        "/table>\r\n                 "));
            // The body box is added after the closing table tag, so it renders below the table but
            // still inside the div.
            System.Web.UI.WebControls.TextBox @__ctrl12 = this.__BuildControlTextBody();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("       \r\n                 \r\n             "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the modal window stored in radCreateMsgWindow, 680 by 360 pixels, with close as
        /// its only allowed behavior and no status bar. It is positioned relative to the element
        /// with ID RadWinNewItem, and closing it calls the client function OnClientclose.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Telerik.Web.UI.RadWindow __BuildControlradCreateMsgWindow() {
            Telerik.Web.UI.RadWindow @__ctrl;
            @__ctrl = new Telerik.Web.UI.RadWindow();
            this.radCreateMsgWindow = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "radCreateMsgWindow";
            @__ctrl.Behaviors = Telerik.Web.UI.WindowBehaviors.Close;
            @__ctrl.Modal = true;
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(360D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.OnClientClose = "OnClientclose";
            @__ctrl.VisibleStatusbar = false;
            @__ctrl.OffsetElementID = "RadWinNewItem";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(680D, System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the single window to the collection it is given; the manager builder passes its own
        /// Windows collection, so the window belongs to the manager and is not placed in the form
        /// on its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control4(Telerik.Web.UI.WindowCollection __ctrl) {
            Telerik.Web.UI.RadWindow @__ctrl1 = this.__BuildControlradCreateMsgWindow();
            __ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Builds the window manager stored in RadWMNewAgMsg with close-only behavior and no status
        /// bar. Its window list is filled before the manager is returned and added to the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Telerik.Web.UI.RadWindowManager __BuildControlRadWMNewAgMsg() {
            Telerik.Web.UI.RadWindowManager @__ctrl;
            @__ctrl = new Telerik.Web.UI.RadWindowManager();
            this.RadWMNewAgMsg = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "RadWMNewAgMsg";
            @__ctrl.Behaviors = Telerik.Web.UI.WindowBehaviors.Close;
            @__ctrl.VisibleStatusbar = false;
            this.__BuildControl__control4(@__ctrl.Windows);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form stored in formewMail and adds, in order, the script manager, the editor
        /// block, a clearing div that ends any floats from the block, and the window manager.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlformewMail() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.formewMail = @__ctrl;
            @__ctrl.ID = "formewMail";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            Telerik.Web.UI.RadScriptManager @__ctrl1 = this.__BuildControlRadScriptManager1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.__BuildControlDivNewMsg();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n            <div style=\"clear:both\"></div>\r\n            "));
            Telerik.Web.UI.RadWindowManager @__ctrl3 = this.__BuildControlRadWMNewAgMsg();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Turns off view state for the page and every child before anything is added, and calls
        /// InitializeCulture before any control exists. It then emits the doctype and opening html
        /// tag, the head, the body containing the form, and the closing tags, in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(ASP.messageeditor_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"

<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">

<html xmlns=""http://www.w3.org/1999/xhtml"" >
"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.__BuildControlMessageEditorHederId();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
<body>
    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlformewMail();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
</body>
</html>"));
        }
        
        /// <summary>
        /// The order here matters: the base class initializes first, then the string resource
        /// pointer is set, and only after that is the control tree built, because the head's code
        /// block reads from that resource while it is being built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.messageeditor_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            // Adds the dependency list that the first constructor call cached in the static field.
            this.AddWrappedFileDependencies(ASP.messageeditor_aspx.__fileDependencies);
            // Enables request validation, so later reads of form, query string or cookie values
            // are checked and throw HttpRequestValidationException on input the framework flags.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing one, so every instance of this page type
        /// reports the same code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1640632918;
        }
        
        /// <summary>
        /// Hands the request to the base page handler, which runs the page lifecycle, including
        /// FrameworkInitialize above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
