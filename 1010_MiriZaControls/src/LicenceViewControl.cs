/*
 * Shows the contents of a licence key held by the ProntoLicense library and lets the user edit it
 * and write it back. The constructor builds the controls, initializes the library and calls
 * LoadLicense. LoadLicense fills in the client name, control code, option bits, six per-category
 * counts and the expiration date. The Update button asks a FormGlobal dialog for a validation
 * code. If the code is positive, each edited field is pushed back through setter calls, and the
 * key is committed only if every step reported 0. The control code read at load time is kept in a
 * field and reused when saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using CallaBex.TorriraBase;
using System.Runtime.InteropServices;


namespace MiriZa.Controls
{
	public class LicenceViewControl : UserControl
	{

		/// <summary>
		/// Set only in LoadLicense and sent with the validation code to UpdateKey in SaveUpdates.
		/// It is never re-read, so saving uses the value captured when the control was built.
		/// </summary>
		ushort				    m_ControlCode = 0;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox checkBox11;
		private System.Windows.Forms.CheckBox checkBox10;
		private System.Windows.Forms.CheckBox checkBox12;
		private System.Windows.Forms.Button ButtonCancel;
		private System.Windows.Forms.CheckBox checkBox9;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button ButtonUpdate;
		private System.Windows.Forms.DateTimePicker dateTimePicker;
		private System.Windows.Forms.CheckBox CheckBoxExpiration;
		private System.Windows.Forms.Label LabelControlCode;
		private System.Windows.Forms.TextBox EditControlCode;
		private System.Windows.Forms.TextBox EditMaxIVR;
		private System.Windows.Forms.TextBox EditMaxLine;
		private System.Windows.Forms.TextBox EditMaxStation;
		private System.Windows.Forms.TextBox EditMaxPlayback;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox EditMaxRecording;
		private System.Windows.Forms.TextBox EditMaxACD;
		private System.Windows.Forms.TextBox EditClientName;
		private System.Windows.Forms.Label LabelMaxRecording;
		private System.Windows.Forms.Label labelMaxPlayback;
		private System.Windows.Forms.Label LabelMaxACD;
		private System.Windows.Forms.Label LabelMaxIVR;
		private System.Windows.Forms.Label LabelMaxLine;
		private System.Windows.Forms.Label LabelMaxStation;
		private System.Windows.Forms.Label LabelClientName;

		public LicenceViewControl()
		{


			// This must run before LoadLicense, because LoadLicense writes into the text boxes and
			// check boxes created here.
			InitializeComponent();

            // Initialize the license
            ProntoLicense.VXP_SP_Initialize();

            // Load the license
            LoadLicense();
 
		}

           
        // Destructor
        // de-allocate memory of objects used in this license project
        ~LicenceViewControl()
		{
			// Uninitialize runs only from this finalizer, not from Dispose. When it happens
			// therefore depends on the garbage collector.
			ProntoLicense.VXP_SP_Uninitialize();
		}

        private void LoadLicense()
        {
            // The key is loaded before any getter, so every value below comes from the loaded key.
            ProntoLicense.VXP_SP_LoadKey();

            // Display Control Code
            ushort lControlCode = 0;
            ProntoLicense.VXP_SP_GetControlCode(ref lControlCode);
            m_ControlCode = lControlCode;
            EditControlCode.Text = m_ControlCode.ToString();

            // Display Client Name
            IntPtr myLInkString = ProntoLicense.VXP_SP_GetClientName();
            // PtrToStringAnsi copies the native ANSI text into a managed string and yields null
            // for a zero pointer. Assigning null to Text shows an empty box.
            String myString = Marshal.PtrToStringAnsi(myLInkString);
            EditClientName.Text = myString;
           

            // Display checkbox options
            UInt32 Options = 0;
            // The 32-bit option word is widened to the UInt64 parameter of SetCheckBoxOption.
            ProntoLicense.VXP_SP_GetOptions(ref Options);
            SetCheckBoxOption(Options);


            // display licenece edit control
            SetEditboxLicense();

            // display expiration date
            SetDatePickerExpirationDate();
        }

        /// <summary>
        /// Each box mirrors one bit: bits 0–5 drive boxes 1–6 and bits 8–13 drive boxes 7–12, and
        /// all other bits are ignored. For example, Options = 259 (1 + 2 + 256) checks boxes 1, 2
        /// and 7 and clears the rest. UpdateOptions uses the same masks, so the two must change
        /// together.
        /// </summary>
        public void SetCheckBoxOption(UInt64 Options)
        {
            checkBox1.Checked = ((Options & 1ul) != 0) ? true : false;
            checkBox2.Checked = ((Options & 2ul) != 0) ? true : false;
            checkBox3.Checked = ((Options & 4ul) != 0) ? true : false;
            checkBox4.Checked = ((Options & 8ul) != 0) ? true : false;
            checkBox5.Checked = ((Options & 16ul) != 0) ? true : false;
            checkBox6.Checked = ((Options & 32ul) != 0) ? true : false;
            checkBox7.Checked = ((Options & 256ul) != 0) ? true : false;
            checkBox8.Checked = ((Options & 512ul) != 0) ? true : false;
            checkBox9.Checked = ((Options & 1024ul) != 0) ? true : false;
            checkBox10.Checked = ((Options & 2048ul) != 0) ? true : false;
            checkBox11.Checked = ((Options & 4096ul) != 0) ? true : false;
            checkBox12.Checked = ((Options & 8192ul) != 0) ? true : false;
        }

        public void SetEditboxLicense()
        {
            ushort lAuthorizedLicenceCount = 0;
            // Indices 1 to 6 map to station, line, IVR, ACD, playback and recording. UpdateLicense
            // sends the same indices in the same order.
            for (uint i = 1; i <= 6; i++)
            {
                // The count is reset before each call. If the getter leaves it untouched, the box
                // shows 0 rather than the previous category's value.
                lAuthorizedLicenceCount = 0; ;
                ProntoLicense.VXP_SP_GetAuthorizedLicence(i, ref lAuthorizedLicenceCount);
                switch (i)
                {
                    case 1:
                        EditMaxStation.Text = lAuthorizedLicenceCount.ToString();
                        break;
                    case 2:
                        EditMaxLine.Text = lAuthorizedLicenceCount.ToString();
                        break;
                    case 3:
                        EditMaxIVR.Text = lAuthorizedLicenceCount.ToString();
                        break;
                    case 4:
                        EditMaxACD.Text = lAuthorizedLicenceCount.ToString();
                        break;
                    case 5:
                        EditMaxPlayback.Text = lAuthorizedLicenceCount.ToString();
                        break;
                    case 6:
                        EditMaxRecording.Text = lAuthorizedLicenceCount.ToString();
                        break;
                    default:
                        break;
                }
            }
            return;
        }


        ///Set current expiration date in Date Picker
        private void SetDatePickerExpirationDate()
        {
            ushort lyear = 0;
            byte lmonth = 0;
            byte lday = 0;
            ProntoLicense.VXP_SP_GetExpirationDate(ref lyear, ref lmonth, ref lday);
            // All three parts must be nonzero to count as an expiration date; a zero year, month
            // or day means none is set. The single & evaluates every operand.
            if (lyear > 0 & lmonth > 0 & lday > 0)
            {
                CheckBoxExpiration.Checked = true;
                dateTimePicker.Enabled = true;
                dateTimePicker.Value = new DateTime(lyear, lmonth, lday);
                return;
            }

            CheckBoxExpiration.Checked = false;
            // With no expiration, the picker shows today and is disabled.
            dateTimePicker.Value = DateTime.Now.Date;
            dateTimePicker.Enabled = false;
        }

        /// <summary>
        /// ButtonUpdate has DialogResult OK, so clicking it also sets that result on the form
        /// holding this control.
        /// </summary>
        public Button GetButtonUpdate()
        {
            return ButtonUpdate;
        }

       /// <summary>
       /// ButtonCancel has DialogResult Cancel. That result, not the empty click handler, is what
       /// the holding form receives.
       /// </summary>
       public Button GetButtonCancel()
        {
            return ButtonCancel;
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // This assumes the direct Parent is a FormGlobal. Otherwise "as" yields null and the
            // call throws.
            FormGlobal myDlg = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_INPUT_QUERY, (Parent as FormGlobal).GetDialogServiceType(), null);

            if (myDlg.ShowDialog() == DialogResult.OK)
            {
                // Starting at 1 means a validation code of 0 counts as failure without any update
                // attempt. For example, code 0 leaves rval at 1, which leads to ResetModalResult.
                uint rval = 1;
                uint _validationCode = myDlg.GetValidationCode();
                if (_validationCode > 0)
                    rval = UpdateTorriraSoftwareLicense(_validationCode);

                // Any nonzero result, whether from a setter step or from SaveUpdates, resets the
                // parent's modal result. The cancelled-dialog branch does the same.
                if (rval != 0)
                {
                    (Parent as FormGlobal).ResetModalResult();
                }
            }
            else
            {
                (Parent as FormGlobal).ResetModalResult();
            }
        }

        /// <summary>
        /// Intentionally empty; closing is driven by the button's DialogResult.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
        }

   
        /// Routine will update all Client License Information

        uint UpdateTorriraSoftwareLicense(uint _validationCode)
        {
            // Each step returns 0 on success and 1 on failure, so a nonzero sum means at least one
            // step failed. Setter calls from earlier steps are not undone when a later step fails;
            // only SaveUpdates is skipped.
            uint rval = 0;
            rval += UpdateClientName();
            rval += UpdateOptions();
            rval += UpdateLicense();
            rval += UpdateExpiration();
            if (rval == 0)
                rval += SaveUpdates(_validationCode);

            return rval;
        }

        uint UpdateClientName()
        {
            // This always returns 0; the text is passed as typed, empty included.
            ProntoLicense.VXP_SP_SetClientName(EditClientName.Text);
            return 0;
        }

        uint UpdateOptions()
        {
            // The masks match SetCheckBoxOption, so a load followed by a save keeps the bits
            // unchanged.
            ProntoLicense.VXP_SP_SetOption(1u, checkBox1.Checked);
            ProntoLicense.VXP_SP_SetOption(2u, checkBox2.Checked);
            ProntoLicense.VXP_SP_SetOption(4u, checkBox3.Checked);
            ProntoLicense.VXP_SP_SetOption(8u, checkBox4.Checked);
            ProntoLicense.VXP_SP_SetOption(16u, checkBox5.Checked);
            ProntoLicense.VXP_SP_SetOption(32u, checkBox6.Checked);
            ProntoLicense.VXP_SP_SetOption(256u, checkBox7.Checked);
            ProntoLicense.VXP_SP_SetOption(512u, checkBox8.Checked);
            ProntoLicense.VXP_SP_SetOption(1024u, checkBox9.Checked);
            ProntoLicense.VXP_SP_SetOption(2048u, checkBox10.Checked);
            ProntoLicense.VXP_SP_SetOption(4096u, checkBox11.Checked);
            ProntoLicense.VXP_SP_SetOption(8192u, checkBox12.Checked);

            return 0;
        }

        uint UpdateLicense()
        {
            ushort lAuthorizedLicenceCount = 0;


            try
            {
                lAuthorizedLicenceCount = 0;
                // Convert.ToUInt16 throws FormatException for empty or non-numeric text and
                // OverflowException for values outside 0–65535. For example, "70000" passes the
                // five-character MaxLength but overflows here. Categories set before the failing
                // box keep their new values.
                lAuthorizedLicenceCount = Convert.ToUInt16(EditMaxStation.Text);
                ProntoLicense.VXP_SP_SetAuthorizedLicence(1u, lAuthorizedLicenceCount);

                lAuthorizedLicenceCount = 0;
                lAuthorizedLicenceCount = Convert.ToUInt16(EditMaxLine.Text);
                ProntoLicense.VXP_SP_SetAuthorizedLicence(2u, lAuthorizedLicenceCount);

                lAuthorizedLicenceCount = 0;
                lAuthorizedLicenceCount = Convert.ToUInt16(EditMaxIVR.Text);
                ProntoLicense.VXP_SP_SetAuthorizedLicence(3u, lAuthorizedLicenceCount);

                lAuthorizedLicenceCount = 0;
                lAuthorizedLicenceCount = Convert.ToUInt16(EditMaxACD.Text);
                ProntoLicense.VXP_SP_SetAuthorizedLicence(4u, lAuthorizedLicenceCount);

                lAuthorizedLicenceCount = 0;
                lAuthorizedLicenceCount = Convert.ToUInt16(EditMaxPlayback.Text);
                ProntoLicense.VXP_SP_SetAuthorizedLicence(5u, lAuthorizedLicenceCount);

                lAuthorizedLicenceCount = 0;
                lAuthorizedLicenceCount = Convert.ToUInt16(EditMaxRecording.Text);
                ProntoLicense.VXP_SP_SetAuthorizedLicence(6u, lAuthorizedLicenceCount);
            }
            catch (Exception e)
            {
                // The library's exception message is embedded between the range hint and the
                // support text.
                MessageBox.Show(Parent, "License number must be from 0 to 65535. " + ((e.Message != null) ? e.Message : "") + " Please try again or contact Torrira Technical Support",
                    "Validation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            return 0;
        }


        uint UpdateExpiration()
        {
            int myYear = 0, myMonth = 0, myDay = 0;
            // When unchecked, 0/0/0 is sent. SetDatePickerExpirationDate reads that back as no
            // expiration, because any zero part disables it.
            if (CheckBoxExpiration.Checked)
            {
                myYear = dateTimePicker.Value.Year;
                myMonth = dateTimePicker.Value.Month;
                myDay = dateTimePicker.Value.Day;
            }

            ushort lyear = 0;
            byte lmonth = 0;
            byte lday = 0;

            try
            {
                // A DateTime's year is at most 9999, its month at most 12 and its day at most 31,
                // so picker values fit ushort and byte.
                lyear = Convert.ToUInt16(myYear);
                lmonth = Convert.ToByte(myMonth);
                lday = Convert.ToByte(myDay);
            }
            catch (Exception e)
            {
                MessageBox.Show(Parent, "Expiration Date conversion. " + ((e.Message != null) ? e.Message : "") + " Maximum value is 65535 year. Please try again or contact Torrira Technical Support",
                    "Validation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }

            ProntoLicense.VXP_SP_SetExpirationDate(lyear, lmonth, lday);

            return 0;
        }

        uint SaveUpdates(uint _validationCode)
        {
            // Commits with the dialog's validation code and the control code captured at load. A
            // true result maps to 0.
            if (ProntoLicense.VXP_SP_UpdateKey(_validationCode, m_ControlCode))
                return 0;

            MessageBox.Show(Parent,
                                    "Update Failed. Please try again or contact Torrira Technical Support",
                                    "Update License", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch is skipped. The
            // child controls are disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Tab order runs from the name box (7) through the six count boxes
        /// (8–13), the expiration controls (14–15) and the option boxes (18–29) to Update (34) and
        /// Cancel (35). Count boxes are limited to five characters and start at "0", and the
        /// control code box is read-only.
        /// </summary>
        private void InitializeComponent()
        {
			this.checkBox11 = new System.Windows.Forms.CheckBox();
			this.checkBox10 = new System.Windows.Forms.CheckBox();
			this.checkBox12 = new System.Windows.Forms.CheckBox();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.checkBox9 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.ButtonUpdate = new System.Windows.Forms.Button();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.CheckBoxExpiration = new System.Windows.Forms.CheckBox();
			this.LabelControlCode = new System.Windows.Forms.Label();
			this.EditControlCode = new System.Windows.Forms.TextBox();
			this.EditMaxIVR = new System.Windows.Forms.TextBox();
			this.EditMaxLine = new System.Windows.Forms.TextBox();
			this.EditMaxStation = new System.Windows.Forms.TextBox();
			this.EditMaxPlayback = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.EditMaxRecording = new System.Windows.Forms.TextBox();
			this.EditMaxACD = new System.Windows.Forms.TextBox();
			this.EditClientName = new System.Windows.Forms.TextBox();
			this.LabelMaxRecording = new System.Windows.Forms.Label();
			this.labelMaxPlayback = new System.Windows.Forms.Label();
			this.LabelMaxACD = new System.Windows.Forms.Label();
			this.LabelMaxIVR = new System.Windows.Forms.Label();
			this.LabelMaxLine = new System.Windows.Forms.Label();
			this.LabelMaxStation = new System.Windows.Forms.Label();
			this.LabelClientName = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBox11
			// 
			this.checkBox11.AutoSize = true;
			this.checkBox11.Location = new System.Drawing.Point(294, 66);
			this.checkBox11.Name = "checkBox11";
			this.checkBox11.Size = new System.Drawing.Size(70, 17);
			this.checkBox11.TabIndex = 28;
			this.checkBox11.Text = "Playback";
			this.checkBox11.UseVisualStyleBackColor = true;
			// 
			// checkBox10
			// 
			this.checkBox10.AutoSize = true;
			this.checkBox10.Location = new System.Drawing.Point(294, 43);
			this.checkBox10.Name = "checkBox10";
			this.checkBox10.Size = new System.Drawing.Size(75, 17);
			this.checkBox10.TabIndex = 27;
			this.checkBox10.Text = "Voice Mail";
			this.checkBox10.UseVisualStyleBackColor = true;
			// 
			// checkBox12
			// 
			this.checkBox12.AutoSize = true;
			this.checkBox12.Location = new System.Drawing.Point(294, 89);
			this.checkBox12.Name = "checkBox12";
			this.checkBox12.Size = new System.Drawing.Size(75, 17);
			this.checkBox12.TabIndex = 29;
			this.checkBox12.Text = "Recording";
			this.checkBox12.UseVisualStyleBackColor = true;
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(365, 409);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 35;
			this.ButtonCancel.Text = "&Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// checkBox9
			// 
			this.checkBox9.AutoSize = true;
			this.checkBox9.Location = new System.Drawing.Point(294, 20);
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.Size = new System.Drawing.Size(62, 17);
			this.checkBox9.TabIndex = 26;
			this.checkBox9.Text = "BLEND";
			this.checkBox9.UseVisualStyleBackColor = true;
			// 
			// checkBox8
			// 
			this.checkBox8.AutoSize = true;
			this.checkBox8.Location = new System.Drawing.Point(163, 89);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(48, 17);
			this.checkBox8.TabIndex = 25;
			this.checkBox8.Text = "ACD";
			this.checkBox8.UseVisualStyleBackColor = true;
			// 
			// checkBox6
			// 
			this.checkBox6.AutoSize = true;
			this.checkBox6.Location = new System.Drawing.Point(163, 43);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(63, 17);
			this.checkBox6.TabIndex = 23;
			this.checkBox6.Text = "Remote";
			this.checkBox6.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox12);
			this.groupBox1.Controls.Add(this.checkBox11);
			this.groupBox1.Controls.Add(this.checkBox10);
			this.groupBox1.Controls.Add(this.checkBox9);
			this.groupBox1.Controls.Add(this.checkBox8);
			this.groupBox1.Controls.Add(this.checkBox7);
			this.groupBox1.Controls.Add(this.checkBox6);
			this.groupBox1.Controls.Add(this.checkBox5);
			this.groupBox1.Controls.Add(this.checkBox4);
			this.groupBox1.Controls.Add(this.checkBox3);
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Location = new System.Drawing.Point(6, 259);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(417, 119);
			this.groupBox1.TabIndex = 30;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Options";
			// 
			// checkBox7
			// 
			this.checkBox7.AutoSize = true;
			this.checkBox7.Location = new System.Drawing.Point(163, 66);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(44, 17);
			this.checkBox7.TabIndex = 24;
			this.checkBox7.Text = "IVR";
			this.checkBox7.UseVisualStyleBackColor = true;
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Location = new System.Drawing.Point(163, 20);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(75, 17);
			this.checkBox5.TabIndex = 22;
			this.checkBox5.Text = "Advanced";
			this.checkBox5.UseVisualStyleBackColor = true;
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(45, 89);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(56, 17);
			this.checkBox4.TabIndex = 21;
			this.checkBox4.Text = "Expert";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(45, 66);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(75, 17);
			this.checkBox3.TabIndex = 20;
			this.checkBox3.Text = "Monitoring";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(45, 43);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(66, 17);
			this.checkBox2.TabIndex = 19;
			this.checkBox2.Text = "InBound";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(45, 20);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(74, 17);
			this.checkBox1.TabIndex = 18;
			this.checkBox1.Text = "OutBound";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// ButtonUpdate
			// 
			this.ButtonUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonUpdate.Location = new System.Drawing.Point(285, 409);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(75, 23);
			this.ButtonUpdate.TabIndex = 34;
			this.ButtonUpdate.Text = "&Update";
			this.ButtonUpdate.UseVisualStyleBackColor = true;
			this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker.Location = new System.Drawing.Point(118, 229);
			this.dateTimePicker.Name = "dateTimePicker";
			this.dateTimePicker.Size = new System.Drawing.Size(119, 20);
			this.dateTimePicker.TabIndex = 15;
			// 
			// CheckBoxExpiration
			// 
			this.CheckBoxExpiration.AutoSize = true;
			this.CheckBoxExpiration.Location = new System.Drawing.Point(8, 229);
			this.CheckBoxExpiration.Name = "CheckBoxExpiration";
			this.CheckBoxExpiration.Size = new System.Drawing.Size(99, 17);
			this.CheckBoxExpiration.TabIndex = 14;
			this.CheckBoxExpiration.Text = "Expiration date:";
			this.CheckBoxExpiration.UseVisualStyleBackColor = true;
			// 
			// LabelControlCode
			// 
			this.LabelControlCode.AutoSize = true;
			this.LabelControlCode.Location = new System.Drawing.Point(257, 55);
			this.LabelControlCode.Name = "LabelControlCode";
			this.LabelControlCode.Size = new System.Drawing.Size(71, 13);
			this.LabelControlCode.TabIndex = 17;
			this.LabelControlCode.Text = "Control Code:";
			// 
			// EditControlCode
			// 
			this.EditControlCode.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.EditControlCode.Location = new System.Drawing.Point(333, 50);
			this.EditControlCode.Name = "EditControlCode";
			this.EditControlCode.ReadOnly = true;
			this.EditControlCode.Size = new System.Drawing.Size(69, 20);
			this.EditControlCode.TabIndex = 16;
			// 
			// EditMaxIVR
			// 
			this.EditMaxIVR.Location = new System.Drawing.Point(119, 107);
			this.EditMaxIVR.MaxLength = 5;
			this.EditMaxIVR.Name = "EditMaxIVR";
			this.EditMaxIVR.Size = new System.Drawing.Size(77, 20);
			this.EditMaxIVR.TabIndex = 10;
			this.EditMaxIVR.Text = "0";
			// 
			// EditMaxLine
			// 
			this.EditMaxLine.Location = new System.Drawing.Point(119, 76);
			this.EditMaxLine.MaxLength = 5;
			this.EditMaxLine.Name = "EditMaxLine";
			this.EditMaxLine.Size = new System.Drawing.Size(77, 20);
			this.EditMaxLine.TabIndex = 9;
			this.EditMaxLine.Text = "0";
			// 
			// EditMaxStation
			// 
			this.EditMaxStation.Location = new System.Drawing.Point(119, 50);
			this.EditMaxStation.MaxLength = 5;
			this.EditMaxStation.Name = "EditMaxStation";
			this.EditMaxStation.Size = new System.Drawing.Size(77, 20);
			this.EditMaxStation.TabIndex = 8;
			this.EditMaxStation.Text = "0";
			// 
			// EditMaxPlayback
			// 
			this.EditMaxPlayback.Location = new System.Drawing.Point(119, 169);
			this.EditMaxPlayback.MaxLength = 5;
			this.EditMaxPlayback.Name = "EditMaxPlayback";
			this.EditMaxPlayback.Size = new System.Drawing.Size(77, 20);
			this.EditMaxPlayback.TabIndex = 12;
			this.EditMaxPlayback.Text = "0";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.groupBox1);
			this.groupBox2.Controls.Add(this.dateTimePicker);
			this.groupBox2.Controls.Add(this.CheckBoxExpiration);
			this.groupBox2.Controls.Add(this.LabelControlCode);
			this.groupBox2.Controls.Add(this.EditControlCode);
			this.groupBox2.Controls.Add(this.EditMaxRecording);
			this.groupBox2.Controls.Add(this.EditMaxPlayback);
			this.groupBox2.Controls.Add(this.EditMaxACD);
			this.groupBox2.Controls.Add(this.EditMaxIVR);
			this.groupBox2.Controls.Add(this.EditMaxLine);
			this.groupBox2.Controls.Add(this.EditMaxStation);
			this.groupBox2.Controls.Add(this.EditClientName);
			this.groupBox2.Controls.Add(this.LabelMaxRecording);
			this.groupBox2.Controls.Add(this.labelMaxPlayback);
			this.groupBox2.Controls.Add(this.LabelMaxACD);
			this.groupBox2.Controls.Add(this.LabelMaxIVR);
			this.groupBox2.Controls.Add(this.LabelMaxLine);
			this.groupBox2.Controls.Add(this.LabelMaxStation);
			this.groupBox2.Controls.Add(this.LabelClientName);
			this.groupBox2.Location = new System.Drawing.Point(10, 9);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(431, 389);
			this.groupBox2.TabIndex = 36;
			this.groupBox2.TabStop = false;
			// 
			// EditMaxRecording
			// 
			this.EditMaxRecording.Location = new System.Drawing.Point(119, 200);
			this.EditMaxRecording.MaxLength = 5;
			this.EditMaxRecording.Name = "EditMaxRecording";
			this.EditMaxRecording.Size = new System.Drawing.Size(77, 20);
			this.EditMaxRecording.TabIndex = 13;
			this.EditMaxRecording.Text = "0";
			// 
			// EditMaxACD
			// 
			this.EditMaxACD.Location = new System.Drawing.Point(119, 138);
			this.EditMaxACD.MaxLength = 5;
			this.EditMaxACD.Name = "EditMaxACD";
			this.EditMaxACD.Size = new System.Drawing.Size(77, 20);
			this.EditMaxACD.TabIndex = 11;
			this.EditMaxACD.Text = "0";
			// 
			// EditClientName
			// 
			this.EditClientName.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.EditClientName.Location = new System.Drawing.Point(119, 19);
			this.EditClientName.Name = "EditClientName";
			this.EditClientName.Size = new System.Drawing.Size(285, 20);
			this.EditClientName.TabIndex = 7;
			// 
			// LabelMaxRecording
			// 
			this.LabelMaxRecording.AutoSize = true;
			this.LabelMaxRecording.Location = new System.Drawing.Point(8, 201);
			this.LabelMaxRecording.Name = "LabelMaxRecording";
			this.LabelMaxRecording.Size = new System.Drawing.Size(101, 13);
			this.LabelMaxRecording.TabIndex = 6;
			this.LabelMaxRecording.Text = "Maximum recording:";
			// 
			// labelMaxPlayback
			// 
			this.labelMaxPlayback.AutoSize = true;
			this.labelMaxPlayback.Location = new System.Drawing.Point(9, 173);
			this.labelMaxPlayback.Name = "labelMaxPlayback";
			this.labelMaxPlayback.Size = new System.Drawing.Size(100, 13);
			this.labelMaxPlayback.TabIndex = 5;
			this.labelMaxPlayback.Text = "Maximum playback:";
			// 
			// LabelMaxACD
			// 
			this.LabelMaxACD.AutoSize = true;
			this.LabelMaxACD.Location = new System.Drawing.Point(30, 142);
			this.LabelMaxACD.Name = "LabelMaxACD";
			this.LabelMaxACD.Size = new System.Drawing.Size(79, 13);
			this.LabelMaxACD.TabIndex = 4;
			this.LabelMaxACD.Text = "Maximum ACD:";
			// 
			// LabelMaxIVR
			// 
			this.LabelMaxIVR.AutoSize = true;
			this.LabelMaxIVR.Location = new System.Drawing.Point(34, 111);
			this.LabelMaxIVR.Name = "LabelMaxIVR";
			this.LabelMaxIVR.Size = new System.Drawing.Size(75, 13);
			this.LabelMaxIVR.TabIndex = 3;
			this.LabelMaxIVR.Text = "Maximum IVR:";
			// 
			// LabelMaxLine
			// 
			this.LabelMaxLine.AutoSize = true;
			this.LabelMaxLine.Location = new System.Drawing.Point(36, 80);
			this.LabelMaxLine.Name = "LabelMaxLine";
			this.LabelMaxLine.Size = new System.Drawing.Size(73, 13);
			this.LabelMaxLine.TabIndex = 2;
			this.LabelMaxLine.Text = "Maximum line:";
			// 
			// LabelMaxStation
			// 
			this.LabelMaxStation.AutoSize = true;
			this.LabelMaxStation.Location = new System.Drawing.Point(21, 55);
			this.LabelMaxStation.Name = "LabelMaxStation";
			this.LabelMaxStation.Size = new System.Drawing.Size(88, 13);
			this.LabelMaxStation.TabIndex = 1;
			this.LabelMaxStation.Text = "Maximum station:";
			// 
			// LabelClientName
			// 
			this.LabelClientName.AutoSize = true;
			this.LabelClientName.Location = new System.Drawing.Point(71, 19);
			this.LabelClientName.Name = "LabelClientName";
			this.LabelClientName.Size = new System.Drawing.Size(38, 13);
			this.LabelClientName.TabIndex = 0;
			this.LabelClientName.Text = "Name:";
			// 
			// LicenceViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.groupBox2);
			this.Name = "LicenceViewControl";
			this.Size = new System.Drawing.Size(452, 456);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}

    }
}
