/*
 * Collects a CORBA listening port, a service account and a service executable path, then installs
 * a Windows service through m_torriraWinService and records the install folder and port in the
 * registry. The constructor seeds the folder from m_SelectedServiceInformation. Load replaces it
 * with the RootDir registry value when one exists. The folder button fills the file name, and Ok
 * validates, installs, writes the registry and sets the parent form's DialogResult. The public
 * wrappers (uninstall, start, stop, status, startup mode, installed check) work on any service
 * base name. Failures are reported in MessageBoxes owned by ParentForm and returned as false or an
 * empty string, never thrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Runtime;
using System.IO;

using Microsoft.Win32;

using MiriZa.Controls;
using DrameVio;

namespace MiriZa.Controls
{
	public class ServiceManagerControl : System.Windows.Forms.UserControl
	{
		System.ComponentModel.IContainer components;
		private Button buttonSelect;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBoxCorbaPort;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox EditFileName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton RadioButtonUser;
		private System.Windows.Forms.TextBox EditEnterPassword;
		private System.Windows.Forms.TextBox EditConfirmPassword;
		private System.Windows.Forms.Label LabelConfirmPassword;
		private System.Windows.Forms.Label LabelEnterPassword;
		private System.Windows.Forms.TextBox EditAccountName;
		private System.Windows.Forms.Label LabelOrUseAccount;
		private OpenFileDialog openFileDlg;
		private Button buttonCancel;
		private Button buttonOk;
		private RadioButton RadioButtonExisting;
		private GroupBox groupBox1;
		private FolderBrowserDialog folderBrowserDlg;
		/// <summary>
		/// Folder written back as RootDir after a successful install. It is set from the
		/// constructor argument, then from the registry on Load, then by buttonSelect_Click; typing
		/// in EditFileName never changes it.
		/// </summary>
		string m_ServicePathName = string.Empty;
		string m_ServiceAccount = string.Empty;
		string m_ServicePwd = string.Empty;
		/// <summary>
		/// Stays empty until Load runs, so error boxes shown before Load have an empty caption.
		/// </summary>
		string m_dlgTitle = string.Empty;
		TORRIRA_SERVICE_TYPE m_torriraServiceType = DrameVio.TORRIRA_SERVICE_TYPE.UNKNOWTYPE;
		CallaBex.TorriraBase.TorriraWinServices m_torriraWinService;
        /// <summary>
        /// Carries the registry key, names, executable name and account used by install;
        /// buttonOk_Click writes the account fields into it just before installing.
        /// </summary>
        MainControl.ServiceInformation m_SelectedServiceInformation;

		/// <summary>
		/// The default path is stored before InitializeComponent, so Load can overwrite it with the
		/// registry value.
		/// </summary>
		public ServiceManagerControl(TORRIRA_SERVICE_TYPE torriraServType, MainControl.ServiceInformation _selectedServiceInformation)
		{
            m_SelectedServiceInformation = _selectedServiceInformation;
            m_ServicePathName = _selectedServiceInformation.m_defaultFilePath;
			InitializeComponent();
            // Torrira service management instance
            m_torriraWinService = new CallaBex.TorriraBase.TorriraWinServices();
            if (m_torriraWinService != null)
                  m_torriraWinService.m_serviceStatusHandler = new CallaBex.TorriraBase.ServiceStatusEventHandler(serviceCallBack);
            m_torriraServiceType = torriraServType;
		}

		#region Event method

		/// <summary>
		/// RadioButtonExisting is already checked by the designer, so setting it again usually
		/// raises no CheckedChanged; the account fields stay disabled from their designer settings.
		/// </summary>
		private void ServiceManagerControl_Load(object sender, System.EventArgs e)
		{
			LoadDefaultParam();
			m_dlgTitle = "Add to Service Control Manager";
			this.Text = m_dlgTitle;
			RadioButtonExisting.Checked = true;
		}

        /// <summary>
        /// Returns false and leaves m_ServicePathName untouched when the registry holds no RootDir
        /// value.
        /// </summary>
        private bool LoadDefaultParam()
        {
            string sCurDir;
            sCurDir = GetInstalledPath(m_SelectedServiceInformation.m_serviceRegKey);
            if (string.IsNullOrEmpty(sCurDir))
                return false;
            m_ServicePathName = sCurDir;
            return true;
        }

        /// <summary>
        /// Reports failure only through a MessageBox and returns nothing, so the caller continues
        /// as if the write succeeded.
        /// </summary>
        private void WriteServRegistryCorbaPort(int corbaPort, string serviceName)
        {
            string errMsg = string.Empty;
           // Write the corba listening port on worker service registry 
           if (m_torriraWinService != null)
           {
               if (!m_torriraWinService.WriteServRegistryCorbaPort(corbaPort, serviceName, out errMsg))
                   MessageBox.Show(this.ParentForm, errMsg, "Torrira Service update", MessageBoxButtons.OK, MessageBoxIcon.Error);
           }
           else
               MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Torrira Service update", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Calls AddNetWorkUser with the fixed arguments 1, empty and 1 and shows an error box when
        /// it returns false.
        /// </summary>
        private bool CreateUser(string _userName, string _password, string _server)
        {
            bool bRet;
            bRet = CallaBex.Global.ServiceConfigGlobal.AddNetWorkUser(_userName, _password, _server, 1, string.Empty, 1);
            if (!bRet)
            {
                MessageBox.Show(this.ParentForm, "Failed to create the new service account", m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }          
            return true;
        }

        /// <summary>
        /// Checks run in order (port, then account, then file) and stop at the first failure with
        /// its own message. Any text int.TryParse accepts passes the port check. Passwords are
        /// compared untrimmed and exactly, so two empty boxes pass. Account checks apply only when
        /// "Use username" is selected.
        /// </summary>
        private bool ValidateUserParameter()
		{
            int corbaPort = 0;
            if (!(int.TryParse(textBoxCorbaPort.Text.Trim(), out corbaPort)))
            {
                MessageBox.Show(this.ParentForm, "The corba listening port is not valid", m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
			if (RadioButtonUser.Checked)
			{
				if (EditEnterPassword.Text != EditConfirmPassword.Text)
				{
					MessageBox.Show(this.ParentForm, "Password validation failed", m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				else if (string.IsNullOrEmpty(EditAccountName.Text.Trim()))
				{
					MessageBox.Show(this.ParentForm, "The user account name is not valid.", m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			if ( string.IsNullOrEmpty(EditFileName.Text.Trim()) || !System.IO.File.Exists(EditFileName.Text.Trim()) )
			{
				MessageBox.Show(this.ParentForm, "The Service executable file not found.", m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (!System.IO.File.Exists(EditFileName.Text.Trim()))
			{
				MessageBox.Show(this.ParentForm, string.Format("The Service executable file {0} not found.", EditFileName.Text.Trim()), m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// installing the service
		/// </summary>
		private bool InstallTheService()
		{
			bool bRet=false;
			if(m_torriraWinService != null)
			{
                string errMsg = string.Empty;
                List<string> dependencies = new List<string>();
                bRet = m_torriraWinService.InstallWinService(m_SelectedServiceInformation.m_serviceBaseName,
                        m_SelectedServiceInformation.m_serviceLongName,
                        EditFileName.Text,
                        m_SelectedServiceInformation.m_userName,
                        m_SelectedServiceInformation.m_password,
                        dependencies.ToArray(),
                        out errMsg);
                if(!bRet)
                  MessageBox.Show(this.ParentForm, errMsg, "Service configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Service configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return bRet;
		}

        /// <summary>
        /// Registry.LocalMachine.CreateSubKey opens the key, or creates it if absent, with write
        /// access. Even this read therefore leaves the key in place and needs rights to HKLM. A
        /// missing RootDir value yields an empty string.
        /// </summary>
        string GetInstalledPath(string sRootkey)
        {
            RegistryKey rk = Registry.LocalMachine;
            string sSubKeyName =  sRootkey;
            string sPath = string.Empty;
            RegistryKey rk2 = rk.CreateSubKey(sSubKeyName);
            if (rk2 != null)
            {
                object name = rk2.GetValue("RootDir");
                if (name != null)
                    sPath = name.ToString();
                rk2.Close();
            }
            rk.Close();
            return sPath;
        }

        /// <summary>
        /// Uses the same open-or-create pattern as GetInstalledPath and stores the current
        /// m_ServicePathName as the RootDir string value.
        /// </summary>
        void SetInstalledPath(string sRootkey)
        {
            RegistryKey rk = Registry.LocalMachine;
            string sSubKeyName = sRootkey;
            RegistryKey rk2 = rk.CreateSubKey(sSubKeyName);
            if (rk2 != null)
            {
                rk2.SetValue("RootDir", m_ServicePathName);
                rk2.Close();
            }
            rk.Close();
        }


		/// <summary>
		/// Both radio buttons share this handler. It keeps RadioButtonUser opposite to
		/// RadioButtonExisting and enables the three account boxes only for the user option.
		/// Switching back to the local account clears the account name, so install later receives
		/// an empty user name. The password boxes are not cleared.
		/// </summary>
		private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButtonUser.Checked = !RadioButtonExisting.Checked;
			EditAccountName.Enabled = RadioButtonUser.Checked;
			EditEnterPassword.Enabled = RadioButtonUser.Checked;
			EditConfirmPassword.Enabled = RadioButtonUser.Checked;
			if (!RadioButtonUser.Checked)
			{
				EditAccountName.Text = "";
			}
		}

		private void buttonSelect_Click(object sender, System.EventArgs e)
		{
			folderBrowserDlg.Description = string.Format("Select the directory where is located the {0} service.", m_SelectedServiceInformation.m_serviceLongName);
			folderBrowserDlg.ShowNewFolderButton = false;
			// The dialog opens at the current folder when it still exists; otherwise it opens at
			// the process working directory.
			if (Directory.Exists(m_ServicePathName))
				folderBrowserDlg.SelectedPath = m_ServicePathName;
			else
				folderBrowserDlg.SelectedPath = System.Environment.CurrentDirectory;

			if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
			{
                // For example, a selected folder C:\Svc and an executable name x.exe give
                // C:\Svc\x.exe. The text box and m_ServicePathName are updated together, and only
                // when that file exists.
                string sFullPathName = folderBrowserDlg.SelectedPath + "\\" + m_SelectedServiceInformation.m_ServiceExecutableName;
				if (File.Exists(sFullPathName))
				{
					EditFileName.Text = sFullPathName;
					m_ServicePathName = folderBrowserDlg.SelectedPath;
				}
				else
				{
					MessageBox.Show(this.ParentForm, string.Format(
                            "The Service {0} executable file not found at {1}.",
                                m_SelectedServiceInformation.m_serviceBaseName, folderBrowserDlg.SelectedPath), m_dlgTitle, 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// On validation failure, returns with the dialog left open and no progress form shown.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			string prompt = string.Format("Adding the service {0}...", m_SelectedServiceInformation.m_serviceLongName);
            if (!ValidateUserParameter())
            {
                this.Cursor = Cursors.Default;
                return;
            }

            FormGlobal frm = new FormGlobal(CallaBex.TorriraBase.TORRIRA_CONTROL_ENUM.CONTROL_ANIMATION, m_SelectedServiceInformation.m_torriraServiceType, null);
            frm.StartAnimation(m_SelectedServiceInformation.m_serviceBaseName, prompt, TORRIRA_SERVICE_COMMAND.ADD);
            // The progress form is centred on the parent. A parent at Left 100 and Width 600 with
            // a 300-wide form gives left = 100 + (600 - 300) / 2 = 250; top is computed the same
            // way.
            int left = this.ParentForm.Left + (this.ParentForm.Width - frm.Width) / 2;
            int top = this.ParentForm.Top + (this.ParentForm.Height - frm.Height) / 2;
            frm.StartPosition = FormStartPosition.Manual;
            frm.SetDesktopLocation(left, top);
            frm.Show(this);
            frm.Refresh();
            // Blocks the UI thread for one second after the progress form has been painted by
            // Refresh.
            System.Threading.Thread.Sleep(1000);
            this.Cursor = Cursors.WaitCursor;
            m_SelectedServiceInformation.m_userName = EditAccountName.Text.ToString().Trim();
            m_SelectedServiceInformation.m_password = EditEnterPassword.Text.ToString().Trim();
            // InstallTheService reads the account values written into m_SelectedServiceInformation
            // on the two lines above.
            bool bRet = InstallTheService();
            if (bRet)
            {
                SetInstalledPath(m_SelectedServiceInformation.m_serviceRegKey);
                // int.Parse cannot throw here, because ValidateUserParameter already accepted the
                // same trimmed text with TryParse.
                int corbaPort = int.Parse(textBoxCorbaPort.Text.Trim());
                WriteServRegistryCorbaPort(corbaPort, m_SelectedServiceInformation.m_serviceBaseName);
                this.Cursor = Cursors.Default;
                frm.Close();
                MessageBox.Show(this.ParentForm, "The service was sucessfully installed", m_dlgTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                buttonOk.DialogResult = DialogResult.OK;
                if (this.ParentForm != null)
                    this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                this.Cursor = Cursors.Default;
                // None keeps the parent open so the user can correct the input and retry.
                buttonOk.DialogResult = DialogResult.None;
            }
            if (!bRet)
                frm.Close();
            frm = null;
		}

		/// <summary>
		/// Setting the parent's DialogResult to Cancel closes a modally shown parent.
		/// </summary>
		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			if (this.ParentForm != null)
				this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Uninstalls by base and long name; the outcome comes from UnInstallService, and its error
		/// text is shown on failure.
		/// </summary>
		public bool DeleteTheService(string servBaseName, string serviceLongName, string sRoot)
		{
			string errMsg = string.Empty;
			bool bRet = false;
			if(m_torriraWinService != null)
			{
                bRet = m_torriraWinService.UnInstallService(servBaseName, serviceLongName, out errMsg);
				if (!bRet)
					MessageBox.Show(this.ParentForm, errMsg, "Uninstall Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Uninstall Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return bRet;
		}

		/// <summary>
		/// Passes sStartMode to ChangeStartUpMode unchanged and returns its result.
		/// </summary>
		public bool ChangeServStartUpType(string servBaseName, string sStartMode)
		{
			string errMsg = string.Empty;
			bool bRet = false;
			if (m_torriraWinService != null)
			{
				bRet = m_torriraWinService.ChangeStartUpMode( servBaseName,  sStartMode, out errMsg);
				if (!bRet)
					MessageBox.Show(this.ParentForm, errMsg, "Change Service status", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Change Service status", MessageBoxButtons.OK, MessageBoxIcon.Error);

			return bRet;
		}

		/// <summary>
		/// Returns what StopWinServiceAsync reports; this method does not wait for the service to
		/// stop.
		/// </summary>
		public bool stopTheService(string servBaseName)
		{
			string errMsg = string.Empty;
			bool bRet = false;
			if (m_torriraWinService != null)
			{
				bRet = m_torriraWinService.StopWinServiceAsync(servBaseName, out errMsg);
				if (!bRet)
					MessageBox.Show(this.ParentForm, errMsg, "Stopping Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Stopping Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return bRet;
		}

		/// <summary>
		/// Returns what StartWinServiceAsync reports; this method does not wait for the service to
		/// start.
		/// </summary>
		public bool startTheService(string servBaseName)
		{
			string errMsg = string.Empty;
			bool bRet = false;
			if(m_torriraWinService != null)
			{
				bRet = m_torriraWinService.StartWinServiceAsync(servBaseName, out errMsg);
				if (!bRet)
					MessageBox.Show(this.ParentForm, errMsg, " Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return bRet;
		}

		public string GetServiceStatus(string servBaseName)
		{
			string errMsg = string.Empty;
			// The out argument replaces this value whenever the service object exists, so "Unknow"
			// is returned only when m_torriraWinService is null.
			string curstSts = "Unknow";
			if (m_torriraWinService != null)
			{
				if(!m_torriraWinService.GetServiceStatus(servBaseName, out curstSts, out errMsg))
					MessageBox.Show(this.ParentForm, errMsg, "Service status", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Service status", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return curstSts;
		}

		/// <summary>
		/// Returns true only when the service is installed and its display name was read; unlike
		/// the other wrappers, it shows no message box.
		/// </summary>
		public bool IsServiceInstalled(string servBaseName, out string servDisplayName)
		{
			string errMsg = string.Empty;
			servDisplayName = string.Empty;
			bool bRet = false;

			if(m_torriraWinService != null)
			{
				bRet = m_torriraWinService.IsServiceInstalled(servBaseName, out errMsg);
				if (bRet)
				{
                    bRet = m_torriraWinService.GetServiceDisplayName(servBaseName, out servDisplayName, out errMsg);
				}
			}
			return bRet;
		}

        /// <summary>
        /// Only three service types map to a fixed base name; PRONTOSERVER, DIRECTORYSERVER and any
        /// other value return an empty string.
        /// </summary>
        string GetServiceBaseName(TORRIRA_SERVICE_TYPE torriraServiceType)
        {
            string serviceBaseName = string.Empty;
            switch (torriraServiceType)
            {
                case TORRIRA_SERVICE_TYPE.VOXCOBRIDGESERVER:
                    serviceBaseName = "TorriraBridgeService1";
                    break;
                case TORRIRA_SERVICE_TYPE.NUMBERSERVER:
                    serviceBaseName = "ServNoServer";
                    break;
                case TORRIRA_SERVICE_TYPE.SERVNOA4SSERVER:
                    serviceBaseName = "ServNoA4SServer";
                    break;
                case TORRIRA_SERVICE_TYPE.PRONTOSERVER:
                    break;
                case TORRIRA_SERVICE_TYPE.DIRECTORYSERVER:
                    break;
            }
            return serviceBaseName;
        }

		public string GetServiceStartUpMode(string servBaseName)
		{
			string errMsg = string.Empty;
			string startUpMode = string.Empty;
			if (m_torriraWinService != null)
			{
				if(!m_torriraWinService.GetServiceStartUpMode(servBaseName, out startUpMode, out errMsg))
					MessageBox.Show(this.ParentForm, errMsg, "Service start up mode", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Service start up mode", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return startUpMode;
		}

		/// <summary>
		/// Receives the status messages registered in the constructor and takes no action on them.
		/// </summary>
		private void serviceCallBack(string srvMsg)
		{

		}

        /// <summary>
        /// Returns the Ok button instance itself, so a hosting form can wire it into its own accept
        /// handling.
        /// </summary>
        public Button GetAcceptButton()
        {
            return buttonOk;
        }

        /// <summary>
        /// Returns the Cancel button instance itself for the same purpose.
        /// </summary>
        public Button GetCancelButton()
        {
            return buttonCancel;
        }
		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed designer components are released here, and only on an explicit dispose;
			// the service object is not disposed by this control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonSelect = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxCorbaPort = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.EditFileName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.RadioButtonUser = new System.Windows.Forms.RadioButton();
			this.EditEnterPassword = new System.Windows.Forms.TextBox();
			this.EditConfirmPassword = new System.Windows.Forms.TextBox();
			this.LabelConfirmPassword = new System.Windows.Forms.Label();
			this.LabelEnterPassword = new System.Windows.Forms.Label();
			this.EditAccountName = new System.Windows.Forms.TextBox();
			this.LabelOrUseAccount = new System.Windows.Forms.Label();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.RadioButtonExisting = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSelect
			// 
			this.buttonSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonSelect.Location = new System.Drawing.Point(378, 167);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new System.Drawing.Size(32, 23);
			this.buttonSelect.TabIndex = 9;
			this.buttonSelect.Text = ">";
			this.buttonSelect.UseVisualStyleBackColor = true;
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxCorbaPort);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(12, 9);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(428, 50);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Server Config";
			// 
			// textBoxCorbaPort
			// 
			this.textBoxCorbaPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxCorbaPort.Location = new System.Drawing.Point(132, 19);
			this.textBoxCorbaPort.Name = "textBoxCorbaPort";
			this.textBoxCorbaPort.Size = new System.Drawing.Size(62, 20);
			this.textBoxCorbaPort.TabIndex = 3;
			this.textBoxCorbaPort.Text = "3667";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(18, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(102, 13);
			this.label2.TabIndex = 13;
			this.label2.Text = "Corba Listening Port";
			// 
			// EditFileName
			// 
			this.EditFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.EditFileName.Location = new System.Drawing.Point(88, 168);
			this.EditFileName.MaxLength = 40;
			this.EditFileName.Name = "EditFileName";
			this.EditFileName.Size = new System.Drawing.Size(285, 20);
			this.EditFileName.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(17, 171);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(55, 13);
			this.label3.TabIndex = 18;
			this.label3.Text = "File name:";
			// 
			// RadioButtonUser
			// 
			this.RadioButtonUser.AutoSize = true;
			this.RadioButtonUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RadioButtonUser.Location = new System.Drawing.Point(64, 85);
			this.RadioButtonUser.Name = "RadioButtonUser";
			this.RadioButtonUser.Size = new System.Drawing.Size(93, 17);
			this.RadioButtonUser.TabIndex = 4;
			this.RadioButtonUser.Text = "&Use username";
			this.RadioButtonUser.UseVisualStyleBackColor = true;
			this.RadioButtonUser.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// EditEnterPassword
			// 
			this.EditEnterPassword.Enabled = false;
			this.EditEnterPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.EditEnterPassword.Location = new System.Drawing.Point(190, 112);
			this.EditEnterPassword.MaxLength = 40;
			this.EditEnterPassword.Name = "EditEnterPassword";
			this.EditEnterPassword.PasswordChar = '*';
			this.EditEnterPassword.Size = new System.Drawing.Size(220, 20);
			this.EditEnterPassword.TabIndex = 6;
			// 
			// EditConfirmPassword
			// 
			this.EditConfirmPassword.Enabled = false;
			this.EditConfirmPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.EditConfirmPassword.Location = new System.Drawing.Point(190, 139);
			this.EditConfirmPassword.MaxLength = 40;
			this.EditConfirmPassword.Name = "EditConfirmPassword";
			this.EditConfirmPassword.PasswordChar = '*';
			this.EditConfirmPassword.Size = new System.Drawing.Size(220, 20);
			this.EditConfirmPassword.TabIndex = 7;
			// 
			// LabelConfirmPassword
			// 
			this.LabelConfirmPassword.AutoSize = true;
			this.LabelConfirmPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelConfirmPassword.Location = new System.Drawing.Point(82, 142);
			this.LabelConfirmPassword.Name = "LabelConfirmPassword";
			this.LabelConfirmPassword.Size = new System.Drawing.Size(94, 13);
			this.LabelConfirmPassword.TabIndex = 11;
			this.LabelConfirmPassword.Text = "&Confirm Password:";
			// 
			// LabelEnterPassword
			// 
			this.LabelEnterPassword.AutoSize = true;
			this.LabelEnterPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelEnterPassword.Location = new System.Drawing.Point(82, 115);
			this.LabelEnterPassword.Name = "LabelEnterPassword";
			this.LabelEnterPassword.Size = new System.Drawing.Size(84, 13);
			this.LabelEnterPassword.TabIndex = 9;
			this.LabelEnterPassword.Text = "Enter &Password:";
			// 
			// EditAccountName
			// 
			this.EditAccountName.Enabled = false;
			this.EditAccountName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.EditAccountName.Location = new System.Drawing.Point(190, 82);
			this.EditAccountName.Name = "EditAccountName";
			this.EditAccountName.Size = new System.Drawing.Size(220, 20);
			this.EditAccountName.TabIndex = 5;
			this.EditAccountName.TabStop = false;
			// 
			// LabelOrUseAccount
			// 
			this.LabelOrUseAccount.AutoSize = true;
			this.LabelOrUseAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelOrUseAccount.Location = new System.Drawing.Point(82, 57);
			this.LabelOrUseAccount.Name = "LabelOrUseAccount";
			this.LabelOrUseAccount.Size = new System.Drawing.Size(80, 13);
			this.LabelOrUseAccount.TabIndex = 17;
			this.LabelOrUseAccount.Text = "Or use account";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(365, 274);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 15;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(285, 274);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 14;
			this.buttonOk.Text = "&Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// RadioButtonExisting
			// 
			this.RadioButtonExisting.AutoSize = true;
			this.RadioButtonExisting.Checked = true;
			this.RadioButtonExisting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RadioButtonExisting.Location = new System.Drawing.Point(64, 30);
			this.RadioButtonExisting.Name = "RadioButtonExisting";
			this.RadioButtonExisting.Size = new System.Drawing.Size(130, 17);
			this.RadioButtonExisting.TabIndex = 2;
			this.RadioButtonExisting.TabStop = true;
			this.RadioButtonExisting.Text = "&Local service account";
			this.RadioButtonExisting.UseVisualStyleBackColor = true;
			this.RadioButtonExisting.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonSelect);
			this.groupBox1.Controls.Add(this.EditFileName);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.RadioButtonUser);
			this.groupBox1.Controls.Add(this.EditConfirmPassword);
			this.groupBox1.Controls.Add(this.EditEnterPassword);
			this.groupBox1.Controls.Add(this.LabelConfirmPassword);
			this.groupBox1.Controls.Add(this.LabelEnterPassword);
			this.groupBox1.Controls.Add(this.EditAccountName);
			this.groupBox1.Controls.Add(this.LabelOrUseAccount);
			this.groupBox1.Controls.Add(this.RadioButtonExisting);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(12, 65);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(428, 203);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Service setting";
			// 
			// ServiceManagerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBox1);
			this.Name = "ServiceManagerControl";
			this.Size = new System.Drawing.Size(451, 309);
			this.Load += new System.EventHandler(this.ServiceManagerControl_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
