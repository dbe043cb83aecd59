/*
 * Builds the IRA_Instructions page on top of Torrira.Agent.IRA_Instructions. The page shows notice
 * and instruction labels and three read-only text boxes for phone, code and PIN, followed by an
 * error span, all inside a form named IRAAgent with two hidden fields around the content. Builders
 * nest: the form builder calls the conf builder, which calls each label, div and text box builder
 * in the order the markup appears. The head is drawn by a custom render delegate instead of its
 * own rendering. That delegate mixes slices of the shared string resource with script tags whose
 * URLs carry GetApplicationVersion(). The constructor loads the resource once per type, so
 * FrameworkInitialize and the render delegate can read offsets from it. The rest of the setup
 * matches the other pages: view state off, file dependency, input validation.
 */
#pragma warning disable 1591

namespace ASP {
    /// <summary>
    ///ira_instructions_aspx 
    ///</summary>
    public class ira_instructions_aspx : Torrira.Agent.IRA_Instructions, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        
        /// <summary>
        /// Becomes true after the first constructor has loaded the resource and dependency objects
        /// that every later instance shares.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Large shared string resource. The head delegate and the conf builder read fixed offset
        /// and length slices of it, so those slices depend on this exact resource.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Dependency list holding only this page's .aspx path.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ira_instructions_aspx() {
            string[] dependencies;
            // Recorded on each instance; the same path is the one dependency entry.
            this.AppRelativeVirtualPath = "~/IRA_Instructions.aspx";
            if ((ira_instructions_aspx.@__initialized == false)) {
                ira_instructions_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/IRA_Instructions.aspx";
                ira_instructions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ira_instructions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        ///Profile property.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // DefaultProfile cast of the context profile: null passes through, and any other
                // profile type throws.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///ApplicationInstance property.
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Throws if the application instance is not ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the title control. The head delegate later renders it as Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("PhoneLink - IRA Instructions Page"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the head in place of its default rendering. It writes only the first child, the
        /// title, then writes the rest of the head as raw text. Any control added to the head after
        /// the title would be parsed but never drawn by this method.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            // Writes 356 characters starting at offset 112371 of the shared resource; the final
            // true marks the slice as ASCII-only. The text written next begins by closing a src
            // attribute, so the version value lands inside the URL this slice opens.
            base.WriteUTF8ResourceString(@__w, 112371, 356, true);
            // The application version goes into the script URL's query string, so each version
            // produces a different URL for the same file.
            @__w.Write(this.GetApplicationVersion());
            // hashtable.js is written with no version parameter, while Ph_Scripts.js gets one
            // through the next write.
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/has" +
                    "htable.js\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script " +
                    "src=\"js/Ph_Scripts.js?v=");
            @__w.Write(this.GetApplicationVersion());
            // Logger.js also has no version, and DialogBox.js receives the version written next.
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/L" +
                    "ogger.js\" language=\"javascript\" type=\"text/javascript\"></script>\r\n     <script" +
                    " src=\"js/DialogBox.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js" +
                    "/Dialog.js?v=");
            // Version for the Dialog.js URL opened by the previous literal. The closing tag and
            // the rest of the head come from the next resource slice.
            @__w.Write(this.GetApplicationVersion());
            // Writes 9079 characters starting at offset 112727. That slice begins right after the
            // previous one ends (112371 + 356 = 112727), so the head text reads as one continuous
            // run.
            base.WriteUTF8ResourceString(@__w, 112727, 9079, true);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = ((global::System.Web.UI.HtmlControls.HtmlTitle)(this.@__BuildControl__control2()));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Installs the render delegate. From here the head draws through __RenderHead1, which
            // writes child index 0 and then the fixed text.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Hidden field stored in userid. No value is set here, so it starts empty unless other
        /// code assigns one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField @__BuildControluserid() {
            global::System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
            this.userid = @__ctrl;
            @__ctrl.ID = "userid";
            return @__ctrl;
        }
        
        /// <summary>
        /// Label element whose initial content is the literal "##PH_IRANotice##", centred by inline
        /// style.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblNotice() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblNotice = @__ctrl;
            @__ctrl.ID = "lblNotice";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("##PH_IRANotice##"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Second centred label with the literal "##PH_IRAPleaseCall##" as its content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlLabel1() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.Label1 = @__ctrl;
            @__ctrl.ID = "Label1";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("##PH_IRAPleaseCall##"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Phone box. ApplyStyleSheetSkin runs before ID, CssClass and ReadOnly are set, so the
        /// values set afterwards override the theme skin.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtPhone() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtPhone = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtPhone";
            @__ctrl.CssClass = "phinputC";
            // Read-only, so the box displays a value and the browser does not let the user edit
            // it.
            @__ctrl.ReadOnly = true;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left:0px;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Centred div that wraps only txtPhone, surrounded by whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldivIRAPhone() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divIRAPhone = @__ctrl;
            @__ctrl.ID = "divIRAPhone";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center; width:100%");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t         "));
            System.Web.UI.WebControls.TextBox @__ctrl1 = ((System.Web.UI.WebControls.TextBox)(this.@__BuildControltxtPhone()));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Label with "##PH_IRAEnterCode##" as content; it sits above txtCode inside divIraCode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlLabel2() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.Label2 = @__ctrl;
            @__ctrl.ID = "Label2";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("##PH_IRAEnterCode##"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Code box, set up like the phone box: skin first, then ID, class phinputC, read-only,
        /// zero left margin.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtCode() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtCode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtCode";
            @__ctrl.CssClass = "phinputC";
            @__ctrl.ReadOnly = true;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left:0px;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Holds an inner centred div with Label2, a line break, txtCode and two more breaks, in
        /// that order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldivIraCode() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divIraCode = @__ctrl;
            @__ctrl.ID = "divIraCode";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center; width:100%");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t        <div style=\"text-align:center; width:100%\">\r\n\t\t\t        "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControlLabel2()));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t        </div>\r\n\t\t        <br/>\r\n\t\t         "));
            System.Web.UI.WebControls.TextBox @__ctrl2 = ((System.Web.UI.WebControls.TextBox)(this.@__BuildControltxtCode()));
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    \t\t    <br/><br/>\r\n\t\t\t"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Label with "##PH_IRAEnterPIN##" as content. It is placed in conf just before divIRAPIN.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlLabel3() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.Label3 = @__ctrl;
            @__ctrl.ID = "Label3";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("##PH_IRAEnterPIN##"));
            return @__ctrl;
        }
        
        /// <summary>
        /// PIN box with the same settings as the phone and code boxes, read-only included.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtPIN() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtPIN = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtPIN";
            @__ctrl.CssClass = "phinputC";
            @__ctrl.ReadOnly = true;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left:0px;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Centred div that wraps only txtPIN.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldivIRAPIN() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divIRAPIN = @__ctrl;
            @__ctrl.ID = "divIRAPIN";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align:center; width:100%");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t\t     "));
            System.Web.UI.WebControls.TextBox @__ctrl1 = ((System.Web.UI.WebControls.TextBox)(this.@__BuildControltxtPIN()));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t\t"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Span with class error, bold small Verdana/Arial text and the initial content "ERRR". The
        /// class attribute is set before the ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmsg() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.msg = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "error");
            @__ctrl.ID = "msg";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "font-weight: bold; font-size: 0.8em; font-family: Verdana,Arial");
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("ERRR"));
            return @__ctrl;
        }

        /// <summary>
        /// Main content block with classes "centerconf ira". It holds, in order: lblNotice, Label1,
        /// divIRAPhone, divIraCode, Label3, divIRAPIN, a resource-based literal, and msg.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlconf() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.conf = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "centerconf ira");
            @__ctrl.ID = "conf";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t\t<div style=\"text-align:center; width:100%\">\r\n\t\t\t    "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControllblNotice()));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t\t    <br/><br/>\r\n\t\t\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControlLabel1()));
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t</div>\r\n\r\n\t\t<br/>\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControldivIRAPhone()));
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t     <br/>\r\n\r\n\t       "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControldivIraCode()));
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            \t\r\n\t\t    <div style=\"text-align:center; width:100%\">\r\n\t\t\t    "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControlLabel3()));
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t    </div>\r\n\r\n\t\t    <br/>\r\n\t\t    "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl6 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControldivIRAPIN()));
            @__parser.AddParsedSubObject(@__ctrl6);
            // Markup between the PIN div and the error span comes from 2618 characters at offset
            // 121806 of the shared resource, not from an inline string.
            @__parser.AddParsedSubObject(base.CreateResourceBasedLiteralControl(121806, 2618, true));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl7 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControlmsg()));
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Second hidden field, stored in IRAtimeout. It is placed after conf and, like userid,
        /// gets no value here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField @__BuildControlIRAtimeout() {
            global::System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
            this.IRAtimeout = @__ctrl;
            @__ctrl.ID = "IRAtimeout";
            return @__ctrl;
        }
        
        /// <summary>
        /// Page form IRAAgent: userid, a line break, the conf block, then IRAtimeout, separated by
        /// whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlIRAAgent() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.IRAAgent = @__ctrl;
            @__ctrl.ID = "IRAAgent";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        "));
            System.Web.UI.WebControls.HiddenField @__ctrl1 = ((System.Web.UI.WebControls.HiddenField)(this.@__BuildControluserid()));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t<br/>\t\t\r\n\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.@__BuildControlconf()));
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.WebControls.HiddenField @__ctrl3 = ((System.Web.UI.WebControls.HiddenField)(this.@__BuildControlIRAtimeout()));
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n  "));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ira_instructions_aspx @__ctrl) {
            // View state is off for the whole page, so the hidden fields and text boxes do not
            // round-trip through it.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                        "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1" +
                        "999/xhtml\" >\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = ((global::System.Web.UI.HtmlControls.HtmlHead)(this.@__BuildControlHead1()));
            @__parser.AddParsedSubObject(@__ctrl1);
            // The body's onload calls onPageLoaded(), so that function has to exist in the script
            // delivered with the head.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n    <body onload=\"onPageLoaded();\">\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = ((System.Web.UI.HtmlControls.HtmlForm)(this.@__BuildControlIRAAgent()));
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points this instance at the shared resource at offset 0, which the head delegate and
            // the conf literal index into.
            this.SetStringResourcePointer(ira_instructions_aspx.@__stringResource, 0);
            // The tree is built after the resource pointer is set.
            // CreateResourceBasedLiteralControl inside the conf builder reads from it.
            this.@__BuildControlTree(this);
            // Attaches the one-entry dependency list built in the constructor.
            this.AddWrappedFileDependencies(ira_instructions_aspx.@__fileDependencies);
            // Request validation is turned on last, covering form, query string and cookie values
            // when they are read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed type hash for this page; it differs from the value the other two pages return.
            return 1432784530;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Forwards to the base handler's page life cycle.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
