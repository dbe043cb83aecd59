namespace MiriZa.Controls
{
    partial class LineGroupControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.textBoxSuffix = new System.Windows.Forms.TextBox();
            this.checkBoxSuffix = new System.Windows.Forms.CheckBox();
            this.textBoxPrefix = new System.Windows.Forms.TextBox();
            this.comboBoxAlgo = new System.Windows.Forms.ComboBox();
            this.numericUpDownDelayAfterAnswer = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownDelayBeforeAnswer = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPrefix = new System.Windows.Forms.CheckBox();
            this.checkBoxAlgo = new System.Windows.Forms.CheckBox();
            this.checkBoxDelayAfterAnswer = new System.Windows.Forms.CheckBox();
            this.checkBoxDelayBeforeAnswer = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxOutbound = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMaxInbound = new System.Windows.Forms.NumericUpDown();
            this.checkBoxMaxOutbound = new System.Windows.Forms.CheckBox();
            this.checkBoxMaxInbound = new System.Windows.Forms.CheckBox();
            this.numericUpDownEndLine = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownStartLine = new System.Windows.Forms.NumericUpDown();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelEndLine = new System.Windows.Forms.Label();
            this.labelStartLine = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.CheckBoxName = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxVirtual = new System.Windows.Forms.ComboBox();
            this.CheckBox_VirtualBoard = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayAfterAnswer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayBeforeAnswer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxOutbound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxInbound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEndLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartLine)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSuffix
            // 
            this.textBoxSuffix.Location = new System.Drawing.Point(181, 281);
            this.textBoxSuffix.Name = "textBoxSuffix";
            this.textBoxSuffix.Size = new System.Drawing.Size(163, 20);
            this.textBoxSuffix.TabIndex = 19;
            // 
            // checkBoxSuffix
            // 
            this.checkBoxSuffix.AutoSize = true;
            this.checkBoxSuffix.Location = new System.Drawing.Point(24, 280);
            this.checkBoxSuffix.Name = "checkBoxSuffix";
            this.checkBoxSuffix.Size = new System.Drawing.Size(55, 17);
            this.checkBoxSuffix.TabIndex = 18;
            this.checkBoxSuffix.Text = "S&uffix:";
            this.checkBoxSuffix.UseVisualStyleBackColor = true;
            this.checkBoxSuffix.CheckedChanged += new System.EventHandler(this.checkBoxSuffix_CheckedChanged);
            // 
            // textBoxPrefix
            // 
            this.textBoxPrefix.Location = new System.Drawing.Point(181, 255);
            this.textBoxPrefix.Name = "textBoxPrefix";
            this.textBoxPrefix.Size = new System.Drawing.Size(163, 20);
            this.textBoxPrefix.TabIndex = 17;
            // 
            // comboBoxAlgo
            // 
            this.comboBoxAlgo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlgo.FormattingEnabled = true;
            this.comboBoxAlgo.Location = new System.Drawing.Point(181, 203);
            this.comboBoxAlgo.MaxDropDownItems = 15;
            this.comboBoxAlgo.Name = "comboBoxAlgo";
            this.comboBoxAlgo.Size = new System.Drawing.Size(163, 21);
            this.comboBoxAlgo.TabIndex = 15;
            this.comboBoxAlgo.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlgo_SelectedIndexChanged);
            // 
            // numericUpDownDelayAfterAnswer
            // 
            this.numericUpDownDelayAfterAnswer.Location = new System.Drawing.Point(181, 177);
            this.numericUpDownDelayAfterAnswer.Name = "numericUpDownDelayAfterAnswer";
            this.numericUpDownDelayAfterAnswer.Size = new System.Drawing.Size(163, 20);
            this.numericUpDownDelayAfterAnswer.TabIndex = 13;
            // 
            // numericUpDownDelayBeforeAnswer
            // 
            this.numericUpDownDelayBeforeAnswer.Location = new System.Drawing.Point(181, 151);
            this.numericUpDownDelayBeforeAnswer.Name = "numericUpDownDelayBeforeAnswer";
            this.numericUpDownDelayBeforeAnswer.Size = new System.Drawing.Size(163, 20);
            this.numericUpDownDelayBeforeAnswer.TabIndex = 11;
            // 
            // checkBoxPrefix
            // 
            this.checkBoxPrefix.AutoSize = true;
            this.checkBoxPrefix.Location = new System.Drawing.Point(24, 257);
            this.checkBoxPrefix.Name = "checkBoxPrefix";
            this.checkBoxPrefix.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrefix.TabIndex = 16;
            this.checkBoxPrefix.Text = "&Prefix :";
            this.checkBoxPrefix.UseVisualStyleBackColor = true;
            this.checkBoxPrefix.CheckedChanged += new System.EventHandler(this.checkBoxPrefix_CheckedChanged);
            // 
            // checkBoxAlgo
            // 
            this.checkBoxAlgo.AutoSize = true;
            this.checkBoxAlgo.Location = new System.Drawing.Point(24, 205);
            this.checkBoxAlgo.Name = "checkBoxAlgo";
            this.checkBoxAlgo.Size = new System.Drawing.Size(53, 17);
            this.checkBoxAlgo.TabIndex = 14;
            this.checkBoxAlgo.Text = "Al&go :";
            this.checkBoxAlgo.UseVisualStyleBackColor = true;
            this.checkBoxAlgo.CheckedChanged += new System.EventHandler(this.checkBoxAlgo_CheckedChanged);
            // 
            // checkBoxDelayAfterAnswer
            // 
            this.checkBoxDelayAfterAnswer.AutoSize = true;
            this.checkBoxDelayAfterAnswer.Location = new System.Drawing.Point(24, 179);
            this.checkBoxDelayAfterAnswer.Name = "checkBoxDelayAfterAnswer";
            this.checkBoxDelayAfterAnswer.Size = new System.Drawing.Size(142, 17);
            this.checkBoxDelayAfterAnswer.TabIndex = 12;
            this.checkBoxDelayAfterAnswer.Text = "Delay &after answer (ms) :";
            this.checkBoxDelayAfterAnswer.UseVisualStyleBackColor = true;
            this.checkBoxDelayAfterAnswer.CheckedChanged += new System.EventHandler(this.checkBoxDelayAfterAnswer_CheckedChanged);
            // 
            // checkBoxDelayBeforeAnswer
            // 
            this.checkBoxDelayBeforeAnswer.AutoSize = true;
            this.checkBoxDelayBeforeAnswer.Location = new System.Drawing.Point(24, 154);
            this.checkBoxDelayBeforeAnswer.Name = "checkBoxDelayBeforeAnswer";
            this.checkBoxDelayBeforeAnswer.Size = new System.Drawing.Size(143, 17);
            this.checkBoxDelayBeforeAnswer.TabIndex = 10;
            this.checkBoxDelayBeforeAnswer.Text = "Delay &before answer (s) :";
            this.checkBoxDelayBeforeAnswer.UseVisualStyleBackColor = true;
            this.checkBoxDelayBeforeAnswer.CheckedChanged += new System.EventHandler(this.checkBoxDelayBeforeAnswer_CheckedChanged);
            // 
            // numericUpDownMaxOutbound
            // 
            this.numericUpDownMaxOutbound.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownMaxOutbound.Location = new System.Drawing.Point(181, 125);
            this.numericUpDownMaxOutbound.Name = "numericUpDownMaxOutbound";
            this.numericUpDownMaxOutbound.Size = new System.Drawing.Size(163, 20);
            this.numericUpDownMaxOutbound.TabIndex = 9;
            // 
            // numericUpDownMaxInbound
            // 
            this.numericUpDownMaxInbound.Location = new System.Drawing.Point(181, 99);
            this.numericUpDownMaxInbound.Name = "numericUpDownMaxInbound";
            this.numericUpDownMaxInbound.Size = new System.Drawing.Size(163, 20);
            this.numericUpDownMaxInbound.TabIndex = 7;
            // 
            // checkBoxMaxOutbound
            // 
            this.checkBoxMaxOutbound.AutoSize = true;
            this.checkBoxMaxOutbound.Location = new System.Drawing.Point(24, 128);
            this.checkBoxMaxOutbound.Name = "checkBoxMaxOutbound";
            this.checkBoxMaxOutbound.Size = new System.Drawing.Size(121, 17);
            this.checkBoxMaxOutbound.TabIndex = 8;
            this.checkBoxMaxOutbound.Text = "Maximum &outbound:";
            this.checkBoxMaxOutbound.UseVisualStyleBackColor = true;
            this.checkBoxMaxOutbound.CheckedChanged += new System.EventHandler(this.checkBoxMaxOutbound_CheckedChanged);
            // 
            // checkBoxMaxInbound
            // 
            this.checkBoxMaxInbound.AutoSize = true;
            this.checkBoxMaxInbound.Location = new System.Drawing.Point(24, 101);
            this.checkBoxMaxInbound.Name = "checkBoxMaxInbound";
            this.checkBoxMaxInbound.Size = new System.Drawing.Size(114, 17);
            this.checkBoxMaxInbound.TabIndex = 6;
            this.checkBoxMaxInbound.Text = "Maximum &inbound:";
            this.checkBoxMaxInbound.UseVisualStyleBackColor = true;
            this.checkBoxMaxInbound.CheckedChanged += new System.EventHandler(this.checkBoxMaxInbound_CheckedChanged);
            // 
            // numericUpDownEndLine
            // 
            this.numericUpDownEndLine.Location = new System.Drawing.Point(181, 73);
            this.numericUpDownEndLine.Name = "numericUpDownEndLine";
            this.numericUpDownEndLine.Size = new System.Drawing.Size(163, 20);
            this.numericUpDownEndLine.TabIndex = 5;
            // 
            // numericUpDownStartLine
            // 
            this.numericUpDownStartLine.Location = new System.Drawing.Point(181, 47);
            this.numericUpDownStartLine.Name = "numericUpDownStartLine";
            this.numericUpDownStartLine.Size = new System.Drawing.Size(163, 20);
            this.numericUpDownStartLine.TabIndex = 3;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(216, 357);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 28;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelEndLine
            // 
            this.labelEndLine.AutoSize = true;
            this.labelEndLine.Location = new System.Drawing.Point(21, 78);
            this.labelEndLine.Name = "labelEndLine";
            this.labelEndLine.Size = new System.Drawing.Size(52, 13);
            this.labelEndLine.TabIndex = 4;
            this.labelEndLine.Text = "End Line:";
            // 
            // labelStartLine
            // 
            this.labelStartLine.AutoSize = true;
            this.labelStartLine.Location = new System.Drawing.Point(21, 53);
            this.labelStartLine.Name = "labelStartLine";
            this.labelStartLine.Size = new System.Drawing.Size(55, 13);
            this.labelStartLine.TabIndex = 2;
            this.labelStartLine.Text = "Start Line:";
            // 
            // textBoxName
            // 
            this.textBoxName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxName.Location = new System.Drawing.Point(181, 21);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(163, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // CheckBoxName
            // 
            this.CheckBoxName.AutoSize = true;
            this.CheckBoxName.Location = new System.Drawing.Point(24, 23);
            this.CheckBoxName.Name = "CheckBoxName";
            this.CheckBoxName.Size = new System.Drawing.Size(84, 17);
            this.CheckBoxName.TabIndex = 0;
            this.CheckBoxName.Text = "Group &name";
            this.CheckBoxName.UseVisualStyleBackColor = true;
            this.CheckBoxName.CheckedChanged += new System.EventHandler(this.CheckBoxName_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxVirtual);
            this.groupBox1.Controls.Add(this.CheckBox_VirtualBoard);
            this.groupBox1.Controls.Add(this.textBoxSuffix);
            this.groupBox1.Controls.Add(this.checkBoxSuffix);
            this.groupBox1.Controls.Add(this.textBoxPrefix);
            this.groupBox1.Controls.Add(this.comboBoxAlgo);
            this.groupBox1.Controls.Add(this.numericUpDownDelayAfterAnswer);
            this.groupBox1.Controls.Add(this.numericUpDownDelayBeforeAnswer);
            this.groupBox1.Controls.Add(this.checkBoxPrefix);
            this.groupBox1.Controls.Add(this.checkBoxAlgo);
            this.groupBox1.Controls.Add(this.checkBoxDelayAfterAnswer);
            this.groupBox1.Controls.Add(this.checkBoxDelayBeforeAnswer);
            this.groupBox1.Controls.Add(this.numericUpDownMaxOutbound);
            this.groupBox1.Controls.Add(this.numericUpDownMaxInbound);
            this.groupBox1.Controls.Add(this.checkBoxMaxOutbound);
            this.groupBox1.Controls.Add(this.checkBoxMaxInbound);
            this.groupBox1.Controls.Add(this.numericUpDownEndLine);
            this.groupBox1.Controls.Add(this.numericUpDownStartLine);
            this.groupBox1.Controls.Add(this.labelEndLine);
            this.groupBox1.Controls.Add(this.labelStartLine);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.CheckBoxName);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(367, 328);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            // 
            // comboBoxVirtual
            // 
            this.comboBoxVirtual.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVirtual.FormattingEnabled = true;
            this.comboBoxVirtual.Location = new System.Drawing.Point(181, 229);
            this.comboBoxVirtual.Name = "comboBoxVirtual";
            this.comboBoxVirtual.Size = new System.Drawing.Size(163, 21);
            this.comboBoxVirtual.TabIndex = 21;
            // 
            // CheckBox_VirtualBoard
            // 
            this.CheckBox_VirtualBoard.AutoSize = true;
            this.CheckBox_VirtualBoard.Location = new System.Drawing.Point(24, 229);
            this.CheckBox_VirtualBoard.Name = "CheckBox_VirtualBoard";
            this.CheckBox_VirtualBoard.Size = new System.Drawing.Size(89, 17);
            this.CheckBox_VirtualBoard.TabIndex = 20;
            this.CheckBox_VirtualBoard.Text = "Virtual Board:";
            this.CheckBox_VirtualBoard.UseVisualStyleBackColor = true;
            this.CheckBox_VirtualBoard.CheckedChanged += new System.EventHandler(this.checkBoxVirtualBaord_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(297, 357);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 29;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // LineGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Name = "LineGroupControl";
            this.Size = new System.Drawing.Size(396, 433);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayAfterAnswer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayBeforeAnswer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxOutbound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxInbound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEndLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartLine)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxSuffix;
        private System.Windows.Forms.CheckBox checkBoxSuffix;
        private System.Windows.Forms.TextBox textBoxPrefix;
        private System.Windows.Forms.ComboBox comboBoxAlgo;
        private System.Windows.Forms.NumericUpDown numericUpDownDelayAfterAnswer;
        private System.Windows.Forms.NumericUpDown numericUpDownDelayBeforeAnswer;
        private System.Windows.Forms.CheckBox checkBoxPrefix;
        private System.Windows.Forms.CheckBox checkBoxAlgo;
        private System.Windows.Forms.CheckBox checkBoxDelayAfterAnswer;
        private System.Windows.Forms.CheckBox checkBoxDelayBeforeAnswer;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxOutbound;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxInbound;
        private System.Windows.Forms.CheckBox checkBoxMaxOutbound;
        private System.Windows.Forms.CheckBox checkBoxMaxInbound;
        private System.Windows.Forms.NumericUpDown numericUpDownEndLine;
        private System.Windows.Forms.NumericUpDown numericUpDownStartLine;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label labelEndLine;
        private System.Windows.Forms.Label labelStartLine;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.CheckBox CheckBoxName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox CheckBox_VirtualBoard;
        private System.Windows.Forms.ComboBox comboBoxVirtual;
    }
}
