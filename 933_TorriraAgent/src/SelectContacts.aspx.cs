/*
 * Backs a contact picker: a grid lists the current user's contacts, and closing the dialog hands
 * the chosen user ids and names back to the opener through client script. Button captions and the
 * title are translated into the session language on every request. On first load, ids passed in
 * the SENDERID query string are resolved to names shown in a read-only box. The grid and that
 * lookup both read the contact table through GetDataSource, which returns null when the business
 * layer throws.
 */
namespace Torrira.Agent
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using Telerik.Web.UI;

    using Torrira.Agent.Business;
    using Torrira.Agent.Controls;
    using Torrira.Common.Logging;

    public partial class SelectContacts : System.Web.UI.Page
    {
        /// <summary>
        /// Fields bound by ID to the server controls and Telerik grid declared in the page markup.
        /// </summary>
        protected HtmlHead Head1;
        protected Telerik.Web.UI.RadCodeBlock RadCodeBlock2;
        protected HtmlForm formSelectContacts;
        protected HtmlGenericControl DivSelectContact;
        protected RadScriptManager SriptMng1;
        protected ObjectDataSource UserDataDS;
        protected TorriraGrid RadGridContacts;
        protected TorriraGridTextBox TorriraGridProjectNameFilter;
        protected TorriraGridTextBox TorriraGridUserNameFilter;
        protected TorriraGridTextBox TorriraGridFullNameFilter;
        protected TorriraGridButton TorriraGridFilterButton;
        protected TorriraGridButton TorriraGridClearFilterButton;
        protected Button btnTo;
        protected TextBox textBoxTo;
        protected Button btnCancel;
        protected Button btnClose;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, each time using the language of the current login session.
            VATranslator oTranslator = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
            btnTo.Text = oTranslator.GetStringTranslated(btnTo.Text, UserSession.UsrSession.loginSession.Language);
            btnCancel.Text = oTranslator.GetStringTranslated(btnCancel.Text, UserSession.UsrSession.loginSession.Language);
            btnClose.Text = oTranslator.GetStringTranslated(btnClose.Text, UserSession.UsrSession.loginSession.Language);
            Title = oTranslator.GetStringTranslated(Title, UserSession.UsrSession.loginSession.Language);

            if (!Page.IsPostBack)
            {
                textBoxTo.ReadOnly = true;
                // SENDERID is a ";"-separated list of user ids, e.g. "3;5"; an absent or empty
                // value leaves the box empty.
                String senderId = Request.QueryString["SENDERID"];
                if (!String.IsNullOrEmpty(senderId))
                {
                    SelectUsers(senderId);
                }
            }
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Method required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // The base call raises the Init event after the designer hook has run.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

        protected void btnClose_Click(object sender, EventArgs e)
        {
            // With no grid selection nothing is registered, so nothing is sent back to the client.
            if (RadGridContacts.SelectedItems.Count > 0)
            {
                // Iterate through the items inside the GridDataItemCollection
                List<int> lsContactIds = new List<int>();

                String id = "";
                String name = "";

                // Ids and names come from the grid's data keys, so the markup must declare UserId
                // and UserName as key names. Duplicate ids are kept once and both lists are joined
                // with ";" in the same order, e.g. rows (3, ann), (5, bob), (3, ann) give "3;5"
                // and "ann;bob".
                foreach (GridDataItem item in RadGridContacts.SelectedItems)
                {
                    int UserId = (int)item.OwnerTableView.DataKeyValues[item.ItemIndex]["UserId"];
                    String UserName = (String)item.OwnerTableView.DataKeyValues[item.ItemIndex]["UserName"];

                    if (!lsContactIds.Contains(UserId))
                    {
                        lsContactIds.Add(UserId);
                        if (!String.IsNullOrEmpty(id))
                        {
                            id += ";";
                        }

                        id += UserId.ToString();

                        if (!String.IsNullOrEmpty(name))
                        {
                            name += ";";
                        }

                        name += UserName;
                    }
                }

                // Both values are JavaScript-string encoded before being placed inside the quotes
                // of the OnCloseContactWindow call; a block registered under the same type and key
                // "myScript" is added only once.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "myScript", "<script language=JavaScript>OnCloseContactWindow('" + System.Web.HttpUtility.JavaScriptStringEncode(id) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(name) + "');</script>", false);
            }
        }

        private void SelectUsers(String _userIDs)
        {
            // Each piece goes through int.Parse, so an empty or non-numeric piece, such as the one
            // after a trailing ";", throws FormatException.
            var ids = _userIDs.Split(new[] { ';' });

            String userFullName = "";

            DataTable userDataTable = GetDataSource();
            // A null table, meaning the lookup failed, leaves the text box unchanged.
            if (userDataTable != null)
            {
                foreach (var id in ids)
                {
                    int UserId = int.Parse(id);

                    // Linear scan for each id; ids with no matching row add nothing. Matching
                    // names are appended with no separator, so "3;5" for ann and bob shows
                    // "annbob".
                    foreach (DataRow row in userDataTable.Rows)
                    {
                        if (int.Parse(row["UserId"].ToString()) == UserId)
                        {
                            userFullName += row["UserName"].ToString();
                            break;
                        }
                    }
                }

                textBoxTo.Text = userFullName;
            }
        }

        /// <summary>
        /// Telerik raises this when the grid needs its rows; the grid is bound to GetDataSource's
        /// table, which may be null after an error.
        /// </summary>
        protected void RadGridContacts_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            BLManager.GetUserContactList(UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.Language);
            RadGridContacts.DataSource = GetDataSource();
            RadGridContacts.DataBind();
        }

        // ---------------------------------------------------------------------------------
        private DataTable GetDataSource()
        {
            DataTable loResults = null;

            try
            {
                loResults = BLManager.GetUserContactList(UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.Language);
            }
            catch (Exception ex)
            {
                // The error is logged with user name, id, session id and context name, and the
                // method returns null instead of throwing.
                VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |SelectContacts.GetDataSource, UserSession.UsrSession.loginSession.ContextName '{3}' - Got exception: {4}",
                    UserSession.UsrSession.loginSession.UserName,
                    UserSession.UsrSession.loginSession.UserId,
                    Session.SessionID,
                    UserSession.UsrSession.loginSession.ContextName,
                    ex.ToString()));

                if (loResults != null)
                {
                    loResults.Clear();
                    loResults.Dispose();
                    loResults = null;
                }
            }
            return loResults;
        }
        // ---------------------------------------------------------------------------------
    }
}
