/*
 * Defines page classes for the agent site, each derived from its code-behind class. Each
 * constructor sets the page's virtual path. Each FrameworkInitialize creates the server controls
 * the code-behind fields expect, then passes them to AgentPageTree.Build. The class names match
 * what CompiledPageHandlerFactory.GetPageType derives from a path, so "~/VxAlert.aspx" resolves to
 * ASP.vxalert_aspx. Build lays out every page the same way: doctype and html literal, head with
 * title, body literal, the form with the given controls in order, then the closing literal.
 */
namespace ASP
{
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    // Page classes for the agent pages whose compiled classes are not in the repo (the compiled pages
    // name them): each builds the controls its code-behind uses, in a plain form page.

    /// <summary>Base of these page classes: a head and a form holding the page's controls.</summary>
    public static class AgentPageTree
    {
        /// <summary>
        /// Returns the form so a caller can keep it in a field or rename it. The head comes back
        /// through out, so pages with a Head1 field can store it while the others pass a local.
        /// </summary>
        public static HtmlForm Build(Page page, string title, out HtmlHead head, params Control[] formControls)
        {
            head = new HtmlHead("head");
            head.Controls.Add(new HtmlTitle { Text = title });
            HtmlForm form = new HtmlForm { ID = "form1" };
            // Controls join the form in argument order, which is also the order they render in.
            foreach (Control control in formControls)
            {
                form.Controls.Add(control);
            }
            // A page's controls render in the order they are added, so these five additions
            // produce the whole document from doctype to closing tags.
            page.Controls.Add(new LiteralControl("<!DOCTYPE html>\r\n<html>\r\n"));
            page.Controls.Add(head);
            page.Controls.Add(new LiteralControl("\r\n<body>\r\n"));
            page.Controls.Add(form);
            page.Controls.Add(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
            return form;
        }
    }

    public class servervars_aspx : global::ServerVars, IRequiresSessionState
    {
        public servervars_aspx() { this.AppRelativeVirtualPath = "~/ServerVars.aspx"; }

        protected override void FrameworkInitialize()
        {
            // base.FrameworkInitialize runs before the controls are made. Each field is assigned
            // before Build receives it, because Build only adds what it is given.
            base.FrameworkInitialize();
            this.tVar = new Table { ID = "tVar" };
            AgentPageTree.Build(this, "Server variables", out this.Head1, this.tVar);
        }
    }

    public class vxalert_aspx : global::Torrira.Agent.VxAlert, IRequiresSessionState
    {
        public vxalert_aspx() { this.AppRelativeVirtualPath = "~/VxAlert.aspx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.alertText = new Label { ID = "alertText" };
            HtmlHead head;
            AgentPageTree.Build(this, "Torrira Agent", out head, this.alertText);
        }
    }

    public class legalnoticeauthorization_aspx : global::Torrira.Agent.LegalNoticeAuthorization, IRequiresSessionState
    {
        public legalnoticeauthorization_aspx() { this.AppRelativeVirtualPath = "~/LegalNoticeAuthorization.aspx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            HtmlHead head;
            // No form controls are passed, so form1 is an empty form and the head is kept only in
            // a local.
            this.form1 = AgentPageTree.Build(this, "Torrira Agent", out head);
        }
    }

    public class callfirstintweb_aspx : global::Torrira.Agent.CallFirstIntWeb, IRequiresSessionState
    {
        public callfirstintweb_aspx() { this.AppRelativeVirtualPath = "~/CallFirstIntWeb.aspx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.lblUserName = new Label { ID = "lblUserName" };
            this.lblUserCtx = new Label { ID = "lblUserCtx" };
            this.lblPronto = new Label { ID = "lblPronto" };
            this.lblCATI = new Label { ID = "lblCATI" };
            this.lblIntWeb = new Label { ID = "lblIntWeb" };
            // The five labels go into form1 in this order, and Head1 receives the built head.
            this.form1 = AgentPageTree.Build(this, "Torrira Agent", out this.Head1, this.lblUserName, this.lblUserCtx, this.lblPronto, this.lblCATI, this.lblIntWeb);
        }
    }

    public class agentmailbox_aspx : global::Torrira.Agent.AgentMailBox, IRequiresSessionState
    {
        public agentmailbox_aspx() { this.AppRelativeVirtualPath = "~/AgentMailBox.aspx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.RadCodeBlock3 = new Telerik.Web.UI.RadScriptBlock { ID = "RadCodeBlock3" };
            this.hiddenUTCoffset = new HiddenField { ID = "hiddenUTCoffset" };
            // The script manager is passed to Build first, so it comes before the Telerik controls
            // that follow it in the form.
            this.SriptMng1 = new Telerik.Web.UI.RadScriptManager { ID = "SriptMng1" };
            this.RadAjaxManager1 = new Telerik.Web.UI.RadAjaxManager { ID = "RadAjaxManager1" };
            this.RadToolBarMenu = new Telerik.Web.UI.RadToolBar { ID = "RadToolBarMenu" };
            // MultiPageID links the tab strip to RadMultiPageMsg by ID. Each tab's text is a
            // "##PH_...##" placeholder, and its second argument is the tab value.
            this.RadTabStripMsg = new Telerik.Web.UI.RadTabStrip { ID = "RadTabStripMsg", MultiPageID = "RadMultiPageMsg" };
            this.RadTabStripMsg.Tabs.Add(new Telerik.Web.UI.RadTab("##PH_ReceivedMsg##", "ReceivedMsg"));
            this.RadTabStripMsg.Tabs.Add(new Telerik.Web.UI.RadTab("##PH_SentMsg##", "SentMsg"));
            this.RadTabStripMsg.TabClick += this.RadTabStripMsg_TabClick;
            this.RadMultiPageMsg = new Telerik.Web.UI.RadMultiPage { ID = "RadMultiPageMsg" };
            this.RadMultiPageMsg.PageViewCreated += this.RadMultiPageMsg_PageViewCreated;
            this.RadWMViewDetails = new Telerik.Web.UI.RadWindowManager { ID = "RadWMViewDetails" };
            // The window opens MessageEditor.aspx. Only the window manager holding it is added to
            // the form.
            this.radNewMsgWindow = new Telerik.Web.UI.RadWindow { ID = "radNewMsgWindow", NavigateUrl = "MessageEditor.aspx" };
            this.RadWMViewDetails.Windows.Add(this.radNewMsgWindow);
            this.messagingForm = AgentPageTree.Build(this, "##PH_MessagingPageTilte##", out this.Head1,
                this.SriptMng1, this.RadCodeBlock3, this.hiddenUTCoffset, this.RadAjaxManager1, this.RadToolBarMenu,
                this.RadTabStripMsg, this.RadMultiPageMsg, this.RadWMViewDetails);
            // Build always names the form "form1", so this page renames it once Build returns.
            this.messagingForm.ID = "messagingForm";
        }
    }
}
