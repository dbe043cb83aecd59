/*
 * Handles the agent message window, which shows, composes, replies to and forwards messages. On
 * the first request Page_Load reads MsgType, MsgId, SenderId and SenderName from the query string
 * and picks a mode. It loads the stored message through the business layer and keeps the sender or
 * recipient details in hidden fields that survive postbacks. The action button's caption serves as
 * state: ButtonSend_Click compares it with the translated Reply and Forward strings. It then
 * either rebuilds the form as an editable draft, or parses the recipient ids, sends the message
 * and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.Common.Logging;

namespace Torrira.Agent
{
    /// <summary>
    /// Code behind of the agent message editor page.
    /// </summary>
    public partial class MessageEditor : System.Web.UI.Page
    {
        /// <summary>
        /// Translator for every caption and the subject; InitializeComponent creates it during
        /// OnInit, and Page_Load checks it again.
        /// </summary>
        private VATranslator m_trans;

        /// <summary>
        /// Recipient ids for the send call. The page object is new on each request, so on the send
        /// postback the list starts empty and is filled from FieldUserID. Additions made while
        /// loading a message only affect that first request.
        /// </summary>
        private List<uint> _recipientIdList = new List<uint>();

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // InitializeComponent normally creates the translator already; this check keeps
            // Page_Load working without it.
            if (m_trans == null)
            {
                m_trans = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
            }
            // The window title is translated on every request, postbacks included, in the login
            // session's language.
            Title = m_trans.GetStringTranslated("##PH_Message##", UserSession.UsrSession.loginSession.Language);

            if (!IsPostBack)
            {
                // Column widths depend only on whether the user agent contains Firefox: 94 there
                // and 92 otherwise. SetEditorReadOnlyMode later resets textBoxTo's width for the
                // chosen mode.
                if (Request.UserAgent.IndexOf("Firefox") != -1)
                {
                    textBoxTo.Columns = 94;
                    TextSubject.Columns = 94;
                }
                else
                {
                    textBoxTo.Columns = 92;
                    TextSubject.Columns = 92;
                }

                // The hidden fields are cleared before a mode fills them, so a value exists only
                // if the query string or a message load set it.
                FieldUserID.Value = string.Empty;
                FieldUserName.Value = string.Empty;
                FieldCreationDate.Value = string.Empty;
                FieldFullName.Value = string.Empty;

                string subject = string.Empty;
                string msgBody = string.Empty;

                // MsgId and SenderId must both be present before any message is loaded; if either
                // is missing, the form shows an empty subject and body.
                string recvMsgId = Request.QueryString["MsgId"];
                string senderId = Request.QueryString["SenderId"];
                string senderName = Request.QueryString["SenderName"];
                if (!string.IsNullOrEmpty(senderName))
                {
                    FieldUserName.Value = senderName;
                }

                // MsgType is trimmed so values with stray spaces still match. A missing MsgType
                // stays null and falls through to the received-message view.
                string msgType = Request.QueryString["MsgType"];
                if (!string.IsNullOrEmpty(msgType))
                {
                    msgType = msgType.Trim();
                }

                // SENTMSG shows a message this user sent, read-only, with the action button
                // captioned Forward so that ButtonSend_Click routes to ForwardThisMessage.
                if (msgType == "SENTMSG")
                {
                    btnSendMsg.Text = m_trans.GetStringTranslated("##PH_Forward##", UserSession.UsrSession.loginSession.Language);
                    btnTo.Text = m_trans.GetStringTranslated("##PH_To##", UserSession.UsrSession.loginSession.Language);
                    lblTo.Text = m_trans.GetStringTranslated("##PH_To##:", UserSession.UsrSession.loginSession.Language);
                    SetEditorReadOnlyMode(true);

                    if (!string.IsNullOrEmpty(recvMsgId) && !string.IsNullOrEmpty(senderId))
                    {
                        // When a row is found, this overwrites FieldUserName with the stored
                        // recipient name, replacing any SenderName from the query string.
                        LoadSentMessageById(recvMsgId, ref subject, ref msgBody);
                    }
                    TextBody.Focus();
                    textBoxTo.Text = FieldUserName.Value;
                    lblDate.Text = m_trans.GetStringTranslated("##PH_MessageSendDate##", UserSession.UsrSession.loginSession.Language) + ": " + FieldCreationDate.Value;
                }
                else if (msgType == "NEWMSG")
                {
                    // NEWMSG opens an empty editable form. The To box is prefilled with SenderName
                    // when the query string supplied one, since FieldUserName was set from it
                    // above.
                    btnSendMsg.Text = m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language);
                    btnTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);
                    lblTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);
                    SetEditorReadOnlyMode(false);
                    TextBody.Focus();
                    textBoxTo.Text = string.Empty;
                    lblSubject.Text = m_trans.GetStringTranslated(lblSubject.Text, UserSession.UsrSession.loginSession.Language);
                    TextSubject.Text = string.Empty;
                    TextBody.Text = string.Empty;
                    textBoxTo.Text = FieldUserName.Value;
                }
                else
                {
                    // Every other MsgType, including a missing one, shows a received message.
                    // REPLYMSG makes it editable at once. Otherwise it is read-only with a Reply
                    // button whose caption ButtonSend_Click recognises.
                    if (msgType == "REPLYMSG")
                    {
                        btnSendMsg.Text = m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language);
                        btnTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);
                        lblTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);
                        SetEditorReadOnlyMode(false);
                        TextBody.Focus();
                    }
                    else
                    {
                        btnSendMsg.Text = m_trans.GetStringTranslated("##PH_Reply##", UserSession.UsrSession.loginSession.Language);
                        btnTo.Text = m_trans.GetStringTranslated("##PH_From##", UserSession.UsrSession.loginSession.Language) + ":";
                        lblTo.Text = m_trans.GetStringTranslated("##PH_From##:", UserSession.UsrSession.loginSession.Language);
                        SetEditorReadOnlyMode(true);
                        btnSendMsg.Focus();
                    }

                    // Both reply and view modes load the received message. The load also sets the
                    // hidden sender fields used for the To box, the reply quote and the later
                    // send.
                    if (!string.IsNullOrEmpty(recvMsgId) && !string.IsNullOrEmpty(senderId))
                    {
                        LoadReceivedMessage(recvMsgId, senderId, ref subject, ref msgBody);

                        if (msgType == "REPLYMSG")
                        {
                            // Example: the subject Hello becomes RE:Hello. The body becomes a
                            // dashed separator, a From line with user name and full name in
                            // parentheses, a Send line with the creation date, then the original
                            // body. LoadReceivedMessage has already wrapped that body in leading
                            // blank lines.
                            subject = "RE:" + subject;
                            string s = "\n\n-----------------------------------\n";
                            s = s + m_trans.GetStringTranslated("##PH_From##", UserSession.UsrSession.loginSession.Language) + " " + string.Format("{0} ({1})", FieldUserName.Value, FieldFullName.Value);
                            s += "\n";
                            s = s + m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language) + ": " + FieldCreationDate.Value;
                            s += "\n";
                            msgBody = s + msgBody;
                        }
                    }
                    textBoxTo.Text = FieldUserName.Value;
                    // The receive-date label is filled only for the read-only view; in reply mode
                    // SetEditorReadOnlyMode(false) has already hidden it.
                    if (msgType != "REPLYMSG")
                    {
                        lblDate.Text = m_trans.GetStringTranslated("##PH_MessageReceiveDate##", UserSession.UsrSession.loginSession.Language) + ": " + FieldCreationDate.Value;
                    }
                }
                // Every mode ends here, so the subject label and the loaded subject both pass
                // through the translator in the user's language before display.
                lblSubject.Text = m_trans.GetStringTranslated(lblSubject.Text, UserSession.UsrSession.loginSession.Language);
                TextSubject.Text = m_trans.GetStringTranslated(subject, UserSession.UsrSession.loginSession.Language);
                TextBody.Text = msgBody;
            }
        }

        /// <summary>
        /// Changes the display mode for the editor
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> [is read only].</param>
        private void SetEditorReadOnlyMode(bool isReadOnly)
        {
            // Read-only mode swaps the To button for a plain label and makes the text boxes
            // borderless and transparent so they read as text. It also narrows the To box to 55 or
            // 53 columns and shows the date label; editable mode reverses each of these.
            if (isReadOnly)
            {
                btnTo.Visible = false;
                lblTo.Visible = true;
                textBoxTo.BorderStyle = BorderStyle.None;
                textBoxTo.BackColor = Color.Transparent;
                textBoxTo.ReadOnly = true;
                TextSubject.BorderStyle = BorderStyle.None;
                TextSubject.BackColor = Color.Transparent;
                TextSubject.ReadOnly = true;
                TextBody.ReadOnly = true;
                if (Request.UserAgent.IndexOf("Firefox") != -1)
                {
                    textBoxTo.Columns = 55;
                }
                else
                {
                    textBoxTo.Columns = 53;
                }
                lblDate.Visible = true;
            }
            else
            {
                // Editable mode restores the first-load widths (94 for Firefox, 92 otherwise) and
                // hides the date label, which only belongs to a displayed message.
                btnTo.Visible = true;
                lblTo.Visible = false;
                textBoxTo.BorderStyle = BorderStyle.NotSet;
                textBoxTo.BackColor = Color.White;
                textBoxTo.ReadOnly = false;
                TextSubject.BorderStyle = BorderStyle.NotSet;
                TextSubject.BackColor = Color.White;
                TextSubject.ReadOnly = false;
                TextBody.ReadOnly = false;
                if (Request.UserAgent.IndexOf("Firefox") != -1)
                {
                    textBoxTo.Columns = 94;
                }
                else
                {
                    textBoxTo.Columns = 92;
                }
                lblDate.Visible = false;
            }
        }

        #region Web Form Designer generated code

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            if (m_trans == null)
            {
                m_trans = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
            }
            btnSendMsg.Click += new EventHandler(ButtonSend_Click);
            this.Load += new EventHandler(Page_Load);
        }

        #endregion Web Form Designer generated code

        #region Section

        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="sender">The button that sent this event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ButtonSend_Click(object sender, System.EventArgs e)
        {
            // Captions are translated again in the current language so they can be compared with
            // the button text, which keeps the caption set on the earlier request.
            string stringButtonReply = m_trans.GetStringTranslated("##PH_Reply##", UserSession.UsrSession.loginSession.Language);
            string stringButtonForward = m_trans.GetStringTranslated("##PH_Forward##", UserSession.UsrSession.loginSession.Language);

            // A Reply or Forward caption means the form still shows a stored message. The click
            // then only turns it into an editable draft and returns without sending or closing the
            // window. The draft's button reads Send, so the next click reaches the sending code
            // below. This depends on the translated Reply, Forward and Send captions being
            // distinct.
            if (stringButtonReply == btnSendMsg.Text)
            {
                ReplyThisMessage();
                return;
            }

            if (stringButtonForward == btnSendMsg.Text)
            {
                ForwardThisMessage();
                return;
            }

            // Subject and body are trimmed, so a quoted draft loses its leading blank lines before
            // it is sent.
            string subject = TextSubject.Text.Trim();
            string body = TextBody.Text.Trim();

            // Recipients come only from the FieldUserID hidden field. When it is empty nothing is
            // sent, but the window is still closed below.
            string recipientIdString = FieldUserID.Value;
            if (!string.IsNullOrEmpty(recipientIdString))
            {
                // Ids are separated by semicolons. Entries that are not valid unsigned integers
                // are dropped, and repeats are kept once. Example: 12;7;12;x yields 12 and 7.
                string[] recipientIdStringArray = recipientIdString.Split(new char[] { ';' });
                uint id = 0;
                foreach (string idString in recipientIdStringArray)
                {
                    if (uint.TryParse(idString, out id))
                    {
                        if (!_recipientIdList.Contains(id))
                        {
                            _recipientIdList.Add(id);
                        }
                    }
                }
                try
                {
                    // The form is cleared only when the business layer reports success. A false
                    // result or an exception leaves it filled, though the close script is
                    // registered either way.
                    if (Business.BLManager.SendAgentMessage(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.UserName, _recipientIdList, subject, body))
                    {
                        textBoxTo.Text = string.Empty;
                        TextBody.Text = string.Empty;
                        TextSubject.Text = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MessageEditor.ButtonSend_Click - Got exception: {3}",
                        UserSession.UsrSession.loginSession.UserName,
                        UserSession.UsrSession.loginSession.UserId,
                        Session.SessionID,
                        ex.ToString()));
                }
            }

            // Registers a startup script, with script tags added, that calls the client-side
            // CloseWnd function when the response loads; it runs after every send attempt, whether
            // or not it succeeded.
            ScriptManager.RegisterStartupScript(
            this,
            this.GetType(),
            "CloseWnd",
            "CloseWnd();",
            true);
        }

        /// <summary>
        /// Loads a message that was received by this user
        /// </summary>
        /// <param name="_msgId">ID of the message.</param>
        /// <param name="_senderId">ID of the sender.</param>
        /// <param name="_subject">The subject.</param>
        /// <param name="_msgBody">Body of the message.</param>
        private void LoadReceivedMessage(string _msgId, string _senderId, ref string _subject, ref string _msgBody)
        {
            DataTable dtResult = null;
            string errorMsg = null;

            // Subject and body are reset first, so the caller gets empty strings when the lookup
            // returns null, finds no row or throws.
            _msgBody = string.Empty;
            _subject = string.Empty;
            try
            {
                uint senderId = 0;
                // A SenderId that is not a valid unsigned integer throws here and is only logged
                // by the catch below.
                senderId = uint.Parse(_senderId);
                // The lookup takes the message id, the sender, the current user and the session
                // time zone, which FrameLayout stores when it loads user info.
                dtResult = Business.BLManager.GetReceivedMessageByID(_msgId, senderId, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.TimeZone);
                if (dtResult == null)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MessageEditor.LoadReceivedMessage - Failed to get message list: {3}",
                        UserSession.UsrSession.loginSession.UserName,
                        UserSession.UsrSession.loginSession.UserId,
                        Session.SessionID,
                        errorMsg));
                }
                else if (dtResult.Rows.Count > 0)
                {
                    DataRow dr = dtResult.Rows[0];

                    // Only the first row is used. The sender becomes the recipient, both in this
                    // request's list and in FieldUserID, so a reply made on a later postback goes
                    // back to them.
                    _recipientIdList.Add(senderId);
                    _subject = dr["Subject"].ToString();
                    FieldUserID.Value = senderId.ToString();
                    FieldUserName.Value = dr["SenderName"].ToString();
                    FieldFullName.Value = dr["FullName"].ToString();
                    FieldCreationDate.Value = dr["CreationDate"].ToString();

                    // The body gets two leading newlines and one trailing newline, and Page_Load's
                    // reply header is placed in front of it.
                    string returnStr = "\n\n";
                    returnStr += dr["Body"].ToString();
                    returnStr += "\n";
                    _msgBody = returnStr;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MessageEditor.LoadReceivedMessage - Got exception: {3}",
                    UserSession.UsrSession.loginSession.UserName,
                    UserSession.UsrSession.loginSession.UserId,
                    Session.SessionID,
                    ex.ToString()));
            }

            finally
            {
                if (dtResult != null)
                {
                    dtResult.Clear();
                    dtResult.Dispose();
                    dtResult = null;
                }
            }
        }

        /// <summary>
        /// Loads a message that was sent by this user.
        /// </summary>
        /// <param name="_msgId">ID of the message.</param>
        /// <param name="_subject">The subject.</param>
        /// <param name="_msgBody">Body of the message.</param>
        private void LoadSentMessageById(string _msgId, ref string _subject, ref string _msgBody)
        {
            DataTable dtResult = null;
            string errorMsg = null;

            _msgBody = string.Empty;
            _subject = string.Empty;

            try
            {
                // No sender id is needed here: the message is looked up by its id and the current
                // user.
                dtResult = Business.BLManager.GetSentMessageByID(_msgId, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.TimeZone);
                if (dtResult == null)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MessageEditor.LoadSentMessageById - Failed to load messages: {3}",
                        UserSession.UsrSession.loginSession.UserName,
                        UserSession.UsrSession.loginSession.UserId,
                        Session.SessionID,
                        errorMsg));
                }
                else if (dtResult.Rows.Count > 0)
                {
                    DataRow dr = dtResult.Rows[0];

                    // The current user's own id goes into this request's list, while FieldUserID,
                    // the value read when sending, gets the stored recipient id.
                    _recipientIdList.Add(UserSession.UsrSession.loginSession.UserId);
                    _subject = dr["Subject"].ToString();
                    FieldUserID.Value = dr["RecipientId"].ToString();
                    FieldUserName.Value = dr["RecipientName"].ToString();
                    FieldFullName.Value = dr["FullName"].ToString();
                    FieldCreationDate.Value = dr["DateReceived"].ToString();

                    // The same padding as for received messages: two leading newlines and one
                    // trailing newline around the body.
                    string returnStr = "\n\n";
                    returnStr += dr["Body"].ToString();
                    returnStr += "\n";
                    _msgBody = returnStr;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MessageEditor.ShowInboxMessageById - Got exception: {3}",
                    UserSession.UsrSession.loginSession.UserName,
                    UserSession.UsrSession.loginSession.UserId,
                    Session.SessionID,
                    ex.ToString()));
            }

            finally
            {
                if (dtResult != null)
                {
                    dtResult.Clear();
                    dtResult.Dispose();
                    dtResult = null;
                }
            }
        }

        /// <summary>
        /// Replies to a this message.
        /// </summary>
        private void ReplyThisMessage()
        {
            // Runs on the postback after Reply is clicked and uses the hidden fields kept from the
            // first request. Example: the subject Hello becomes RE:Hello, the form turns editable,
            // and the button then reads Send.
            string currentSubject = "RE:" + TextSubject.Text;
            TextSubject.Text = currentSubject;
            SetEditorReadOnlyMode(false);
            textBoxTo.Text = FieldUserName.Value;
            btnSendMsg.Text = m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language);
            btnTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);
            lblTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);

            // Set quoted message body.
            string quotedMsg = "\n\n-----------------------------------\n";
            // From shows the sender's full name, or the user name when the full name is blank or
            // whitespace.
            if (string.IsNullOrEmpty(FieldFullName.Value.Trim()))
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_From##", UserSession.UsrSession.loginSession.Language) + ": " + FieldUserName.Value;
                quotedMsg += "\n";
            }
            else
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_From##", UserSession.UsrSession.loginSession.Language) + ": " + FieldFullName.Value;
                quotedMsg += "\n";
            }

            quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language) + ": " + FieldCreationDate.Value;
            quotedMsg += "\n";

            // To names the current user by first and last name from the session, or by login name
            // when both are empty.
            if (string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.FirstName) && string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.LastName))
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_To##", UserSession.UsrSession.loginSession.Language) + ": " + UserSession.UsrSession.loginSession.UserName;
                quotedMsg += "\n\n";
            }
            else
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_To##", UserSession.UsrSession.loginSession.Language) + ": " + UserSession.UsrSession.ServerSession.FirstName + " " + UserSession.UsrSession.ServerSession.LastName;
                quotedMsg += "\n\n";
            }
            // The body text shown so far follows the header, so the original message ends up
            // quoted beneath it.
            quotedMsg += TextBody.Text;
            quotedMsg += "\n";
            TextBody.Text = quotedMsg;
            TextBody.Focus();
        }

        /// <summary>
        /// Forwards this message.
        /// </summary>
        private void ForwardThisMessage()
        {
            // Mirrors ReplyThisMessage for a sent message. The subject gets FW:, and the header is
            // reversed: From is the current user and To is the stored recipient.
            string currentSubject = "FW:" + TextSubject.Text;
            TextSubject.Text = currentSubject;
            SetEditorReadOnlyMode(false);
            textBoxTo.Text = FieldUserName.Value;
            btnSendMsg.Text = m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language);
            btnTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);
            lblTo.Text = m_trans.GetStringTranslated("##PH_To##...", UserSession.UsrSession.loginSession.Language);

            // Set quoted message body.
            string quotedMsg = "\n\n-----------------------------------\n";
            // The current user's first and last name from the session are used, or the login name
            // when both are empty.
            if (string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.FirstName) && string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.LastName))
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_From##", UserSession.UsrSession.loginSession.Language) + ": " + UserSession.UsrSession.loginSession.UserName;
                quotedMsg += "\n";
            }
            else
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_From##", UserSession.UsrSession.loginSession.Language) + ": " + UserSession.UsrSession.ServerSession.FirstName + " " + UserSession.UsrSession.ServerSession.LastName;
                quotedMsg += "\n";
            }
            quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_Send##", UserSession.UsrSession.loginSession.Language) + ": " + FieldCreationDate.Value;
            quotedMsg += "\n";

            // To uses the recipient's full name when present, otherwise the recipient user name.
            if (string.IsNullOrEmpty(FieldFullName.Value.Trim()))
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_To##", UserSession.UsrSession.loginSession.Language) + ": " + FieldUserName.Value;
                quotedMsg += "\n\n";
            }
            else
            {
                quotedMsg = quotedMsg + m_trans.GetStringTranslated("##PH_To##", UserSession.UsrSession.loginSession.Language) + ": " + FieldFullName.Value;
                quotedMsg += "\n\n";
            }
            quotedMsg += TextBody.Text;
            quotedMsg += "\n";
            TextBody.Text = quotedMsg;
            TextBody.Focus();
        }

        #endregion Section
    }
}
