/*
 * Sets up the frame layout after login. On the first request it checks the legal-notice
 * acknowledgement, then loads the user's profile and display preferences from the data layer into
 * the server session. On every request it sets the frameset sizes and frame sources. Page_Load
 * calls EnforceLegalNotice before any loading, and it skips the preference load when the session
 * is flagged as redirected. Each DataSet is cleared and disposed in a finally block, and failures
 * are logged rather than thrown, so the layout still renders with the session values already
 * present.
 */
using System;
using System.Data;
using Torrira.Common.Logging;
using Torrira.Agent.DataSource;

namespace Torrira.Agent
{
    public partial class FrameLayout : BasePage
    {
        /// <summary>
        /// Handles legal notices. Closes the session when a configured legal notice was not acknowledged.
        /// </summary>
        private void EnforceLegalNotice()
        {
            // The check applies only when the session is not marked as redirected and a legal
            // notice file name is configured; a blank or whitespace name turns it off.
            if (!UserSession.UsrSession.ServerSession.Redirected
                && !string.IsNullOrWhiteSpace(GetLegalNoticeFileName()))
            {
                bool accepted = false;
                // A missing session flag counts as not accepted, so a user who never reached the
                // notice is treated the same as one who refused it.
                if (Session["LegalNoticeAckStatus"] != null)
                {
                    accepted = (bool)Session["LegalNoticeAckStatus"];
                }

                if (!accepted)
                {
                    // The same text goes to the general error log and, with the REFUSE response
                    // marker, to the legal-notice log.
                    string userPrint = UserSession.UsrSession.loginSession.getPrint();
                    VxLogger.Instance.LogError(string.Format("{0}  | Legal Notice is configured (see config LegalNoticePrefixFileName), either client side is not implemented correctly or agent tried to bypass", userPrint));
                    LogLegalNotice(string.Format("{0} Agent response=REFUSE | Legal Notice is configured (see config LegalNoticePrefixFileName), either client side is not implemented correctly or agent tried to bypass", userPrint));
                    // Passing false does not end the response, so Page_Load keeps running after
                    // this call and still loads user data; the browser follows the redirect once
                    // the page is sent.
                    Response.Redirect("CloseSession.aspx", false);
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // User data and preferences are loaded only on the first request; postbacks reuse the
            // values already stored in the server session.
            if (!IsPostBack)
            {
                string errMsg = null;
                DataSet dsUser = null;
                VxLogger.Instance.LogDebug(string.Format("MainLayout.Page_Load> Load User Info"));
                // Without a user session nothing below can run, the frame setup included, so the
                // page returns with its markup defaults.
                if (UserSession.UsrSession == null)
                {
                    VxLogger.Instance.LogWarning(string.Format("MainLayout.Page_Load> There is no user session. Not able to execute page load function."));
                    return;
                }

                // Runs before the user info load, but because its redirect does not stop the page,
                // the loads below still happen.
                EnforceLegalNotice();

                try
                {
                    // errMsg is filled by the data layer when it returns null and is only used for
                    // logging here.
                    dsUser = UserDataDS.GetUserInfo(UserSession.UsrSession.loginSession.UserId, out errMsg);
                    if (dsUser == null)
                    {
                        VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Could not fetch the database for user info. {3}",
                            UserSession.UsrSession.loginSession.UserName,
                            UserSession.UsrSession.loginSession.UserId,
                            Session.SessionID,
                            errMsg));
                    }
                    else if (dsUser.Tables.Count > 0 && dsUser.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is read. The int cast throws if the TimeZone column
                        // holds DBNull or another type; the catch below then logs it and the name,
                        // time zone name and email fields stay unset.
                        UserSession.UsrSession.ServerSession.TimeZone = (int)dsUser.Tables[0].Rows[0]["TimeZone"];
                        UserSession.UsrSession.ServerSession.FirstName = dsUser.Tables[0].Rows[0]["FirstName"].ToString();
                        UserSession.UsrSession.ServerSession.LastName = dsUser.Tables[0].Rows[0]["LastName"].ToString();
                        UserSession.UsrSession.ServerSession.TimeZoneName = dsUser.Tables[0].Rows[0]["TimeZoneName"].ToString();
                        UserSession.UsrSession.ServerSession.EmailAddress = dsUser.Tables[0].Rows[0]["EmailAddress"].ToString();
                    }
                    else
                    {
                        VxLogger.Instance.LogDebug(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Could not fetch the database for user info.",
                            UserSession.UsrSession.loginSession.UserName,
                            UserSession.UsrSession.loginSession.UserId,
                            Session.SessionID));
                    }
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id. {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Got exception when loading user information: {3} ",
                        UserSession.UsrSession.loginSession.UserName,
                        UserSession.UsrSession.loginSession.UserId,
                        Session.SessionID,
                        ex.ToString()));
                }

                finally
                {
                    // Clear and Dispose run whether the load succeeded, found no rows or threw.
                    if (dsUser != null)
                    {
                        dsUser.Clear();
                        dsUser.Dispose();
                        dsUser = null;
                    }
                }

                // Preferences are skipped for redirected sessions, so TopMenuBar and ShowLogo keep
                // their existing session values in that case.
                if (!UserSession.UsrSession.ServerSession.Redirected)
                {
                    DataSet dsUserPreferences = null;

                    try
                    {
                        dsUserPreferences = UserDataDS.GetUserPreferences(UserSession.UsrSession.loginSession.UserId, out errMsg);
                        if (dsUserPreferences == null)
                        {
                            VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Could not fetch the database for user preferences. {3}",
                                UserSession.UsrSession.loginSession.UserName,
                                UserSession.UsrSession.loginSession.UserId,
                                Session.SessionID,
                                errMsg));
                        }

                        else if (dsUserPreferences.Tables.Count > 0 && dsUserPreferences.Tables[0].Rows.Count > 0)
                        {
                            // Null and DBNull are skipped, so a missing preference keeps the
                            // current session value rather than becoming false.
                            object obj = dsUserPreferences.Tables[0].Rows[0]["ToolbarTop"];
                            if ((obj != null) && (obj != DBNull.Value))
                            {
                                UserSession.UsrSession.ServerSession.TopMenuBar = Convert.ToBoolean(obj);
                            }
                            // The toolbar update has its own try so that a failure there is logged
                            // and ShowLogo below is still read.
                            try
                            {
                                UserSession.UsrSession.ServerSession.TopMenuBar = false;
                                UserDataDS.SetTopToolbar(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.TopMenuBar, out errMsg);
                                // SetTopToolbar reports failure through errMsg rather than an
                                // exception; a non-empty message is logged and loading goes on.
                                if (!string.IsNullOrEmpty(errMsg))
                                {
                                    VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Failed to update the toolbar position: {3} ",
                                        UserSession.UsrSession.loginSession.UserName,
                                        UserSession.UsrSession.loginSession.UserId,
                                        Session.SessionID,
                                        errMsg));
                                }
                            }
                            catch (Exception ex)
                            {
                                VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Got exception when updating the toolbar position: {3} ",
                                    UserSession.UsrSession.loginSession.UserName,
                                    UserSession.UsrSession.loginSession.UserId,
                                    Session.SessionID,
                                    ex.ToString()));
                            }

                            obj = dsUserPreferences.Tables[0].Rows[0]["ShowLogo"];
                            if ((obj != null) && (obj != DBNull.Value))
                            {
                                UserSession.UsrSession.ServerSession.ShowLogo = Convert.ToBoolean(obj);
                            }
                        }
                        else
                        {
                            VxLogger.Instance.LogWarning(string.Format("[Agent '{0}' (Id: {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Could not fetch the database for user preferences.",
                                 UserSession.UsrSession.loginSession.UserName,
                                 UserSession.UsrSession.loginSession.UserId,
                                 Session.SessionID));
                        }
                    }

                    catch (Exception ex)
                    {
                        VxLogger.Instance.LogError(string.Format("[Agent '{0}' (Id. {1})] [SessionId: '{2}']  |MainLayout.Page_Load - Got exception when loading user information: {3} ",
                            UserSession.UsrSession.loginSession.UserName,
                            UserSession.UsrSession.loginSession.UserId,
                            Session.SessionID,
                            ex.ToString()));
                    }

                    finally
                    {
                        if (dsUserPreferences != null)
                        {
                            dsUserPreferences.Clear();
                            dsUserPreferences.Dispose();
                            dsUserPreferences = null;
                        }
                    }
                }
            }

            // The frameset attributes are set on every request, postbacks included. Existing cols
            // and rows are removed first, so only the values added below are rendered.
            fs.Attributes.Remove("cols");
            fs.Attributes.Remove("rows");

            // The first column is fixed at 160 pixels for the toolbar frame loaded below, and the
            // second takes the remaining width.
            fs.Attributes.Add("cols", "160px,*");

            f1.Attributes.Add("src", "VerticalTb.aspx");

            // ShowLogo comes from the session, so on postbacks it reflects the value loaded on the
            // first request. With the logo the rows are 58 px at the top, the rest in the middle
            // and 30 px at the bottom. Without it the top row collapses to 0 px and there is no
            // bottom row.
            if (UserSession.UsrSession.ServerSession.ShowLogo)
            {
                fm0.Attributes.Add("rows", "58px,*,30px");
            }
            else
            {
                fm0.Attributes.Add("rows", "0px,*");
            }

            // The second frame calls the client-side onframeLoaded function when its content
            // loads.
            f2.Attributes.Add("onLoad", "javascript:onframeLoaded()");
        }
    }
}
