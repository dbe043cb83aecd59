/*
 * User control for the sent-messages grid: OnInit attaches the grid's ItemCommand handler, and a
 * CmdDelete command removes the chosen message for the logged-in agent and rebinds the grid.
 * Rendering and logging come from BaseUserControl, so output is translated and log lines get the
 * agent prefix.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Torrira.Agent.Business;

namespace Torrira.Agent
{
    public partial class SentMsg : BaseUserControl
    {
        protected RadScriptBlock RadCodeBlock3;
        protected UpdatePanel updPSent;
        protected Torrira.Agent.Controls.TorriraGrid RadGridSentItem;
        protected Torrira.Agent.Controls.TorriraGridTextBox TorriraGridFullNameFilter;
        protected Torrira.Agent.Controls.TorriraGridTextBox TorriraGridSubjectFilter;
        protected Torrira.Agent.Controls.TorriraGridDatePicker TorriraGridDateReceivedFilter;
        protected Controls.TorriraGridButton TorriraGridFilterButton;
        protected Controls.TorriraGridButton TorriraGridClearFilterButton;
        protected System.Web.UI.WebControls.ImageButton ImgSentItemBody;
        protected System.Web.UI.WebControls.ImageButton ImageDeleteSentItem;
        protected System.Web.UI.WebControls.ObjectDataSource SentMessageDS;
        protected RadWindowManager RadWMViewDetails;
        protected RadWindow radReadMsgWindow1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            // The handler is attached during init, before base.OnInit, so it is in place before
            // postback events such as grid commands are raised.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            InitializeGridSentItem();
        }

        private void InitializeGridSentItem()
        {
            RadGridSentItem.ItemCommand += new GridCommandEventHandler(RadGridSentItem_ItemCommand);
        }

        protected void RadGridSentItem_ItemCommand(object source, GridCommandEventArgs e)
        {
            // Only CmdDelete is handled; any other command name falls through with no effect.
            if (e.CommandName == "CmdDelete")
            {
                // The command argument carries the message id as text and is passed on unparsed.
                string sID = ((CommandEventArgs)e).CommandArgument.ToString();

                try
                {
                    // The delete is keyed by both the current user's Id and the message id.
                    BLManager.DeleteSentMessageByID(UserSession.UsrSession.loginSession.UserId, sID);

                    // Rebinding reloads the grid from its data source so the deleted row
                    // disappears.
                    RadGridSentItem.MasterTableView.Rebind();
                }
                catch (Exception ex)
                {
                    LogError(string.Format("[Agent '{0}' (Id. {1})] [SessionId: '{2}']  |SentMsg.RadGridSentItem_ItemCommand - Got exception: {3}.", UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.UserId, UserSession.SessionId, ex.ToString()));
                    VATranslator vt = VAResourceTranslator;
                    string msg = ex.Message;
                    msg = vt.GetStringTranslated(msg, UserSession.UsrSession.loginSession.Language);
                }
            }
        }
    }
}
