/*
 * Lets a user create a telephony provider configuration, or copy one, by choosing a provider, a
 * configuration name and a provider path. Provider entries are "Description - TYPE" strings, and
 * the text after the hyphen serves as the type key for matching and for the stored result. A host
 * calls SetControls4New or SetControls4Copy to set the mode before showing the control in a parent
 * form. On OK the name, path and type are kept in fields and read through the getters. Every
 * button closes the dialog only by setting the parent form's DialogResult.
 */
using System;
using System.Windows.Forms;

namespace MiriZa.Controls
{
    public class ProviderConfigControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        private Button   ButtonBrowse;
        private TextBox     EditDllPath;
        private ComboBox    ComboBoxTelProvider;
        private TextBox     EditConfigName;
        private GroupBox groupBox1;
        private Label labelProviderPath;
        private Label labelProvider;
        private Label LabelConfigName;
        private Button ButtonOk;
        private Button ButtonCancel;
        private OpenFileDialog OpenFileDlg;

        /// <summary>
        /// Filled by ButtonOk_Click and returned by the getters; empty until OK has been clicked.
        /// </summary>
        private string m_sConfigType = string.Empty;
        private string m_sConfigName = string.Empty;
        private string m_sConfigPath = string.Empty;
        /// <summary>
        /// Caption for every error message box.
        /// </summary>
        private string m_serviceTitle = string.Empty;

        public ProviderConfigControl( string serviceDisplay )
        {
            InitializeComponent();

            m_sConfigType = string.Empty;
            m_sConfigName = string.Empty;
            m_sConfigPath = string.Empty;
            m_serviceTitle = serviceDisplay;
            

            // Unsorted keeps entries in insertion order, so indexes from Add and IsProviderInList
            // stay valid for SelectedIndex.
            ComboBoxTelProvider.Sorted = false;

            // Telephony provider HMP3 
            string sProvider = "Host Media Processing - HMP3";
            ComboBoxTelProvider.Items.Add(sProvider);
            
            // Telephony provider GlobalCall
            sProvider = "Dialogic GlobalCall - DLGGC6";
            ComboBoxTelProvider.Items.Add(sProvider);
            
            // Telephony provider New Simulation DLL
            sProvider = "Simulation Ext - SIMDRIVER";
            ComboBoxTelProvider.Items.Add(sProvider);

            // Telephony provider Simulation
            sProvider = "Simulation - SIMULATION";
            ComboBoxTelProvider.Items.Add(sProvider);

        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            if( OpenFileDlg.ShowDialog() == DialogResult.OK )
            {
                EditDllPath.Text = OpenFileDlg.FileName;
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if(ComboBoxTelProvider.Items.Count <= 0)
            {
                // Setting DialogResult to None keeps the parent form open after each error.
                MessageBox.Show( this.ParentForm, "The telephony provider name is invalid. ", m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
                this.ParentForm.DialogResult = DialogResult.None;
                return;
            }
            m_sConfigName = EditConfigName.Text;
            m_sConfigPath = EditDllPath.Text;
            // Reset so that a type from an earlier click cannot carry over.
            m_sConfigType = string.Empty;
            char delimiterChar = '-';
            // Example: "Simulation Ext - SIMDRIVER" splits on '-' into "Simulation Ext " and "
            // SIMDRIVER", and trimming the second part gives "SIMDRIVER".
            string[] sub = ComboBoxTelProvider.Items[ComboBoxTelProvider.SelectedIndex].ToString().Split( delimiterChar );
            if(sub != null && sub.Length > 0)
            {
                m_sConfigType = sub[1].Trim();
            }

            // The name and path are stored before these checks, so after a rejected click the
            // getters return the rejected values.
            if(string.IsNullOrEmpty(m_sConfigName))
            {
                MessageBox.Show( this.ParentForm, "The configuration name is invalid. ", m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
                this.ParentForm.DialogResult = DialogResult.None;
                return;
            }
            if(string.IsNullOrEmpty(m_sConfigPath))
            {
                MessageBox.Show( this.ParentForm, "The configuration path is invalid. ", m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
                this.ParentForm.DialogResult = DialogResult.None;
                return;
            }
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // ButtonCancel has no designer DialogResult, so the form closes only through this
            // assignment.
            this.ParentForm.DialogResult = DialogResult.Cancel;
        }

        public void SetControls4Copy( string sConfigName, string sDescription )
        {
            int i = -1;

            // Copy mode locks the source name and provider choice; only the target path is
            // entered, and browsing is disabled.
            EditConfigName.Text = sConfigName;
            EditConfigName.ReadOnly = true;
            EditDllPath.Text = string.Empty;

            LabelConfigName.Text = "Copy From";
            labelProviderPath.Text = "Copy To";
            this.Text = "Copy Telephony Provider Configuration";

            // Selects the provider whose type matches the name, or appends "description - name"
            // and uses the index that Add returns.
            if(!IsProviderInList( sConfigName, ref  i ))
            {
                i = ComboBoxTelProvider.Items.Add( sDescription+ " - " + sConfigName );
            }
            ComboBoxTelProvider.SelectedIndex = i;
            ButtonBrowse.Enabled = false;
            ComboBoxTelProvider.Enabled = false;
        }

        /// <summary>
        /// Compares case-insensitively against the text after the first hyphen of each entry, or
        /// the whole entry when it has no hyphen. Example: "dlggc6" matches "Dialogic GlobalCall -
        /// DLGGC6" at index 1. retIndex stays -1 when nothing matches.
        /// </summary>
        private bool IsProviderInList( string sProvName, ref int retIndex )
        {
            string s, s2;
            int i = 0;
            retIndex  = -1;

            s2 = sProvName.ToUpper();
            s2 = s2.Trim();
            for(i = 0; i < ComboBoxTelProvider.Items.Count; i++)
            {
                s = ComboBoxTelProvider.Items[i].ToString();
                string[] names = s.Split( '-' );
                if(names != null && names.Length > 1)
                {
                    s = names[1].Trim();
                }
                s = s.ToUpper();
                if(s == s2)
                {
                    retIndex = i;
                    return true;
                }
            }
            return false;
        }

        public void SetControls4New( ListBox ProviderList )
        {
            string sProvName, s;
            int i = 0;
            int index = -1;
            char delimiterChar = '-';

            EditConfigName.Text = "";
            EditConfigName.ReadOnly = false;
            EditDllPath.Text = "";
            LabelConfigName.Text = "New Config Name";
            labelProviderPath.Text = "Provider Path";
            this.Text = "New Telephony Provider Configuration";
            ButtonBrowse.Enabled = true;
            ComboBoxTelProvider.Enabled = true;

            // The text before each item's first hyphen is matched against the type part of
            // existing entries. For example, "SIMULATION - x" is skipped because "SIMULATION" is
            // already a type. Unmatched items are added whole, and existing entries are never
            // removed.
            for(i = 0; i < ProviderList.Items.Count; i++)
            {
                sProvName = ProviderList.Items[i].ToString();
                s = string.Empty;
                string[] sub = sProvName.Split( delimiterChar );
                if(sub != null && sub.Length > 0)
                {
                    s = sub[0].Trim();  // this is the vendor name to search for
                    if(!IsProviderInList( s, ref index ))  // if the same model & vendor are in list - dont put it again
                    {
                        ComboBoxTelProvider.Items.Add( sProvName );
                    }
                }
            }
            // Preselects the first entry so ButtonOk_Click has a selection to split.
            if(ComboBoxTelProvider.Items.Count > 0)
            {
                ComboBoxTelProvider.SelectedIndex = 0;
            }
        }

        public string getConfigName()
        {
            return m_sConfigName;
        }

        public string getConfigPath()
        {
            return m_sConfigPath;
        }

        public string getConfigType()
        {
            return m_sConfigType;
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout; DropDownList limits the provider box to listed entries, so every type
        /// comes from an entry's text.
        /// </summary>
        private void InitializeComponent()
        {
            ButtonBrowse = new Button();
            EditDllPath = new TextBox();
            ComboBoxTelProvider = new ComboBox();
            EditConfigName = new TextBox();
            groupBox1 = new GroupBox();
            labelProviderPath = new System.Windows.Forms.Label();
            labelProvider = new System.Windows.Forms.Label();
            LabelConfigName = new System.Windows.Forms.Label();
            ButtonOk = new System.Windows.Forms.Button();
            ButtonCancel = new System.Windows.Forms.Button();
            OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // ButtonBrowse
            // 
            ButtonBrowse.Location = new System.Drawing.Point(387, 116);
            ButtonBrowse.Name = "ButtonBrowse";
            ButtonBrowse.Size = new System.Drawing.Size(32, 23);
            ButtonBrowse.TabIndex = 6;
            ButtonBrowse.Text = "...";
            ButtonBrowse.UseVisualStyleBackColor = true;
            ButtonBrowse.Click += new System.EventHandler(ButtonBrowse_Click);
            // 
            // EditDllPath
            // 
            EditDllPath.Location = new System.Drawing.Point(106, 118);
            EditDllPath.Name = "EditDllPath";
            EditDllPath.Size = new System.Drawing.Size(275, 20);
            EditDllPath.TabIndex = 5;
            // 
            // ComboBoxTelProvider
            // 
            ComboBoxTelProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBoxTelProvider.FormattingEnabled = true;
            ComboBoxTelProvider.Location = new System.Drawing.Point(106, 66);
            ComboBoxTelProvider.Name = "ComboBoxTelProvider";
            ComboBoxTelProvider.Size = new System.Drawing.Size(275, 21);
            ComboBoxTelProvider.TabIndex = 4;
            // 
            // EditConfigName
            // 
            EditConfigName.Location = new System.Drawing.Point(106, 21);
            EditConfigName.Name = "EditConfigName";
            EditConfigName.Size = new System.Drawing.Size(275, 20);
            EditConfigName.TabIndex = 3;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(ButtonBrowse);
            groupBox1.Controls.Add(EditDllPath);
            groupBox1.Controls.Add(ComboBoxTelProvider);
            groupBox1.Controls.Add(EditConfigName);
            groupBox1.Controls.Add(labelProviderPath);
            groupBox1.Controls.Add(labelProvider);
            groupBox1.Controls.Add(LabelConfigName);
            groupBox1.Location = new System.Drawing.Point(8, 8);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(445, 178);
            groupBox1.TabIndex = 12;
            groupBox1.TabStop = false;
            // 
            // labelProviderPath
            // 
            labelProviderPath.AutoSize = true;
            labelProviderPath.Location = new System.Drawing.Point(31, 120);
            labelProviderPath.Name = "labelProviderPath";
            labelProviderPath.Size = new System.Drawing.Size(74, 13);
            labelProviderPath.TabIndex = 2;
            labelProviderPath.Text = "Provider Path:";
            // 
            // labelProvider
            // 
            labelProvider.AutoSize = true;
            labelProvider.Location = new System.Drawing.Point(3, 69);
            labelProvider.Name = "labelProvider";
            labelProvider.Size = new System.Drawing.Size(102, 13);
            labelProvider.TabIndex = 1;
            labelProvider.Text = "Telephony Provider:";
            // 
            // LabelConfigName
            // 
            LabelConfigName.AutoSize = true;
            LabelConfigName.Location = new System.Drawing.Point(9, 21);
            LabelConfigName.Name = "LabelConfigName";
            LabelConfigName.Size = new System.Drawing.Size(96, 13);
            LabelConfigName.TabIndex = 0;
            LabelConfigName.Text = "New Config Name:";
            // 
            // ButtonOk
            // 
            ButtonOk.Location = new System.Drawing.Point(288, 202);
            ButtonOk.Name = "ButtonOk";
            ButtonOk.Size = new System.Drawing.Size(75, 23);
            ButtonOk.TabIndex = 10;
            ButtonOk.Text = "&Ok";
            ButtonOk.UseVisualStyleBackColor = true;
            ButtonOk.Click += new System.EventHandler(ButtonOk_Click);
            // 
            // ButtonCancel
            // 
            ButtonCancel.Location = new System.Drawing.Point(378, 202);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new System.Drawing.Size(75, 23);
            ButtonCancel.TabIndex = 11;
            ButtonCancel.Text = "&Cancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            ButtonCancel.Click += new System.EventHandler(ButtonCancel_Click);
            // 
            // ProviderConfigControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(ButtonOk);
            Controls.Add(ButtonCancel);
            Name = "ProviderConfigControl";
            Size = new System.Drawing.Size(466, 248);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
