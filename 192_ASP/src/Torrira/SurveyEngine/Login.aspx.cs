/*
 * Routes a survey visitor on the first request according to the project map kept in session, in
 * which each key is a project and each value is that project's PIN. Page_Load either logs in
 * straight away, shows the PIN panel, sends the visitor to Error.aspx or ProjectError.aspx, or
 * falls back to the password panel. LoginButton_Click then submits the PIN or password through
 * ApplicationInstance and redirects. The controls are built in code during FrameworkInitialize,
 * which runs before Page_Load, so the control fields are already set when the handlers read them.
 * The handlers share state through session values: language, project map, access PIN, logon
 * project and login error message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine;
using System.Web.SessionState;
using Evsano.Framework;
using System.Web.Profile;
using Evsano.Framework.Configuration;

namespace Torrira.SurveyEngine
{
    #region Class Declaration
    /// <summary>
    /// Class of Login
    /// Inherit from System.Web.UI.Page
    /// </summary>
    public partial class Login : System.Web.UI.Page, IRequiresSessionState
    {
        #region Controls
        /// <summary>
        /// Assigned in BuildHead and BuildForm. MetaPlaceHolder is the third head child and is
        /// rendered by the index loop in RenderHead.
        /// </summary>
        protected PlaceHolder MetaPlaceHolder;
        protected Label Title_SurveyAccess;
        protected Label Label_EnterPin;
        protected TextBox PinTextBox;
        protected Panel Panel_Pin;
        protected Label Label_Password;
        protected TextBox PasswordTextBox;
        protected Panel Panel_Password;
        protected Label Label_ErrorMessage;
        protected Button LoginButton;
        protected HtmlForm form1;
        #endregion

        #region Events
        /// <summary>
        /// The page load event handler
        /// </summary>
        ///<param name="sender">sender is a Login instance that raise the event</param>
        ///<param name="e">EventArgs instance that contain the data of event</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Holds project keys mapped to PINs. An empty value means that project has no PIN.
                Dictionary<String, String> strProjectID = null;
                String strSurveyPIN = null;
                Boolean isDNDFeatureOn = GetIsDNDFeatureOn();

                // intCount counts the projects that have a PIN when there are several.
                // boolContinue is set by any branch that has dealt with the request; if it stays
                // false, the password panel is shown.
                Int32 intCount = 0;
                Boolean boolContinue = false;

                // The default is written only when no language is stored, so a language already in
                // the session is kept.
                if (Session[SessionVariable.LanguageID] == null)
                {
                    Session[SessionVariable.LanguageID] = ApplicationInstance.DefaultLanguageID;
                }

                this.LoginButton.Text = this.GetTranslatedLabel("SurveyInterface_ButtonContinue_Text");

                strProjectID = (Dictionary<String, String>)Session[SessionVariable.ProjectsIDs];

                if ((strProjectID != null) && (strProjectID.Count == 1))
                {
                    // There is exactly one entry here, so the loop only reads its PIN.
                    foreach (KeyValuePair<String, String> kvp in strProjectID)
                    {
                        strSurveyPIN = kvp.Value;
                    }

                    // With no PIN, the visitor is logged in directly only when the DND feature is
                    // on. Otherwise boolContinue stays false and the password panel appears.
                    if (String.IsNullOrEmpty(strSurveyPIN))
                    {
                        if (isDNDFeatureOn)
                        {
                            boolContinue = true;
                            HandleLoginSingleProject();
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(Request.QueryString["pin"]))
                        {
                            String pin = Request.QueryString["pin"];
                            // A PIN from the query string that matches is stored in session, and
                            // the login is tried with false as the second argument.
                            if ((!String.IsNullOrEmpty(pin)) && (pin == strSurveyPIN))
                            {
                                boolContinue = true;
                                Session[SessionVariable.SurveyAccessPIN] = strSurveyPIN;
                                ApplicationInstance.TryLoginToSurvey(this, false);
                            }
                            else
                            {
                                // A wrong query PIN is handled as if the visitor had typed it. The
                                // password box is empty, so the click handler takes its PIN path.
                                // The return skips the password setup below.
                                this.PinTextBox.Text = pin;
                                this.LoginButton_Click(this, EventArgs.Empty);
                                return;
                            }
                        }
                        else
                        {
                            // No PIN in the query string, so the visitor is asked for one.
                            boolContinue = true;
                            this.Panel_Pin.Visible = true;
                        }
                    }
                }

                else if ((strProjectID != null) && (strProjectID.Count > 1))
                {
                    // Counts projects with a PIN. For example, with three projects of which two
                    // have PINs, intCount is 2, which is neither all nor none, so the visitor is
                    // sent to ProjectError.aspx.
                    foreach (KeyValuePair<String, String> kvp in strProjectID)
                    {
                        if (!String.IsNullOrEmpty(strProjectID[kvp.Key]))
                        {
                            intCount++;
                        }
                    }

                    if (intCount == strProjectID.Count)
                    {
                        // boolContinue stays false in this branch, so the password panel is shown
                        // alongside the PIN panel.
                        this.Panel_Pin.Visible = true;
                    }
                    else if (intCount == 0)
                    {
                        // No project has a PIN, so the login goes ahead for all of them. A
                        // LoginErrorMessage left in session after HandleLoginMultipleProject sends
                        // the visitor to Error.aspx; otherwise the button click is run without the
                        // visitor pressing it.
                        boolContinue = true;
                        HandleLoginMultipleProject(strProjectID);
                        if (String.IsNullOrEmpty((String)Session[SessionVariable.LoginErrorMessage]))
                        {
                            LoginButton_Click(this.LoginButton, EventArgs.Empty);
                        }
                        else
                        {
                            // Passing true ends the response here, so nothing later in the page
                            // runs.
                            Response.Redirect("Error.aspx", true);
                        }
                    }
                    else
                    {
                        Response.Redirect("ProjectError.aspx", true);
                    }
                }

                else if ((strProjectID == null) || (strProjectID.Count == 0))
                {
                    if (isDNDFeatureOn)
                    {
                        boolContinue = true;
                        HandleLoginSingleProject();
                    }
                    else
                    {
                        Response.Redirect("Error.aspx", true);
                    }
                }

                if (!boolContinue)
                {
                    this.Panel_Password.Visible = true;
                    // Only a positive length caps the password box. Zero or a negative value
                    // leaves MaxLength unchanged.
                    Int16 intPasswordLength = GetPasswordLength();
                    if (intPasswordLength > 0)
                    {
                        PasswordTextBox.MaxLength = intPasswordLength;
                    }

                    this.Title_SurveyAccess.Text = this.GetTranslatedLabel("SurveyInterface_SurveyAccessPIN_Text");
                    this.Label_Password.Text = this.GetTranslatedLabel("SurveyAccessPIN_Panel_Password_Label_Text");
                    this.Label_EnterPin.Text = this.GetTranslatedLabel("SurveyAccessPIN_Panel_Pin_Label_Text");
                }
            }
        }

        /// <summary>
        /// The page login button handler
        /// </summary>
        ///<param name="sender">sender is a Login instance that raise the event</param>
        ///<param name="e">EventArgs instance that contain the data of event</param>
        protected void LoginButton_Click(object sender, EventArgs e)
        {
            // Hidden before each attempt, so an earlier message does not stay on screen.
            this.Label_ErrorMessage.Visible = false;

            // An empty password box selects the PIN path. Both Page_Load's wrong-PIN case and its
            // no-PIN multi-project case reach this branch.
            if (this.PasswordTextBox.Text == String.Empty)
            {
                Session[SessionVariable.SurveyAccessPIN] = this.PinTextBox.Text;
                Dictionary<String, String> strProjectID = (Dictionary<String, String>)Session[SessionVariable.ProjectsIDs];
                // Cleared before the attempt so that a project set on an earlier try does not
                // carry over.
                Session[SessionVariable.LogonProjectID] = null;
                if (strProjectID.Count > 1)
                {
                    HandleLoginMultipleProject(strProjectID);
                }
                // If this call returns, the label below shows whatever LoginErrorMessage the
                // session holds at that point.
                this.ApplicationInstance.TryLoginToSurvey(sender, true);

                this.Label_ErrorMessage.Visible = true;
                this.Label_ErrorMessage.Text = (String)Session[SessionVariable.LoginErrorMessage];
            }
            else
            {
                // The typed password decides whether the error label stays visible.
                Boolean boolValid = ApplicationInstance.TryLoginToSurveyWithPassword(PasswordTextBox.Text);
                this.Label_ErrorMessage.Visible = !boolValid;

                // A failed password outside SaaS goes to Error.aspx, and false lets the request
                // continue. A success, or a failure in SaaS mode, takes the else branch, which
                // picks MainSurvey.aspx or SmsLogin.aspx by whether Profile.LastProjectName is
                // set.
                if (!boolValid && !Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.IsSaaS)
                {
                    Response.Redirect("Error.aspx", false);
                }
                else
                {
                    if (Profile.LastProjectName != null)
                    {
                        Response.Redirect("MainSurvey.aspx", true);
                    }
                    else 
                    {
                        Response.Redirect("SmsLogin.aspx", true);
                    }
                }
            }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Builds the page controls and validates the request input
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // The base call comes first, then the layout is built, then request validation is
            // turned on for the input read later.
            base.FrameworkInitialize();
            BuildLayout();
            Request.ValidateInput();
        }

        /// <summary>
        /// Builds the whole page: head, form and the login script
        /// </summary>
        private void BuildLayout()
        {
            // Head and form are placed between literal markup. The order of these adds is the
            // order in which the page renders.
            Controls.Add(new LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n"));
            Controls.Add(BuildHead());
            Controls.Add(new LiteralControl("\r\n<body>\r\n    "));
            Controls.Add(BuildForm());
            Controls.Add(new LiteralControl("\r\n    <script type=\"text/javascript\" src=\"Scripts/login.js\"></script>\r\n</body>\r\n</html>"));
        }

        /// <summary>
        /// Builds the page head with its title, style sheet and meta place holder
        /// </summary>
        private HtmlHead BuildHead()
        {
            HtmlHead head = new HtmlHead("head");
            // Child order matters: RenderHead renders children 0 to 2 by index, namely title,
            // style sheet and MetaPlaceHolder.
            head.Controls.Add(new HtmlTitle());
            head.Controls.Add(CreateStyleSheetLink("~/Styles/page.css"));

            MetaPlaceHolder = new PlaceHolder();
            MetaPlaceHolder.ID = "MetaPlaceHolder";
            head.Controls.Add(MetaPlaceHolder);

            head.SetRenderMethodDelegate(RenderHead);
            return head;
        }

        /// <summary>
        /// Renders the head content and, in SaaS mode, the web font link
        /// </summary>
        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            // Adding a head child before MetaPlaceHolder would shift these indexes and drop
            // MetaPlaceHolder from the output.
            for (Int32 index = 0; index < 3; index++)
            {
                container.Controls[index].RenderControl(writer);
            }

            if (ConfigManager.ApplicationConfig.IsSaaS)
            {
                // The font link is written through Response, not through the writer passed in.
                Response.Write("<link href='https://fonts.googleapis.com/css?family=Open+Sans:400,700' rel='stylesheet' type='text/css' />");
            }
        }

        /// <summary>
        /// Builds the survey access form
        /// </summary>
        private HtmlForm BuildForm()
        {
            form1 = new HtmlForm();
            form1.ID = "form1";
            // Pressing Enter in either text box submits through LoginButton.
            form1.DefaultButton = "LoginButton";
            form1.Attributes["autocomplete"] = "off";

            form1.Controls.Add(new LiteralControl("\r\n        <div class=\"mainSection rounded-corners box-shadow survey-access\">\r\n            <div class=\"title rounded-corners-top\">\r\n                <div class=\"content\">\r\n                    "));
            Title_SurveyAccess = CreateControl<Label>("Title_SurveyAccess");
            form1.Controls.Add(Title_SurveyAccess);
            form1.Controls.Add(new LiteralControl("</div>\r\n            </div>\r\n\r\n            "));

            Panel_Pin = CreateControl<Panel>("Panel_Pin");
            Label_EnterPin = CreateControl<Label>("Label_EnterPin");
            PinTextBox = CreateControl<TextBox>("PinTextBox");
            // FillInputPanel hides both panels; Page_Load makes the needed one visible.
            FillInputPanel(Panel_Pin, Label_EnterPin, PinTextBox);
            form1.Controls.Add(Panel_Pin);
            form1.Controls.Add(new LiteralControl("\r\n\r\n            "));

            Panel_Password = CreateControl<Panel>("Panel_Password");
            Label_Password = CreateControl<Label>("Label_Password");
            PasswordTextBox = CreateControl<TextBox>("PasswordTextBox");
            FillInputPanel(Panel_Password, Label_Password, PasswordTextBox);
            form1.Controls.Add(Panel_Password);
            form1.Controls.Add(new LiteralControl("\r\n\r\n            <div style=\"margin-left: 25px;\">\r\n                "));

            Label_ErrorMessage = CreateControl<Label>("Label_ErrorMessage");
            // Kept hidden until LoginButton_Click has made an attempt.
            Label_ErrorMessage.Visible = false;
            form1.Controls.Add(Label_ErrorMessage);
            form1.Controls.Add(new LiteralControl("\r\n            </div>\r\n            <div>\r\n                "));

            LoginButton = CreateControl<Button>("LoginButton");
            // Page_Load replaces this text with a translated label on the first request.
            LoginButton.Text = "Login";
            // The handler is attached here because the button is created in code.
            LoginButton.Click += new EventHandler(LoginButton_Click);
            form1.Controls.Add(LoginButton);
            form1.Controls.Add(new LiteralControl("\r\n            </div>\r\n        </div>\r\n    "));

            return form1;
        }

        /// <summary>
        /// Fills a hidden input panel with its label and text box
        /// </summary>
        private static void FillInputPanel(Panel panel, Label label, TextBox textBox)
        {
            panel.CssClass = "content";
            // Hidden by default; only Page_Load shows a panel.
            panel.Visible = false;
            panel.Controls.Add(new LiteralControl("\r\n                <div>\r\n                    <div>\r\n                        "));
            panel.Controls.Add(label);
            panel.Controls.Add(new LiteralControl("\r\n                    </div>\r\n                    <div>\r\n                        "));
            panel.Controls.Add(textBox);
            panel.Controls.Add(new LiteralControl("\r\n                    </div>\r\n                </div>\r\n            "));
        }

        /// <summary>
        /// Creates a web control with the given ID and the page skin applied
        /// </summary>
        private T CreateControl<T>(String id) where T : WebControl, new()
        {
            T control = new T();
            // The page skin is applied to each new control before its ID is set.
            control.ApplyStyleSheetSkin(this);
            control.ID = id;
            return control;
        }

        /// <summary>
        /// Creates a style sheet link
        /// </summary>
        private static HtmlLink CreateStyleSheetLink(String href)
        {
            HtmlLink link = new HtmlLink();
            link.Href = href;
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            return link;
        }
        #endregion

    }
    #endregion
}
