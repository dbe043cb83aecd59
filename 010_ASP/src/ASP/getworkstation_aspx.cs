/*
 * Builds the workstation-entry page as a tree of server controls and renders it. The first
 * instance constructed loads a string resource and a dependency list into static fields that every
 * later instance reuses. FrameworkInitialize then points the page at that resource, builds the
 * tree through the __BuildControl methods, registers the dependencies and turns on request
 * validation. The tree holds a head with its own render method, a header user control, and a form
 * with an error label, a labelled input area and further markup taken from the resource. View
 * state is disabled for the whole page.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    public class getworkstation_aspx : Torrira.Agent.GetWorkStation, IRequiresSessionState, IHttpHandler
    {
        
        /// <summary>
        /// Set to true once the first constructor has filled the two static fields below, so later
        /// instances skip reloading them.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Resource block shared by every instance. FrameworkInitialize hands it to
        /// SetStringResourcePointer, and the resource-based writes and literals in this class read
        /// from it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped list of this page file and the user-control file it includes. It is built once
        /// and added to each instance's dependencies in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public getworkstation_aspx()
        {
            // Set on every instance, before the static check, so each page carries its own virtual
            // path even when the shared fields are already loaded.
            this.AppRelativeVirtualPath = "~/GetWorkStation.aspx";
            if ((__initialized == false))
            {
                __stringResource = this.ReadStringResource();
                // Holds two entries: this page and the header user control that
                // __BuildControlTopWithoutNav1 creates.
                string[] __values = new string[2];
                __values[0] = "~/GetWorkStation.aspx";
                __values[1] = "~/TopWithoutNav.ascx";
                __fileDependencies = this.GetWrappedFileDependencies(__values);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile. The explicit cast throws
        /// InvalidCastException if the profile object is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Same pattern for the application object. The cast to global_asax throws if the running
        /// application instance is of a different class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the title element, whose only child is fixed literal text. __Render__control2
        /// renders it as child 0 of the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control3()
        {
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("Torrira Agent - GetWorkStation Page"));
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the Content-Type meta element that declares UTF-8. It becomes child 1 of the
        /// head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Content-Type");
            __ctrl.Content = "text/html; charset=utf-8";
            return __ctrl;
        }
        
        /// <summary>
        /// Creates the head and adds the title, then the meta element, in that order. It then
        /// replaces the head's default rendering with __Render__control2, which reaches those
        /// children by index.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2()
        {
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl1 = this.__BuildControl__control3();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl2 = this.__BuildControl__control4();
            __parser.AddParsedSubObject(__ctrl2);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control2));
            return __ctrl;
        }
        
        /// <summary>
        /// Renders head children 0 and 1, then writes resource markup interleaved with the
        /// application version. The literal between the two version writes closes one script tag
        /// and opens js/Application.js with "?v=", so the second version value becomes that script
        /// URL's query string and the URL changes whenever GetApplicationVersion returns something
        /// new.
        /// </summary>
        private void __Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // Index-based access relies on the order set in __BuildControl__control2. Adding or
            // reordering head children there shifts what is rendered here.
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            // Writes a slice of the shared string resource given as offset and length. These must
            // stay in step with the resource read in the constructor.
            this.WriteUTF8ResourceString(__w, 14130, 288, true);
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script s" +
                    "rc=\"js/Application.js?v=");
            __w.Write(this.GetApplicationVersion());
            this.WriteUTF8ResourceString(__w, 14418, 1722, true);
        }
        
        /// <summary>
        /// Creates the header user control and stores it in TopWithoutNav1 before initializing it
        /// against this page. It is given a fixed ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.topwithoutnav_ascx __BuildControlTopWithoutNav1()
        {
            global::ASP.topwithoutnav_ascx __ctrl;
            __ctrl = new global::ASP.topwithoutnav_ascx();
            this.TopWithoutNav1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "TopWithoutNav1";
            return __ctrl;
        }
        
        /// <summary>
        /// Label exposed as errMsg, with CSS class "error". It starts with no content, so nothing
        /// shows unless other code fills it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlerrMsg()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.errMsg = __ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "error");
            __ctrl.ID = "errMsg";
            return __ctrl;
        }
        
        /// <summary>
        /// Label exposed as lblWrkId. Its text is the literal token ##PH_WrkStId##: exactly as
        /// written here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblWrkId()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblWrkId = __ctrl;
            __ctrl.ID = "lblWrkId";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("##PH_WrkStId##:"));
            return __ctrl;
        }
        
        /// <summary>
        /// Builds form1 in render order: a literal block with the prompt, errMsg, an opening div,
        /// lblWrkId, and then the rest of the form markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlform1()
        {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = __ctrl;
            __ctrl.ID = "form1";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t<br /><br /><br /><br />\r\n\t\t<div class=\"centerscreen center_y\" id=\"mai" +
                        "n\">\r\n\t\t\t<p>##PH_EnterWrkStId##</p>\r\n\t\t\t"));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1 = this.__BuildControlerrMsg();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t\t<div id=\"form\">\r\n\t\t\t\t"));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2 = this.__BuildControllblWrkId();
            __parser.AddParsedSubObject(__ctrl2);
            // The rest of the form's markup comes from the string resource, not from literals in
            // this method.
            __parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(16140, 2697, true));
            return __ctrl;
        }
        
        /// <summary>
        /// Adds the page's children in the order they render: the doctype and html opening, the
        /// head, the body opening that calls onLoad(), the header control, a spacer div, the form,
        /// and the closing tags.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.getworkstation_aspx __ctrl)
        {
            // Turns off view state for the page and the controls built under it.
            __ctrl.EnableViewState = false;
            // Runs before any control is created, so culture settings are in place while the tree
            // is built.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                        "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.o" +
                        "rg/1999/xhtml\" >\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl1 = this.__BuildControl__control2();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body id=\"login\"  onload=\"onLoad();\">\r\n\t"));
            global::ASP.topwithoutnav_ascx __ctrl2 = this.__BuildControlTopWithoutNav1();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t<div class=\"spacer\"></div>\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl3 = this.__BuildControlform1();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// The order matters here. The resource pointer is set before the tree is built because the
        /// resource-based literal and the head render method read from it. Dependencies are added
        /// after the tree, and ValidateInput comes last so that later reads of request data are
        /// validated.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -104590363;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
