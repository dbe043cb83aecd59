/*
 * Edits a naming-service address as separate IP and port text boxes and rebuilds it as a
 * "BSA=ip:port" string. A host calls SetInfo to split an existing value into the boxes, shows the
 * control inside a parent form, and reads GetNewInfo after that form closes. The OK handler checks
 * the address through DNS and the port range. Only when both pass does it store the rebuilt string
 * and set the parent form's DialogResult to OK.
 */
using System;
using System.Windows.Forms;
using System.Net;

namespace MiriZa.Controls
{
    public class NamingServiceControl : UserControl
    {
        private const string BSA_PARAMETER = "BSA";
        private const string BSA_EQUAL_PARAMETER = "BSA=";

        /// <summary>
        /// Result codes from IsValidIPAddress; GetStringMessage turns the two negative ones into
        /// message text.
        /// </summary>
        private const int VALID_NSA_ADDRESS = 0;
        private const int EMPTY_NSA_IP = -1;
        private const int DSN_ADDRESS_NOT_FOUND = -2;

        private System.ComponentModel.IContainer components;

        private Button   buttonCancel;
        private OpenFileDialog openFileDlg;
        private Button buttonOk;
        private TextBox textBoxNamingServiceAddress;
        private TextBox EditPort;
        private Label LabelPort;
        private TextBox EditIpAddress;
        private Label LabelIpAddress;
        private string m_sResultParam = string.Empty;

        public NamingServiceControl()
        {
            InitializeComponent();
            // The designer gives OK DialogResult.OK, which would close the parent form on any
            // click. Clearing it here lets buttonOk_Click close the form only after validation
            // passes.
            buttonOk.DialogResult = DialogResult.None;
            buttonOk.Focus();
        }

        public Button GetAcceptButton()
        {
            return buttonOk;
        }

        public Button GetCancelButton()
        {
            return buttonCancel;
        }

        public string GetNewInfo()
        {
            return m_sResultParam;
        }

        public void SetInfo(string sFieldValue)
        {
            int i = 0;
            string str;

            string oriString = string.Empty;
            string ipAddress = string.Empty;
            string portString = string.Empty;
            string searchString = string.Empty;
            string tmpString;

            str = sFieldValue.Trim().ToUpper();

            // With an empty search string IndexOf returns 0, so oriString is the whole trimmed,
            // upper-cased value.
            i = str.IndexOf(searchString);
            oriString = str.Substring(i + searchString.Length);

            if(oriString.Contains(":"))
            {
                i = oriString.IndexOf(":");
                portString = oriString.Substring(i + 1);
                tmpString = oriString.Replace(":" + portString, "");
                ipAddress = tmpString.Substring(4);
            }
            
            EditIpAddress.Text  = ipAddress;
            EditPort.Text       = portString;
        }
        
        private bool IsValidPortAddress(string sPort)
        {
            int nValue = 0;

            // Text that does not parse becomes -1 and so fails the range check; accepted ports are
            // 1 through 65535.
            if(!int.TryParse(sPort.Trim(), out nValue))
                nValue = -1;

            return nValue > 0 && nValue < 65536;

        }

        private int IsValidIPAddress(string sAddress)
        {
            if(String.IsNullOrEmpty(sAddress))
                return EMPTY_NSA_IP;

            // Accepts a literal address or a host name that DNS resolves.
            if(Dns.GetHostEntry(sAddress) == null)
                return DSN_ADDRESS_NOT_FOUND;

            return VALID_NSA_ADDRESS;
        }

        private string GetStringMessage(int result, string ipAddress)
        {
            switch(result)
            {
                case EMPTY_NSA_IP :
                    return "Empty Ip address";

                case DSN_ADDRESS_NOT_FOUND :
                    return string.Format("{0} : Unable to resolve address {0}", ipAddress);
                    
                default:
                    return "Success";
            }
        }   

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string newInfo;
            int result = 0;

            // Validation stops at the first failure and leaves m_sResultParam unchanged, so the
            // dialog stays open for correction.
            if((result = IsValidIPAddress(EditIpAddress.Text)) != VALID_NSA_ADDRESS)
            {
                buttonOk.DialogResult = DialogResult.None;
                MessageBox.Show(string.Format("Naming service configuration. The IP address is invalid.{0}", GetStringMessage(result, EditIpAddress.Text)));
                return;
            }

            if(!IsValidPortAddress(EditPort.Text))
            {
                MessageBox.Show("Naming service configuration. The IP Port is invalid.");
                return;
            }

            // Uses the same "BSA=ip:port" layout that SetInfo splits, so the result can be passed
            // back into it.
            newInfo = BSA_EQUAL_PARAMETER + EditIpAddress.Text + ":" + EditPort.Text;

            m_sResultParam = newInfo;
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clears any earlier result so GetNewInfo returns an empty string after a cancel.
            m_sResultParam = "";
            buttonCancel.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout; the DialogResult it assigns to OK is overridden by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonCancel = new System.Windows.Forms.Button();
            openFileDlg = new System.Windows.Forms.OpenFileDialog();
            buttonOk = new System.Windows.Forms.Button();
            textBoxNamingServiceAddress = new System.Windows.Forms.TextBox();
            EditPort = new System.Windows.Forms.TextBox();
            LabelPort = new System.Windows.Forms.Label();
            EditIpAddress = new System.Windows.Forms.TextBox();
            LabelIpAddress = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(297, 91);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 25;
            buttonCancel.Text = "&Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // openFileDlg
            // 
            openFileDlg.FileName = "openFileDialog1";
            // 
            // buttonOk
            // 
            buttonOk.Cursor = System.Windows.Forms.Cursors.Default;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new System.Drawing.Point(217, 91);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 23);
            buttonOk.TabIndex = 24;
            buttonOk.Text = "&Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new System.EventHandler(buttonOk_Click);
            // 
            // textBoxNamingServiceAddress
            // 
            textBoxNamingServiceAddress.Location = new System.Drawing.Point(27, 22);
            textBoxNamingServiceAddress.Name = "textBoxNamingServiceAddress";
            textBoxNamingServiceAddress.Size = new System.Drawing.Size(100, 20);
            textBoxNamingServiceAddress.TabIndex = 30;
            textBoxNamingServiceAddress.Text = "Naming Service";
            // 
            // EditPort
            // 
            EditPort.Location = new System.Drawing.Point(280, 48);
            EditPort.Name = "EditPort";
            EditPort.Size = new System.Drawing.Size(79, 20);
            EditPort.TabIndex = 29;
            // 
            // LabelPort
            // 
            LabelPort.AutoSize = true;
            LabelPort.Location = new System.Drawing.Point(251, 51);
            LabelPort.Name = "LabelPort";
            LabelPort.Size = new System.Drawing.Size(29, 13);
            LabelPort.TabIndex = 28;
            LabelPort.Text = "Port:";
            // 
            // EditIpAddress
            // 
            EditIpAddress.Location = new System.Drawing.Point(107, 48);
            EditIpAddress.Name = "EditIpAddress";
            EditIpAddress.Size = new System.Drawing.Size(116, 20);
            EditIpAddress.TabIndex = 27;
            // 
            // LabelIpAddress
            // 
            LabelIpAddress.AutoSize = true;
            LabelIpAddress.Location = new System.Drawing.Point(43, 51);
            LabelIpAddress.Name = "LabelIpAddress";
            LabelIpAddress.Size = new System.Drawing.Size(61, 13);
            LabelIpAddress.TabIndex = 26;
            LabelIpAddress.Text = "IP Address:";
            // 
            // NamingServiceControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxNamingServiceAddress);
            Controls.Add(EditPort);
            Controls.Add(LabelPort);
            Controls.Add(EditIpAddress);
            Controls.Add(LabelIpAddress);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Name = "NamingServiceControl";
            Size = new System.Drawing.Size(396, 132);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
