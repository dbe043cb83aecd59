/*
 * Builds a mail box page with a tab strip whose tabs each get a page view created on demand,
 * filled with a user control chosen by the view's ID. During OnInit the toolbar and tab captions,
 * which hold translation keys, are replaced with text in the logged-in user's language. On the
 * first load, page views are added for the received and sent tabs. Clicking a tab adds a view for
 * it and selects it. The multipage's view-created handler puts the matching user control into each
 * view.
 */
namespace Torrira.Agent
{
    using System;
    using Telerik.Web.UI;
    using Torrira.Common.Logging;

    public class AgentMailBox : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected RadScriptBlock RadCodeBlock3;
        protected System.Web.UI.HtmlControls.HtmlForm messagingForm;
        protected System.Web.UI.WebControls.HiddenField hiddenUTCoffset;
        protected RadScriptManager SriptMng1;
        protected RadAjaxManager RadAjaxManager1;
        protected RadToolBar RadToolBarMenu;
        protected RadTabStrip RadTabStripMsg;
        protected RadMultiPage RadMultiPageMsg;
        protected RadWindowManager RadWMViewDetails;
        protected RadWindow radNewMsgWindow;

        /// <summary>
        /// Translator used by the init helpers and Page_Load. InitializeComponent creates it if it
        /// is still null, and Page_Load creates it again on every request.
        /// </summary>
        private VATranslator m_trans;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.m_trans = new VATranslator(Torrira.Agent.ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
            this.Title = this.m_trans.GetStringTranslated("##PH_MessagingPageTilte##", Torrira.Agent.UserSession.UsrSession.loginSession.Language);

            if (!Page.IsPostBack)
            {
                this.AddPageView(this.RadTabStripMsg.FindTabByValue("ReceivedMsg"));
                this.AddPageView(this.RadTabStripMsg.FindTabByValue("SentMsg"));
            }
        }

        private void AddPageView(Telerik.Web.UI.RadTab tab)
        {
            RadPageView newPageView = new RadPageView();
            // The tab value becomes the page view ID, which later names the user control file, so
            // each tab value must match an .ascx file name.
            newPageView.ID = tab.Value;
            this.RadMultiPageMsg.PageViews.Add(newPageView);

            newPageView.CssClass = "pageView";
            tab.PageViewID = newPageView.ID;
        }

        protected void RadTabStripMsg_TabClick(object sender, Telerik.Web.UI.RadTabStripEventArgs e)
        {
            try
            {
                AddPageView(e.Tab);
                e.Tab.PageView.Selected = true;
            }
            catch (Exception ex)
            {
                // Errors are logged with the agent's name, id and session id and are not rethrown,
                // so a failed click leaves the page as it was.
                VxLogger.Instance.LogError($"[Agent '{Torrira.Agent.UserSession.UsrSession.loginSession.UserName}' Id: {Torrira.Agent.UserSession.UsrSession.loginSession.UserId}] [Session Id '{Session.SessionID}']  |AgentMailBox.RadTabStripMsg_OnTabClick - Got execption: {ex.ToString()}");
            }
        }

        protected void RadMultiPageMsg_PageViewCreated(object sender, RadMultiPageEventArgs e)
        {
            // For a view with ID "SentMsg" this loads "SentMsg.ascx" and gives the control the ID
            // "SentMsg_userControl".
            string myUserControlPath = e.PageView.ID + ".ascx";
            System.Web.UI.Control myUserControl = this.Page.LoadControl(myUserControlPath);
            myUserControl.ID = e.PageView.ID + "_userControl";
            e.PageView.Controls.Add(myUserControl);
        }

        #region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit, so the translator exists and captions are translated before
            // the base page's initialization.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            if (this.m_trans == null)
            {
                this.m_trans = new VATranslator(Torrira.Agent.ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
            }

            this.InitializeToolBar();
            this.InitializeGridTabStrip();
        }

        private void InitializeGridTabStrip()
        {
            foreach (RadTab cTab in this.RadTabStripMsg.Tabs)
            {
                // Each tab's current text serves as the translation key and is overwritten with
                // the translated result.
                cTab.Text = this.m_trans.GetStringTranslated(cTab.Text, Torrira.Agent.UserSession.UsrSession.loginSession.Language);
            }
        }

        private void InitializeToolBar()
        {
            foreach (RadToolBarItem menuItem in this.RadToolBarMenu.Items)
            {
                // Text and tooltip are translated separately, each using its own current value as
                // the key.
                menuItem.Text = this.m_trans.GetStringTranslated(menuItem.Text, Torrira.Agent.UserSession.UsrSession.loginSession.Language);
                menuItem.ToolTip = this.m_trans.GetStringTranslated(menuItem.ToolTip, Torrira.Agent.UserSession.UsrSession.loginSession.Language);
            }
        }


        #endregion

    }
}
