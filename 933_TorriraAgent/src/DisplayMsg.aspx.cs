/*
 * Backs a message popup that either shows one stored message read-only or offers a blank compose
 * form. Page_Load picks the mode from the msgid query value and, for a message, loads it through
 * GetMessage into the labels and body box. btnAction_Click works in two steps, keyed on
 * MsgBody.ReadOnly as kept across the postback. First it turns a displayed message into a quoted
 * reply draft. Then it sends the draft and emits a startup script that tells the client whether to
 * close (_mustClose) or show _errMsg.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Torrira.Agent
{
    public class DisplayMsg : Torrira.Agent.BasePage
    {
        protected HtmlHead Head1;
        protected HtmlTitle pgtitle;
        protected HtmlForm form1;
        protected HtmlTableRow trFrom;
        protected Label lblFrom;
        protected HtmlTableRow trSent;
        protected Label lblWhen;
        protected Label lblSubj;
        protected TextBox txtSubject;
        protected TextBox MsgBody;
        protected Button btnAction;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    MsgBody.ReadOnly = true;
                    long lMsgId = 0L;
                    if (Request.QueryString["msgid"] is object)
                    {
                        // A missing or unparsable msgid leaves the value at zero, which selects
                        // compose mode below.
                        long.TryParse(Request.QueryString["msgid"], out lMsgId);
                    }
                    if (lMsgId != 0L)
                    {
                        // The ## tokens are placeholders for translated text; with id 42 the title
                        // reads "##PH_Message## Id. 42".
                        pgtitle.Text = string.Format("##PH_Message## Id. " + lMsgId.ToString());
                        txtSubject.Visible = false;
                        string fromName = "N/A";
                        if (Request.QueryString["fromName"] is object)
                        {
                            fromName = Request.QueryString["fromName"];
                        }
                        // fromName comes straight from the query string, so it is HTML-encoded
                        // before being shown.
                        lblFrom.Text = HttpUtility.HtmlEncode(fromName);
                        bool ret = GetMessage(lMsgId);
                    }
                    else
                    {
                        // Compose mode hides the sender, date and subject-label rows, so the
                        // subject is typed into txtSubject and the body becomes editable.
                        trFrom.Visible = false;
                        trSent.Visible = false;
                        lblSubj.Visible = false;
                        btnAction.Text = " ##PH_Send## ";
                        MsgBody.ReadOnly = false;
                        MsgBody.Text = " ";
                        MsgBody.Focus();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the page still renders with whatever controls had
                    // already been set.
                    LogError("DisplayMsg.Page_Load: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Fills subject, sent time and body for a message read on behalf of the current user. It
        /// returns true only when exactly one row comes back. Zero or several rows return false
        /// without logging. A null DataSet logs szMessage, and an exception is logged and returns
        /// false.
        /// </summary>
        private bool GetMessage(long _msgId)
        {
            bool bRet = false;
            DataSet ds = null;
            string szMessage = null;
            try
            {
                ds = Messaging.ReadOneMessage(_msgId, UserSession.UsrSession.loginSession.UserId, out szMessage);
                if (ds is object)
                {
                    if (1 == ds.Tables[0].Rows.Count)
                    {
                        VATranslator trans = VAResourceTranslator;
                        string agoFormat = "{0} ago";
                        if (trans is object)
                        {
                            agoFormat = trans.GetStringTranslated("##PH_AgoFormat##", UserSession.UsrSession.loginSession.Language);
                        }
                        DataRow row = ds.Tables[0].Rows[0];
                        lblSubj.Text = row["Subject"].ToString();
                        var ts = DateTime.UtcNow - Convert.ToDateTime(row["DateSent"]);
                        // Whole days fold into hours: an age of 1 day 3 h 20 min gives "27h 20mn",
                        // while anything under an hour gives just "20mn". The result fills
                        // agoFormat, e.g. "27h 20mn ago" with the default format.
                        int hours = 24 * ts.Days + ts.Hours;
                        string strtick = string.Empty;
                        if (hours > 0)
                        {
                            strtick = string.Format("{0}h {1}mn", hours, ts.Minutes);
                        }
                        else
                        {
                            strtick = string.Format("{0}mn", ts.Minutes);
                        }
                        lblWhen.Text = string.Format(agoFormat, strtick);
                        MsgBody.Text = row["Text"].ToString();
                        bRet = true;
                    }
                }
                else
                {
                    LogError(string.Format("Error getting message for agent id. '{0}' : {1}", UserSession.UsrSession.loginSession.UserName, szMessage));
                }
            }
            catch (Exception ex)
            {
                LogError("DisplayMsg.GetMessage: " + ex.ToString());
                bRet = false;
            }
            finally
            {
                // The DataSet is cleared and disposed on every path, including after an exception.
                if (ds is object)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            return bRet;
        }

        protected void btnAction_Click(object sender, EventArgs e)
        {
            // A read-only body means a received message is on show, so this click only prepares a
            // reply; the next click, with the body now editable, sends it.
            if (MsgBody.ReadOnly)
            {
                btnAction.Text = " ##PH_Send## ";
                trFrom.Visible = false;
                trSent.Visible = false;
                MsgBody.ReadOnly = false;
                // Each newline in the old text gains a " > " prefix and the literal adds one
                // before the first line, so "a\nb" is quoted as " > a\n > b" under the separator.
                MsgBody.Text = " \r\n\r\n----- ##PH_YourMsgReply## -----\r\n > " + MsgBody.Text.Replace("\n", "\n > ");
                MsgBody.Focus();
            }
            else
            {
                uint fromId = 0U;
                string szErr = null;
                if (Request.QueryString["fromId"] is object)
                {
                    uint.TryParse(Request.QueryString["fromId"], out fromId);
                }
                // A nonzero fromId makes this a reply to that sender. Its subject gets "RE: "
                // unless it already starts with RE: in any letter case, so "Hello" becomes "RE:
                // Hello" and "re: Hi" stays as it is.
                if (fromId != 0U)
                {
                    string subject = lblSubj.Text.Trim();
                    if (subject.ToUpper().IndexOf("RE:") != 0)
                    {
                        subject = "RE: " + subject;
                    }
                    Messaging.SendMessage(UserSession.UsrSession.loginSession.CatiModuleId, fromId, subject, MsgBody.Text, out szErr);
                }
                else if (lblSubj.Text.Trim().Length != 0 || MsgBody.Text.Trim().Length != 0)
                {
                    Messaging.SendMessage(UserSession.UsrSession.loginSession.CatiModuleId, 0U, txtSubject.Text, MsgBody.Text, out szErr);
                }
                else
                {
                    szErr = "##PH_MessageRequired##";
                }
                // refresh opener
                var script = new StringBuilder();
                // The startup script sets _errMsg and _mustClose for the page's client code: an
                // error keeps the window open, while success asks it to close.
                script.Append(@"<script language=""javascript"" type=""text/javascript"">");
                if (!string.IsNullOrEmpty(szErr))
                {
                    script.Append(string.Format(@"_errMsg=""{0}"";_mustClose=false;", szErr ?? ""));
                }
                else
                {
                    script.Append(@"_errMsg=null;_mustClose=true;");
                }
                script.Append(@"</script>");
                ClientScript.RegisterStartupScript(GetType(), "InitScript", script.ToString());
            }
        }
    }
}
