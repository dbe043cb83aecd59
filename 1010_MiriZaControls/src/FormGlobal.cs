/*
 * Dialog shell of the configuration tool. The constructor picks one control to host from the
 * requested dialog, sizes the form and, for most dialogs, fills the form with that control; it
 * also wires any accept and cancel buttons the control exposes. Callers then pass values in and
 * read results out through the Set/Get methods, which cast the hosted control to the type they
 * expect. For the animation dialog, StartAnimation stores a service command before the form is
 * shown. RunCommand runs that command when the form appears and closes the form with OK or Abort.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CallaBex.TorriraBase;
using DrameVio;

namespace MiriZa.Controls
{
    /// <summary>
    /// The configuration tool's dialog. It hosts the control that its TORRIRA_CONTROL_ENUM value
    /// names (naming service, line group, provider, licence, add-service wizard, server
    /// parameters), or a text field for the call results and the licence validation code, or the
    /// progress text of a service command, and hands the values on between its caller and the control.
    /// </summary>
    public class FormGlobal : Form
    {
        /// <summary>
        /// Kept only so GetDialogServiceType can return it, and fixed for the life of the dialog.
        /// </summary>
        private readonly TORRIRA_SERVICE_TYPE serviceType;
        /// <summary>
        /// This can be the shared input box or the status label instead of a separate control. The
        /// size and dock rules at the end of the constructor test for those two.
        /// </summary>
        private readonly Control hosted;
        /// <summary>
        /// Docked to the top so it stays one line high above the OK and Cancel buttons, which are
        /// docked to the bottom.
        /// </summary>
        private readonly TextBox input = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// Shared by the about box and the animation dialog; StartAnimation writes the command
        /// title into it.
        /// </summary>
        private readonly Label status = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private string commandServiceName;
        /// <summary>
        /// Stays UNKNOWTYPE until StartAnimation sets a command. RunCommand returns without acting
        /// on it, which leaves the dialog open.
        /// </summary>
        private TORRIRA_SERVICE_COMMAND command = TORRIRA_SERVICE_COMMAND.UNKNOWTYPE;
        /// <summary>
        /// Filled through the out parameter of the service call; GetSCMErrorMessage reads it after
        /// the dialog closes.
        /// </summary>
        private string scmErrorMessage = string.Empty;

        public FormGlobal(TORRIRA_CONTROL_ENUM dialog, TORRIRA_SERVICE_TYPE serviceType)
            : this(dialog, serviceType, null)
        {
        }

        public FormGlobal(TORRIRA_CONTROL_ENUM dialog, TORRIRA_SERVICE_TYPE serviceType, MainControl.ServiceInformation serviceInformation)
        {
            this.serviceType = serviceType;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Torrira configuration";
            switch (dialog)
            {
                case TORRIRA_CONTROL_ENUM.CONTROL_NAMING_SERVICE:
                    var naming = new NamingServiceControl();
                    hosted = naming;
                    // The control's own buttons become the form's Enter and Escape buttons.
                    AcceptButton = naming.GetAcceptButton();
                    CancelButton = naming.GetCancelButton();
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_LINE_GROUP:
                    hosted = new LineGroupControl();
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_PROVIDER:
                    // The service type's enum name is passed as text.
                    hosted = new ProviderConfigControl(serviceType.ToString());
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_TORRIRA_LICENSE:
                    var licence = new LicenceViewControl();
                    hosted = licence;
                    AcceptButton = licence.GetButtonUpdate();
                    CancelButton = licence.GetButtonCancel();
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_ADD_SERVICE:
                    var wizard = new ServiceManagerControl(serviceType, serviceInformation);
                    hosted = wizard;
                    AcceptButton = wizard.GetAcceptButton();
                    CancelButton = wizard.GetCancelButton();
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_SERVER_PARAMETERS:
                    // Without service information, the parameters editor gets an empty base name,
                    // long name and registry key.
                    hosted = serviceInformation == null ? new ServerConfigControl("", "", "", serviceType)
                        : new ServerConfigControl(serviceInformation.m_serviceBaseName, serviceInformation.m_serviceLongName, serviceInformation.m_serviceRegKey, serviceType);
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_ABOUTBOX:
                    // The about text shows the service type and the version of the assembly that
                    // holds this form.
                    status.Text = "Torrira configuration\r\n" + serviceType + "\r\nVersion " + typeof(FormGlobal).Assembly.GetName().Version;
                    hosted = status;
                    break;
                case TORRIRA_CONTROL_ENUM.CONTROL_ANIMATION:
                    hosted = status;
                    // The command waits for Shown, so the title is on screen before the blocking
                    // service call starts. StartAnimation must therefore be called before the
                    // dialog is shown.
                    Shown += (sender, e) => RunCommand();
                    break;
                default:
                    // The call results and the licence validation code are typed in a text field.
                    var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                    var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                    Controls.Add(ok);
                    Controls.Add(cancel);
                    AcceptButton = ok;
                    CancelButton = cancel;
                    hosted = input;
                    break;
            }
            // The text and status dialogs get a fixed 320×120 client area. Any other control sets
            // the form's size from its own designed size before it is docked.
            ClientSize = hosted == input || hosted == status ? new Size(320, 120) : hosted.Size;
            Controls.Add(hosted);
            // The text box keeps its top dock; every other hosted control fills the form.
            if (hosted != input)
                hosted.Dock = DockStyle.Fill;
        }

        #region Service commands
        /// <summary>Shows the title; a start, stop or delete command runs once the dialog is shown.</summary>
        public void StartAnimation(string serviceName, string title, TORRIRA_SERVICE_COMMAND serviceCommand)
        {
            // Must run before the dialog is shown, because RunCommand reads the name and the
            // command only when Shown fires.
            commandServiceName = serviceName;
            command = serviceCommand;
            Text = title;
            status.Text = title;
        }

        private void RunCommand()
        {
            var services = new TorriraWinServices();
            // Paints the title before the synchronous service call holds the UI thread.
            Refresh();
            bool done;
            switch (command)
            {
                case TORRIRA_SERVICE_COMMAND.START:
                    done = services.StartWinService(commandServiceName, out scmErrorMessage);
                    break;
                case TORRIRA_SERVICE_COMMAND.STOP:
                    done = services.StopWinService(commandServiceName, out scmErrorMessage);
                    break;
                case TORRIRA_SERVICE_COMMAND.REMOVE:
                    // The same name is passed for both name parameters of the uninstall.
                    done = services.UnInstallService(commandServiceName, commandServiceName, out scmErrorMessage);
                    break;
                default:
                    return;
            }
            // Setting DialogResult closes the modal dialog. Abort tells the caller to read
            // GetSCMErrorMessage.
            DialogResult = done ? DialogResult.OK : DialogResult.Abort;
        }

        public string GetSCMErrorMessage()
        {
            // Never returns null, so callers can show the result directly.
            return scmErrorMessage ?? string.Empty;
        }
        #endregion

        #region Values handed on to the hosted control
        public TORRIRA_SERVICE_TYPE GetDialogServiceType()
        {
            return serviceType;
        }

        public void ResetModalResult()
        {
            // None keeps the dialog open when a button's dialog result would otherwise have closed
            // it.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Valid only for the server-parameters dialog. With any other hosted control, this cast
        /// throws InvalidCastException, as do the casts in the methods below.
        /// </summary>
        public void SetLineStructInfo(System.Collections.Generic.List<TorriraConfigDef.INIFilesStruct> iniFilesStructList)
        {
            ((ServerConfigControl)hosted).SetServerConfig(iniFilesStructList);
        }

        public void SetNamingSrvInfo(string value)
        {
            ((NamingServiceControl)hosted).SetInfo(value);
        }

        public string getNamingSrvInfo()
        {
            return ((NamingServiceControl)hosted).GetNewInfo();
        }

        public void SetLineGroupInfo(string value)
        {
            ((LineGroupControl)hosted).SetInfo(value);
        }

        /// <summary>The value the line group editor built.</summary>
        public string GetNewInfo()
        {
            return ((LineGroupControl)hosted).GetNewInfo();
        }

        public void SetCallResultInfo(string value)
        {
            input.Text = value;
        }

        public string getCallResultInfo()
        {
            return input.Text;
        }

        /// <summary>The licence validation code typed in; 0 when it is not a number.</summary>
        public uint GetValidationCode()
        {
            uint code;
            // Leading and trailing spaces are ignored. An empty field, text such as "12a", a
            // negative number or a value above uint.MaxValue all give 0.
            return uint.TryParse(input.Text.Trim(), out code) ? code : 0;
        }

        public void SetProviderControls4New(ListBox providerList)
        {
            ((ProviderConfigControl)hosted).SetControls4New(providerList);
        }

        public void SetProviderControls4Copy(string configName, string description)
        {
            ((ProviderConfigControl)hosted).SetControls4Copy(configName, description);
        }

        public string getProviderConfigName()
        {
            return ((ProviderConfigControl)hosted).getConfigName();
        }

        public string getProviderConfigType()
        {
            return ((ProviderConfigControl)hosted).getConfigType();
        }

        public string getProviderConfigPath()
        {
            return ((ProviderConfigControl)hosted).getConfigPath();
        }
        #endregion
    }
}
