using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MiriZa.Controls
{
    partial class ServerConfigControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TreeView treeViewConfig;
        private ListView ListViewParam;
        private SaveFileDialog saveFileDlg;
        private OpenFileDialog openFileDlg;
        private Label m_labelCurrentConfig;
        private Button buttonExport;
        private Button buttonImport;
        private Button buttonCancel;
        private Panel panelButtons;
        private Button buttonOk;
        private FolderBrowserDialog folderBrowserDlg;
        private Panel panelProntoButtons;
        private Button btnNew;
        private Button btnCopy;
        private Button btnEdit;
        private Button btnSetCurrent;
        private System.IO.FileSystemWatcher fileSystemWatcher1;
        private TextBox textBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeViewConfig = new System.Windows.Forms.TreeView();
            this.ListViewParam = new System.Windows.Forms.ListView();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.m_labelCurrentConfig = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.panelProntoButtons = new System.Windows.Forms.Panel();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnSetCurrent = new System.Windows.Forms.Button();
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panelButtons.SuspendLayout();
            this.panelProntoButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeViewConfig
            // 
            this.treeViewConfig.Location = new System.Drawing.Point(13, 18);
            this.treeViewConfig.Name = "treeViewConfig";
            this.treeViewConfig.Size = new System.Drawing.Size(179, 382);
            this.treeViewConfig.TabIndex = 0;
            this.treeViewConfig.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewConfig_BeforeSelect);
            this.treeViewConfig.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewConfig_AfterSelect);
            // 
            // ListViewParam
            // 
            this.ListViewParam.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ListViewParam.Location = new System.Drawing.Point(196, 18);
            this.ListViewParam.Name = "ListViewParam";
            this.ListViewParam.ShowItemToolTips = true;
            this.ListViewParam.Size = new System.Drawing.Size(454, 382);
            this.ListViewParam.TabIndex = 1;
            this.ListViewParam.UseCompatibleStateImageBehavior = false;
            this.ListViewParam.View = System.Windows.Forms.View.Details;
            // 
            // openFileDlg
            // 
            this.openFileDlg.FileName = "openFileDialog1";
            // 
            // m_labelCurrentConfig
            // 
            this.m_labelCurrentConfig.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelCurrentConfig.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_labelCurrentConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelCurrentConfig.Location = new System.Drawing.Point(0, 403);
            this.m_labelCurrentConfig.Name = "m_labelCurrentConfig";
            this.m_labelCurrentConfig.Size = new System.Drawing.Size(660, 22);
            this.m_labelCurrentConfig.TabIndex = 24;
            this.m_labelCurrentConfig.Text = "  Current Configuration:";
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(99, 11);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 17;
            this.buttonExport.Text = "E&xport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(13, 11);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 16;
            this.buttonImport.Text = "&Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(572, 11);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelButtons.Controls.Add(this.textBox1);
            this.panelButtons.Controls.Add(this.buttonExport);
            this.panelButtons.Controls.Add(this.buttonImport);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 425);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(660, 48);
            this.panelButtons.TabIndex = 23;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(491, 11);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 18;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // panelProntoButtons
            // 
            this.panelProntoButtons.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom));
            this.panelProntoButtons.Controls.Add(this.btnNew);
            this.panelProntoButtons.Controls.Add(this.btnCopy);
            this.panelProntoButtons.Controls.Add(this.btnEdit);
            this.panelProntoButtons.Controls.Add(this.btnSetCurrent);
            this.panelProntoButtons.Location = new System.Drawing.Point(198, 356);
            this.panelProntoButtons.Name = "panelProntoButtons";
            this.panelProntoButtons.Size = new System.Drawing.Size(454, 44);
            this.panelProntoButtons.TabIndex = 25;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(126, 11);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 7;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(207, 11);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 6;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(288, 11);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 5;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnSetCurrent
            // 
            this.btnSetCurrent.Location = new System.Drawing.Point(365, 11);
            this.btnSetCurrent.Name = "btnSetCurrent";
            this.btnSetCurrent.Size = new System.Drawing.Size(75, 23);
            this.btnSetCurrent.TabIndex = 4;
            this.btnSetCurrent.Text = "Set Current";
            this.btnSetCurrent.UseVisualStyleBackColor = true;
            this.btnSetCurrent.Click += new System.EventHandler(this.btnSetCurrent_Click);
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.SynchronizingObject = this;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(310, 11);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 20;
            // 
            // ServerConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelProntoButtons);
            this.Controls.Add(this.m_labelCurrentConfig);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.ListViewParam);
            this.Controls.Add(this.treeViewConfig);
            this.Name = "ServerConfigControl";
            this.Size = new System.Drawing.Size(660, 473);
            this.Load += new System.EventHandler(this.TorriraServerConfigControl_Load);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelProntoButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
