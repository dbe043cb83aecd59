/*
 * Edits one line-group definition held as text: a start-end line range followed by optional
 * Key=value options for a name, inbound and outbound limits, answer delays, a distribution code, a
 * virtual board, a prefix and a suffix. SetInfo parses an existing string through GetParameter and
 * sets each option's check box, value and colors, and the check box handlers enable or grey each
 * input while the user edits. The Ok handler rebuilds the string from the checked options into
 * m_sNewSequence, which GetNewInfo returns, and sets the parent form's DialogResult; Cancel clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MiriZa.Controls
{
    public partial class LineGroupControl : UserControl
    {
        #region Members
        /// <summary>
        /// Result of the last button press: the rebuilt definition after Ok, empty after Cancel or
        /// before either button is pressed.
        /// </summary>
        private string m_sNewSequence = String.Empty;
        /// <summary>
        /// Short codes written after Algo=, kept in the same order as the first five comboBoxAlgo
        /// items so a combo index selects its code, e.g. index 3 gives LD.
        /// </summary>
        private List<String> m_pAlgoArray;
        /// <summary>
        /// Names written after IpVirtualBoard=, in the same order as the comboBoxVirtual items;
        /// SetInfo and the Ok handler both index it by combo position.
        /// </summary>
        private List<String> m_pVirtualBoards; // From 1 to 8

        const Int32 MAX_BUFFER = 200;

        /// <summary>
        /// Keys as GetParameter searches for them; it uppercases the source first, so these must
        /// stay uppercase for Name=, name= and NAME= all to match.
        /// </summary>
        const String NAME = "NAME";
        const String MAXOUTBOUND = "MAXOUTBOUND";
        const String MAXINBOUND = "MAXINBOUND";
        const String DELAYBEFOREANSWER = "DELAYBEFOREANSWER";
        const String DELAYAFTERANSWER = "DELAYAFTERANSWER";
        const String ALGO = "ALGO";
        const String PREFIX = "PREFIX";
        const String SUFFIX = "SUFFIX";
        /// <summary>
        /// Spelled IPVIRTUALBOARD so that it matches the IpVirtualBoard= key the Ok handler writes.
        /// </summary>
        const String VIRTUALBOARD = "IPVIRTUALBOARD";

        const Char BACKSPACE = (char)8;
        /// <summary>
        /// Separator between the range and the options in SetInfo, and the only character trimmed
        /// when testing Prefix and Suffix for blankness.
        /// </summary>
        const Char SPACE = (char)32;
        /// <summary>
        /// Passed as GetParameter's default, which it returns only for a quoted value cut off right
        /// after its opening quote, as with MaxInbound=" at the end of the string.
        /// </summary>
        const Int32 NO_VALUE = -1;
        /// <summary>
        /// Bounds for the start and end line controls; the inbound and outbound limits share
        /// MAX_LINE but start at 0.
        /// </summary>
        const Int32 MIN_LINE = 1;
        const Int32 MAX_LINE = 999;
        #endregion

        #region Construction
        public LineGroupControl()
        {
            // The designer controls must exist before InitializeParam sets their ranges and fills
            // the combo lists.
            InitializeComponent();
            InitializeParam();
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Rebuilds the whole definition from the current controls, so an option unchecked here is
        /// dropped even if SetInfo found it. Options follow in a fixed order, each after a space,
        /// e.g. start 3, end 12, name Desk and Algo index 0 give 3-12 Name="Desk" Algo=CA.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The range is always written first, taken from the text of the two up-down controls.
            m_sNewSequence = numericUpDownStartLine.Text + "-" + numericUpDownEndLine.Text;

            if (CheckBoxName.Checked)
            {
                // The name is quoted so that GetParameter can read back a name that contains
                // spaces.
                m_sNewSequence = m_sNewSequence + " Name=\"" + textBoxName.Text + "\"";
            }

            if (checkBoxMaxInbound.Checked == true)
            {
                m_sNewSequence = m_sNewSequence + " MaxInbound=" + numericUpDownMaxInbound.Text;
            }

            if (checkBoxMaxOutbound.Checked == true)
            {
                m_sNewSequence = m_sNewSequence + " MaxOutbound=" + numericUpDownMaxOutbound.Text;
            }

            if (checkBoxDelayBeforeAnswer.Checked == true)
            {
                m_sNewSequence = m_sNewSequence + " DelayBeforeAnswer=" + numericUpDownDelayBeforeAnswer.Text;
            }

            if (checkBoxDelayAfterAnswer.Checked == true)
            {
                m_sNewSequence = m_sNewSequence + " DelayAfterAnswer=" + numericUpDownDelayAfterAnswer.Text;
            }

            if (checkBoxAlgo.Checked == true)
            {
                m_sNewSequence = m_sNewSequence + " Algo=";
                // The selected combo index picks the code from m_pAlgoArray by position.
                m_sNewSequence = m_sNewSequence + m_pAlgoArray[comboBoxAlgo.SelectedIndex].ToString();
            }

            if (CheckBox_VirtualBoard.Checked == true)
            {
                m_sNewSequence = m_sNewSequence + " IpVirtualBoard=" + m_pVirtualBoards[comboBoxVirtual.SelectedIndex].ToString();
            }

            if(checkBoxPrefix.Checked == true)
            {
                // A prefix made only of spaces is left out; the value is written unquoted, so when
                // parsed back GetParameter keeps only the part before its first space.
                if (textBoxPrefix.Text.Trim( SPACE ).Length > 0)
                {
                    m_sNewSequence = m_sNewSequence + " Prefix=" + textBoxPrefix.Text;
                }
            }

            if (checkBoxSuffix.Checked == true)
            {
                // Same blank test and unquoted form as the prefix.
                if (textBoxSuffix.Text.Trim(SPACE).Length > 0)
                {
                    m_sNewSequence = m_sNewSequence + " Suffix=" + textBoxSuffix.Text;
                }
            }

            // Setting DialogResult on a form shown with ShowDialog closes it; ParentForm is used
            // directly, so the control has to be hosted on a form.
            ParentForm.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clears any earlier result so GetNewInfo returns an empty string after Cancel, even
            // if Ok had been pressed before.
            m_sNewSequence = "";
            ParentForm.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Every check box handler follows this pattern: the input is enabled only while its box is
        /// checked, and the color helpers grey it out otherwise.
        /// </summary>
        private void CheckBoxName_CheckedChanged(object sender, EventArgs e)
        {
            textBoxName.Enabled = CheckBoxName.Checked;
            textBoxName.BackColor = getBackColor(CheckBoxName.Checked);
            textBoxName.ForeColor = getForeColor(CheckBoxName.Checked);
        }

        private void checkBoxMaxInbound_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownMaxInbound.Enabled = checkBoxMaxInbound.Checked;
            numericUpDownMaxInbound.BackColor = getBackColor(checkBoxMaxInbound.Checked);
            numericUpDownMaxInbound.ForeColor = getForeColor(checkBoxMaxInbound.Checked);
        }

        private void checkBoxMaxOutbound_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownMaxOutbound.Enabled = checkBoxMaxOutbound.Checked;
            numericUpDownMaxOutbound.BackColor = getBackColor(checkBoxMaxOutbound.Checked);
            numericUpDownMaxOutbound.ForeColor = getForeColor(checkBoxMaxOutbound.Checked);
        }

        private void checkBoxDelayBeforeAnswer_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownDelayBeforeAnswer.Enabled = checkBoxDelayBeforeAnswer.Checked;
            numericUpDownDelayBeforeAnswer.BackColor = getBackColor(checkBoxDelayBeforeAnswer.Checked);
            numericUpDownDelayBeforeAnswer.ForeColor = getForeColor(checkBoxDelayBeforeAnswer.Checked);
        }

        private void checkBoxDelayAfterAnswer_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownDelayAfterAnswer.Enabled = checkBoxDelayAfterAnswer.Checked;
            numericUpDownDelayAfterAnswer.BackColor = getBackColor(checkBoxDelayAfterAnswer.Checked);
            numericUpDownDelayAfterAnswer.ForeColor = getForeColor(checkBoxDelayAfterAnswer.Checked);
        }

        private void checkBoxAlgo_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxAlgo.Enabled = checkBoxAlgo.Checked;
            comboBoxAlgo.BackColor = getBackColor(checkBoxAlgo.Checked);
            comboBoxAlgo.ForeColor = getForeColor(checkBoxAlgo.Checked);
        }

        private void checkBoxPrefix_CheckedChanged(object sender, EventArgs e)
        {
            textBoxPrefix.Enabled = checkBoxPrefix.Checked;
            textBoxPrefix.BackColor = getBackColor(checkBoxPrefix.Checked);
            textBoxPrefix.ForeColor = getForeColor(checkBoxPrefix.Checked);
        }

        private void checkBoxSuffix_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSuffix.Enabled = checkBoxSuffix.Checked;
            textBoxSuffix.BackColor = getBackColor(checkBoxSuffix.Checked);
            textBoxSuffix.ForeColor = getForeColor(checkBoxSuffix.Checked);
        }

        /// <summary>
        /// Window behind an active input, Menu behind an inactive one; SetInfo also assigns these
        /// two colors directly for the numeric and combo inputs.
        /// </summary>
        Color getBackColor(Boolean bChecked)
        {
            if(bChecked == true)
            {
                return SystemColors.Window;
            }

            return SystemColors.Menu;
        }

        /// <summary>
        /// WindowText for active text, ButtonFace for inactive text, paired with getBackColor to
        /// give the disabled look.
        /// </summary>
        Color getForeColor(Boolean bChecked)
        {
            if (bChecked == true)
            {
                return SystemColors.WindowText;
            }

            return SystemColors.ButtonFace;
        }

        /// <summary>
        /// Called once from the constructor; Items.Add appends, so calling it again would list
        /// every combo entry twice.
        /// </summary>
        private void InitializeParam()
        {
            //Init
            m_sNewSequence = string.Empty;

            // Start and end lines accept 1 to 999, and SetInfo clamps parsed values to these same
            // Minimum and Maximum values.
            numericUpDownEndLine.Minimum = MIN_LINE;
            numericUpDownEndLine.Maximum = MAX_LINE;

            numericUpDownStartLine.Minimum = MIN_LINE;
            numericUpDownStartLine.Maximum = MAX_LINE;

            // The limits accept 0 up to MAX_LINE; the two delay controls get no range here and
            // keep the NumericUpDown default range.
            numericUpDownMaxInbound.Minimum = 0;
            numericUpDownMaxInbound.Maximum = MAX_LINE;

            numericUpDownMaxOutbound.Minimum = 0;
            numericUpDownMaxOutbound.Maximum = MAX_LINE;

            comboBoxAlgo.Items.Add("Ascendant circular");   //0 CA
            comboBoxAlgo.Items.Add("Descendant circular");  //1 CD
            comboBoxAlgo.Items.Add("Ascendant linear");     //2 LA
            comboBoxAlgo.Items.Add("Descendant linear");    //3 LD
            comboBoxAlgo.Items.Add("Distribute charge");    //4 DC
            comboBoxAlgo.Items.Add("Please enter value");
            comboBoxAlgo.SelectedIndex = 0;                 //ascendant by default
            // Has to stay parallel to the first five combo items above; the capacity of 5 only
            // presizes the list.
            m_pAlgoArray = new List<string>(5);
            m_pAlgoArray.Add("CA");   //0 CA
            m_pAlgoArray.Add("CD");  //1 CD
            m_pAlgoArray.Add("LA");     //2 LA
            m_pAlgoArray.Add("LD");    //3 LD
            m_pAlgoArray.Add("DC");    //4 DC

            comboBoxVirtual.Items.Add("SIP1");
            comboBoxVirtual.Items.Add("SIP2");
            comboBoxVirtual.Items.Add("SIP3");
            comboBoxVirtual.Items.Add("SIP4");
            comboBoxVirtual.Items.Add("SIP5");
            comboBoxVirtual.Items.Add("SIP6");
            comboBoxVirtual.Items.Add("SIP7");
            comboBoxVirtual.Items.Add("SIP8");
            // Starts on SIP1 so the Ok handler has a valid index even when SetInfo finds no board.
            comboBoxVirtual.SelectedIndex = 0;
            m_pVirtualBoards = new List<string>(8);
            m_pVirtualBoards.Add("SIP1");
            m_pVirtualBoards.Add("SIP2");
            m_pVirtualBoards.Add("SIP3");
            m_pVirtualBoards.Add("SIP4");
            m_pVirtualBoards.Add("SIP5");
            m_pVirtualBoards.Add("SIP6");
            m_pVirtualBoards.Add("SIP7");
            m_pVirtualBoards.Add("SIP8");
        }
        #endregion

        #region public
        /// <summary>
        /// Read after the dialog closes; returns the string built by Ok, or an empty string after
        /// Cancel or when neither button was pressed.
        /// </summary>
        public String GetNewInfo()
        {
            return m_sNewSequence;
        }
        #endregion

        #region Util
        /// <summary>
        /// Finds paramName followed by = anywhere in sSource, ignoring case, and returns its value,
        /// or an empty string when the key is absent. An unquoted value runs to the first space
        /// with quote marks removed; a quoted value runs to the closing quote, so it can hold
        /// spaces. E.g. in 1-10 Name="Sales desk" Algo=LD, NAME gives Sales desk and ALGO gives LD.
        /// </summary>
        String GetParameter(String sSource, String paramName, String sDefaultValue)
        {
            Int32 step;
            Boolean isString = true;
            String isChecked;
            String sTemp = "";
            String sValue = String.Empty;
            String result = String.Empty;
            // Only the search uses the uppercase copy; the value is cut from sSource at the offset
            // found there, so its original case is kept.
            String sUpper = sSource.ToUpper();
            isChecked = paramName + "=";
            // Only the first occurrence of the key is used.
            step = sUpper.IndexOf(isChecked);
            if (step >= 0)
            {
                sTemp = sSource.Substring(step + isChecked.Length);
                int index = 0;
                // An empty value, or one that does not start with a quote, is treated as unquoted.
                if (sTemp.Length == 0 || sTemp[0] != '"')
                {
                    step = sTemp.IndexOf(" ");
                    if (step >= 0)
                    {
                        result = sTemp.Substring(0, step);
                    }
                    else
                    {
                        result = sTemp;
                    }
                    // Strips stray quote marks, e.g. Algo=LD" gives LD.
                    result = result.Replace("\"", "");
                }
                else
                {
                    isString = true;
                    index++;
                    // A lone opening quote at the very end returns sDefaultValue, the only path
                    // that does; a NUL character likewise ends the value.
                    if (index >= sTemp.Length || sTemp[index] == 0) //end of string
                    {
                        result = sDefaultValue;
                    }
                    else
                    {
                        // isString stays true, so only a closing quote, a NUL or the end of sTemp
                        // stops the copy and spaces are kept; Name="" gives an empty string
                        // because the loop stops at once.
                        while ((index < sTemp.Length && sTemp[index] != 0) && (!(!isString && sTemp[index] == ' ') && !(isString && sTemp[index] == '"')))
                        {
                            sValue += sTemp[index];
                            index++;
                        }
                        result = sValue;
                    }
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Loads a definition into the controls, the inverse of the Ok handler: the first
        /// space-separated token is the line range, and each option is looked up anywhere in the
        /// whole string. A found option checks its box and fills its input; a missing one unchecks
        /// the box and greys the input. The combo boxes keep their previous selection when the
        /// stored code matches no entry.
        /// </summary>
        public void SetInfo(String SequenceToParse)
        {
            Int32 defaultValue;

            //Sepcify the line boundaries
            String[] sSequenceParsed = SequenceToParse.Split(new Char[] {SPACE});
            // The first token is split on '-': 5 gives start 5 and end 5, while 0-1200 gives start
            // 1 and end 999 after clamping.
            String[] sLines = sSequenceParsed[0].Split(new Char[] {'-'});

            if (sLines == null)
            {
                numericUpDownStartLine.Text = MIN_LINE.ToString();
                numericUpDownEndLine.Text = MAX_LINE.ToString();
            }
            else
            {
                // A start that does not parse as a number leaves the start control as it was.
                if (Int32.TryParse(sLines[0].Trim(), out defaultValue))
                {
                    if (defaultValue > numericUpDownStartLine.Maximum)
                    {
                        defaultValue = (Int32)numericUpDownStartLine.Maximum;
                    }
                    else if(defaultValue < numericUpDownStartLine.Minimum)
                    {
                        defaultValue = (Int32)numericUpDownStartLine.Minimum;
                    }

                    numericUpDownStartLine.Text = defaultValue.ToString();
                }

                if (sLines.Length > 1)
                {
                    if (Int32.TryParse(sLines[1].Trim(), out defaultValue))
                    {
                        if (defaultValue > numericUpDownEndLine.Maximum)
                        {
                            defaultValue = (Int32)numericUpDownEndLine.Maximum;
                        }
                        else if (defaultValue < numericUpDownEndLine.Minimum)
                        {
                            defaultValue = (Int32)numericUpDownEndLine.Minimum;
                        }

                        numericUpDownEndLine.Text = defaultValue.ToString();
                    }
                }
                else
                {
                    // With no end given the group covers a single line, so the end copies the
                    // start.
                    numericUpDownEndLine.Text = numericUpDownStartLine.Text;
                }
            }

            //Group name
            String sName = GetParameter(SequenceToParse, NAME, "");
            if (!String.IsNullOrEmpty(sName))
            {
                textBoxName.Enabled = true;
                // Setting Checked raises CheckedChanged only when the value changes, so Enabled
                // and the colors are also set here directly to keep them consistent.
                CheckBoxName.Checked = true;
            }
            else
            {
                textBoxName.Enabled = false;
                CheckBoxName.Checked = false;
            }
            textBoxName.Text = sName;
            textBoxName.BackColor = getBackColor(CheckBoxName.Checked);
            textBoxName.ForeColor = getForeColor(CheckBoxName.Checked);

            //Numeric up down
            String sTemp = GetParameter(SequenceToParse, MAXOUTBOUND, NO_VALUE.ToString());
            // Any non-empty result checks the box; text that does not parse becomes 0 and numbers
            // are clamped to the control's range, e.g. MaxOutbound=1500 shows 999 and the "-1"
            // default shows 0.
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxMaxOutbound.Checked = true;

                if (Int32.TryParse(sTemp, out defaultValue))
                {
                    if (defaultValue > numericUpDownMaxOutbound.Maximum)
                    {
                        defaultValue = (Int32)numericUpDownMaxOutbound.Maximum;
                    }
                    else if (defaultValue < numericUpDownMaxOutbound.Minimum)
                    {
                        defaultValue = (Int32)numericUpDownMaxOutbound.Minimum;
                    }
                }
                else
                {
                    defaultValue = 0;
                }

                numericUpDownMaxOutbound.Text = defaultValue.ToString();
                // Only BackColor is set here; Enabled follows from the CheckedChanged handler when
                // the check state actually changes.
                numericUpDownMaxOutbound.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                checkBoxMaxOutbound.Checked = false;
                defaultValue = 0;
                numericUpDownMaxOutbound.Text = defaultValue.ToString();
                numericUpDownMaxOutbound.BackColor = System.Drawing.SystemColors.Menu;
            }

            sTemp = GetParameter(SequenceToParse, MAXINBOUND, NO_VALUE.ToString());
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxMaxInbound.Checked = true;

                if (Int32.TryParse(sTemp, out defaultValue))
                {
                    if (defaultValue > numericUpDownMaxInbound.Maximum)
                    {
                        defaultValue = (Int32)numericUpDownMaxInbound.Maximum;
                    }
                    else if (defaultValue < numericUpDownMaxInbound.Minimum)
                    {
                        defaultValue = (Int32)numericUpDownMaxInbound.Minimum;
                    }
                }
                else
                {
                    defaultValue = 0;
                }

                numericUpDownMaxInbound.Text = defaultValue.ToString();
                numericUpDownMaxInbound.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                checkBoxMaxInbound.Checked = false;
                defaultValue = 0;
                numericUpDownMaxInbound.Text = defaultValue.ToString();
                numericUpDownMaxInbound.BackColor = System.Drawing.SystemColors.Menu;
            }

            // The delay values are clamped to the default range of their controls, since
            // InitializeParam sets none for them.
            sTemp = GetParameter(SequenceToParse, DELAYBEFOREANSWER, NO_VALUE.ToString());
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxDelayBeforeAnswer.Checked = true;

                if (Int32.TryParse(sTemp, out defaultValue))
                {
                    if (defaultValue > numericUpDownDelayBeforeAnswer.Maximum)
                    {
                        defaultValue = (Int32)numericUpDownDelayBeforeAnswer.Maximum;
                    }
                    else if (defaultValue < numericUpDownDelayBeforeAnswer.Minimum)
                    {
                        defaultValue = (Int32)numericUpDownDelayBeforeAnswer.Minimum;
                    }
                }
                else
                {
                    defaultValue = 0;
                }

                numericUpDownDelayBeforeAnswer.Text = defaultValue.ToString();
                numericUpDownDelayBeforeAnswer.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                checkBoxDelayBeforeAnswer.Checked = false;
                defaultValue = 0;
                numericUpDownDelayBeforeAnswer.Text = defaultValue.ToString();
                numericUpDownDelayBeforeAnswer.BackColor = System.Drawing.SystemColors.Menu;
            }

            sTemp = GetParameter(SequenceToParse, DELAYAFTERANSWER, NO_VALUE.ToString());
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxDelayAfterAnswer.Checked = true;

                if (Int32.TryParse(sTemp, out defaultValue))
                {
                    if (defaultValue > numericUpDownDelayAfterAnswer.Maximum)
                    {
                        defaultValue = (Int32)numericUpDownDelayAfterAnswer.Maximum;
                    }
                    else if (defaultValue < numericUpDownDelayAfterAnswer.Minimum)
                    {
                        defaultValue = (Int32)numericUpDownDelayAfterAnswer.Minimum;
                    }
                }
                else
                {
                    defaultValue = 0;
                }

                numericUpDownDelayAfterAnswer.Text = defaultValue.ToString();
                numericUpDownDelayAfterAnswer.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                checkBoxDelayAfterAnswer.Checked = false;
                defaultValue = 0;
                numericUpDownDelayAfterAnswer.Text = defaultValue.ToString();
                numericUpDownDelayAfterAnswer.BackColor = System.Drawing.SystemColors.Menu;
            }

            //SUFFIX
            sTemp = GetParameter(SequenceToParse, SUFFIX, NO_VALUE.ToString());
            // The text box is filled even with an empty result, which clears any earlier suffix.
            textBoxSuffix.Text = sTemp;
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxSuffix.Checked = true;
                textBoxSuffix.Enabled = true;
            }
            else
            {
                checkBoxSuffix.Checked = false;
                textBoxSuffix.Enabled = false;
            }
            textBoxSuffix.BackColor = getBackColor(checkBoxSuffix.Checked);
            textBoxSuffix.ForeColor = getForeColor(checkBoxSuffix.Checked);

            //PREFIX
            sTemp = GetParameter(SequenceToParse, PREFIX, NO_VALUE.ToString());
            // Same handling as the suffix: the text is always replaced and the box is checked only
            // for a non-empty value.
            textBoxPrefix.Text = sTemp;
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxPrefix.Checked = true;
                textBoxPrefix.Enabled = true;
            }
            else
            {
                checkBoxPrefix.Checked = false;
                textBoxPrefix.Enabled = false;
            }
            textBoxPrefix.BackColor = getBackColor(checkBoxPrefix.Checked);
            textBoxPrefix.ForeColor = getForeColor(checkBoxPrefix.Checked);

            //algo
            sTemp = GetParameter(SequenceToParse, ALGO, NO_VALUE.ToString());
            // Codes are compared case-sensitively with m_pAlgoArray, so Algo=ld matches nothing
            // and the combo keeps its previous item while the box is still checked.
            if (!String.IsNullOrEmpty(sTemp))
            {
                checkBoxAlgo.Checked = true;
                comboBoxAlgo.Enabled = true;

                Int32 iCount = m_pAlgoArray.Count;

                comboBoxAlgo.BackColor = System.Drawing.SystemColors.Window;
                for (Int32 i = 0; i < iCount; i++)
                {
                    if (m_pAlgoArray[i].ToString() == sTemp)
                    {
                        comboBoxAlgo.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                checkBoxAlgo.Checked = false;
                comboBoxAlgo.Enabled = false;
                comboBoxAlgo.BackColor = System.Drawing.SystemColors.Menu;
            }

            //Virtual boards
            sTemp = GetParameter(SequenceToParse, VIRTUALBOARD, NO_VALUE.ToString());
            if (!String.IsNullOrEmpty(sTemp))
            {
                CheckBox_VirtualBoard.Checked = true;
                comboBoxVirtual.Enabled = true;

                // Loops over the combo item count and indexes m_pVirtualBoards with it, relying on
                // both lists holding the same eight names in the same order.
                Int32 iCount = comboBoxVirtual.Items.Count;

                comboBoxVirtual.BackColor = System.Drawing.SystemColors.Window;
                for (Int32 i = 0; i < iCount; i++)
                {
                    if (m_pVirtualBoards[i].ToString() == sTemp)
                    {
                        comboBoxVirtual.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                CheckBox_VirtualBoard.Checked = false;
                comboBoxVirtual.Enabled = false;
                comboBoxVirtual.BackColor = System.Drawing.SystemColors.Menu;
            }
        }

        private void comboBoxAlgo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same enable and color pattern as the other check boxes, wired to CheckBox_VirtualBoard
        /// in the designer code.
        /// </summary>
        private void checkBoxVirtualBaord_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxVirtual.Enabled = CheckBox_VirtualBoard.Checked;
            comboBoxVirtual.BackColor = getBackColor(CheckBox_VirtualBoard.Checked);
            comboBoxVirtual.ForeColor = getForeColor(CheckBox_VirtualBoard.Checked);
        }
    }
}
