/*
 * Base window for module configuration screens in the installer: it draws a docked header panel
 * holding a module title label and gives subclasses a shared Hashtable of global parameters. Code
 * that hosts these forms assigns GlobalParams, and subclasses read and write it through
 * GetGlobalParam and SetGlobalParam. Subclasses override ValidateEntries with their own checks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Torrira.Installer
{
	/// <summary>
	/// Summary description for BaseConfigForm.
	/// </summary>
	public class BaseConfigForm : System.Windows.Forms.Form
	{
        #region Member variables
        /// <summary>
        /// Shared parameter table, assigned from outside through GlobalParams; it stays null until
        /// then.
        /// </summary>
        protected System.Collections.Hashtable globalParams;
        #endregion

        #region Designer code
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Panel panelHeader;
        public System.Windows.Forms.Label labelModuleName;
		#endregion

		public BaseConfigForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// The same Hashtable instance is kept, not a copy, so writes made by one form are seen by
        /// any other form given that instance.
        /// </summary>
        public Hashtable GlobalParams
        {
            get { return this.globalParams; }
            set { this.globalParams = value; }
        }

        public void SetModuleTitle(string title)
        {
            this.labelModuleName.Text = title;
        }

        /// <summary>
        /// Méthode à surcharger par chaque configuration de module pour valider les entrées utilisateur
        /// </summary>
        public virtual bool ValidateEntries()
        {
            return true;
        }

        /// <summary>
        /// Méthode permettant de mettre en évidence visuellement un contrôle requis 
        /// </summary>
        public void SetRequiredControlVisual(Control control)
        {
            // The background stays red until a caller resets it.
            control.BackColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Returns null both when the key is absent and when the key holds null, so callers cannot
        /// tell the two apart.
        /// </summary>
        protected object GetGlobalParam(string _paramName)
        {
            if (this.globalParams == null ||
                !this.globalParams.ContainsKey(_paramName))
            {
                return null;
            }

            return this.globalParams[_paramName];
        }

        protected void SetGlobalParam(string _paramName, object _paramValue)
        {
            // With no table assigned, the write is silently dropped.
            if (this.globalParams == null)
            {
                return;
            }

            // Hashtable.Add throws on a key that already exists, so the old entry is removed first
            // to allow replacing it.
            if (this.globalParams.ContainsKey(_paramName))
            {
                this.globalParams.Remove(_paramName);
            }

            this.globalParams.Add(_paramName, _paramValue);
        }

        /// <summary>
        /// Permet de remplacer localhost par le nom de la machine
        /// </summary>
        public string LH2MN(string _url)
        {
            return Regex.Replace(_url , "/localhost/", "/" + Environment.MachineName + "/", RegexOptions.IgnoreCase);
        }

        protected enum ValidateServerResult
        {
            OK,
            Invalid,
            WrongEnvironment,
            WrongVersion
        };

        private void BaseConfigForm_Load(object sender, EventArgs e)
        {
	        System.Type t = this.GetType();
	        // For that exact type name, matched without regard to case, the module title label is
	        // hidden.
	        if (t.FullName.Equals("Torrira.InstallationManager.MainForm", StringComparison.InvariantCultureIgnoreCase))
	        {
		        this.labelModuleName.Visible = false;
	        }
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelModuleName = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.labelModuleName);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(426, 29);
            this.panelHeader.TabIndex = 7;
            // 
            // labelModuleName
            // 
            this.labelModuleName.AutoSize = true;
            this.labelModuleName.BackColor = System.Drawing.Color.Transparent;
            this.labelModuleName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelModuleName.ForeColor = System.Drawing.Color.Gray;
            this.labelModuleName.Location = new System.Drawing.Point(3, 9);
            this.labelModuleName.Name = "labelModuleName";
            this.labelModuleName.Size = new System.Drawing.Size(225, 16);
            this.labelModuleName.TabIndex = 9;
            this.labelModuleName.Text = "Module Name (ne pas changer)";
            // 
            // BaseConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 399);
            this.Controls.Add(this.panelHeader);
            this.Name = "BaseConfigForm";
            this.Text = "BaseConfigForm";
            this.Load += new System.EventHandler(this.BaseConfigForm_Load);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
