/*
 * Adds a scrolling main panel below the header, plus a check that SQL Server credentials can open
 * a connection. FormModule and ModuleName are plain properties that callers set. The base
 * constructor runs the base InitializeComponent first, so panelHeader already exists when this
 * class resizes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Torrira.Installer
{
	public class BaseConfigFormWithExpandPanel : BaseConfigForm
	{
        #region Members variables
        private BaseInstallerModule _formModule;
        protected System.Windows.Forms.Panel panelMain;
        private string moduleName;
        #endregion 
        
        #region Designer code
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }
		public BaseConfigFormWithExpandPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public BaseInstallerModule FormModule
        {
            get {return this._formModule;}
            set {this._formModule = value;}
        }

        /// <summary>
        /// Returns "Success" when the connection opens, or the exception message otherwise, so
        /// callers compare against that exact string.
        /// </summary>
        protected string TestDatabaseConnection(DBCredentials _dbCredentials)
        {
            SqlConnection myConnection = null;
            string returnValue = "Success";

            try
            {
                //we have to make sure there is no port number in the connection string 
                // because sql server throws an error - Format of the initialization string does not conform to specofication
                if (string.Compare(_dbCredentials.Port , "1433") == 0)
                {
                    // The port is cleared on the credentials object that was passed in, not on a
                    // copy made here.
                    _dbCredentials.Port = "";
                }

                myConnection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                myConnection.Open();
            }
            catch (Exception e)
            {
                returnValue = e.Message;
            }
            finally
            {
                // The connection stays null if the constructor threw, so it is closed only when it
                // exists, even after Open fails.
                if (myConnection != null)
                {
                    myConnection.Close();
                }
            }

            return returnValue;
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

		private void InitializeComponent()
		{
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(442, 29);
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 29);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(442, 471);
            this.panelMain.TabIndex = 7;
            // 
            // BaseConfigFormWithExpandPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(442, 500);
            this.Controls.Add(this.panelMain);
            this.Name = "BaseConfigFormWithExpandPanel";
            this.Text = "BaseConfigFormWithExpandPanel";
            this.Controls.SetChildIndex(this.panelHeader, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
