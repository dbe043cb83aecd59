/*
 * Edits one service's configuration, kept in the Windows registry under HKLM and m_SrvKeyRoot,
 * through a section tree on the left and an in-place editing list on the right. The caller must
 * pass the section definitions through SetServerConfig before the control loads, because the Load
 * handler builds everything from m_iniFilesStructList. On load, each section is read from the
 * registry into a hidden working ListView in m_pIniFile; the tree gets one child per section in
 * the same order, so a child node's Index is also the index into m_iniFilesStructList and
 * m_pIniFile. Selecting a row lays a shared text box, numeric up/down or combo box over its value
 * cell; leaving that editor writes the value back into the working copy, and Ok writes the whole
 * working copy to the registry. Import and Export move the working copy to and from INI text, and
 * the telephony provider section adds buttons that call the TELImport functions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using System.ServiceProcess;

namespace MiriZa.Controls
{
    public partial class ServerConfigControl : UserControl
    {
        /// <summary>
        /// Base service name: the tree root's Name and the default file name proposed by Import and
        /// Export.
        /// </summary>
        private string m_ServName = string.Empty;
        private string m_ServerType = string.Empty;
        /// <summary>
        /// Shown as the text of the tree root node.
        /// </summary>
        private string m_SrvDisplayName = string.Empty;
        /// <summary>
        /// Registry path under HKLM used by every read and write in this control.
        /// </summary>
        private string m_SrvKeyRoot = string.Empty;

        private RegistryKey m_RegRootKey = null;
        private string m_sFieldName = String.Empty;
        /// <summary>
        /// Configuration name of the active telephony provider. AddProvidersToCell and
        /// btnSetCurrent_Click set it, and UpdateLastUserObject copies it into the working copy for
        /// REGISTRY_TELEPHONY_PROVIDER_S fields.
        /// </summary>
        private string m_activeProvider = String.Empty;
        /// <summary>
        /// The four editors below are created lazily, one of each kind, and reused for whichever
        /// row is being edited; they are moved over the selected cell rather than recreated.
        /// </summary>
        private DrameVio.TorriraTextBox m_txtBox = null;
        private DrameVio.TorriraComboBox m_comboBox= null;
        private DrameVio.TorriraNumericUpDown m_numericUpDown = null;
        private DrameVio.TorriraButton m_Button = null;
        /// <summary>
        /// True only while the Load handler runs, so that BeforeSelect does not touch editors while
        /// the tree is being built and the first section is selected.
        /// </summary>
        private bool m_bInitializing = false;
        /// <summary>
        /// Created empty here and handed to the new-provider form by btnNew_Click.
        /// </summary>
        private System.Windows.Forms.ListBox m_ProviderList = new System.Windows.Forms.ListBox();
        /// <summary>
        /// Row in m_myListView of the active provider, or -1 when none matched; btnSetCurrent_Click
        /// uses it to turn the old row's bold font back to regular.
        /// </summary>
        private int m_ProviderIndex = -1;

        /// <summary>
        /// Root tree node; every section node is its direct child, so a section's position comes
        /// from TreeNode.Index.
        /// </summary>
        private TreeNode m_MainNode = null;
        /// <summary>
        /// Working copy of the configuration, one hidden ListView per section with Name set to the
        /// section name. Each item's Name is the field name and its subitems hold the field name,
        /// the value, the Crypted flag as text and the TYPE_DEF name, in that order. Edits, Import,
        /// Export and SaveConfig all go through this array rather than the visible list.
        /// </summary>
        private System.Windows.Forms.ListView[] m_pIniFile = null;
        /// <summary>
        /// Visible list that takes the place of the designer's ListViewParam; its rows are rebuilt
        /// every time a section is selected.
        /// </summary>
        private DrameVio.TorriraListView m_myListView = null;
        /// <summary>
        /// Section definitions; their order fixes the order of tree children and of m_pIniFile, and
        /// AfterSelect reads a position in it as a REGISTRY_PRONTO_ENUM value.
        /// </summary>
        private List<DrameVio.TorriraConfigDef.INIFilesStruct> m_iniFilesStructList = null;

        /// <summary>
        /// Passed on to every FormGlobal dialog opened from this control.
        /// </summary>
        DrameVio.TORRIRA_SERVICE_TYPE m_torriraServiceType = DrameVio.TORRIRA_SERVICE_TYPE.UNKNOWTYPE;

        /// <summary>
        /// Stores the naming and registry data only; no registry access happens until the control
        /// loads.
        /// </summary>
        public ServerConfigControl(string servBaseName,string servLongName, string servRegKey,DrameVio.TORRIRA_SERVICE_TYPE torriraSrvType)
        {
            // Must come first, because the lines below use controls that InitializeComponent
            // creates.
            InitializeComponent();
            m_SrvKeyRoot = servRegKey;
            m_ServName = servBaseName;
            m_SrvDisplayName = servLongName;
            m_torriraServiceType = torriraSrvType;

            // add header columns to list view
            ListViewInsertColumn("colName", "Name");
            ListViewInsertColumn("colValue", "Value");
            // The provider buttons are shown only while the telephony provider section is
            // selected.
            panelProntoButtons.Visible = false;
            
        }

        /// <summary>
        /// Lets the hosting form use the control's Ok and Cancel buttons as its accept and cancel
        /// buttons; their DialogResult values are set in the designer and again on Load.
        /// </summary>
        public System.Windows.Forms.Button GetAcceptButton()
        {
            return buttonOk;
        }

        public System.Windows.Forms.Button GetCancelButton()
        {
            return buttonCancel;
        }
        
        /// <summary>
        /// Appends to the list instead of replacing it, so calling this twice adds each section
        /// twice and the tree gets duplicate nodes. A null argument throws at ToArray. It has to
        /// run before the control loads.
        /// </summary>
        public void SetServerConfig(List<DrameVio.TorriraConfigDef.INIFilesStruct> inFileStructList)
        {
            if (m_iniFilesStructList == null)
            {
                m_iniFilesStructList = new List<DrameVio.TorriraConfigDef.INIFilesStruct>();
            }

            // The list is copied into m_iniFilesStructList, so later changes to the caller's list
            // do not reach the control.
            m_iniFilesStructList.AddRange(inFileStructList.ToArray());
        }

        /// <summary>
        /// Builds the whole control from m_iniFilesStructList and selects the first section. The
        /// order of the three calls matters: InitializeTreeView sets SelectedNode, which raises
        /// AfterSelect, and that handler clears m_myListView, so the list view must already exist.
        /// The working copy is built before a section node is selected so that AddStringCell finds
        /// the registry values when the first section is shown.
        /// </summary>
        private void TorriraServerConfigControl_Load(object sender, EventArgs e)
        {
            m_bInitializing = true;
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            CreateTorriraListView();
            InitializeTreeView();
            CreateBackupList();

            // With sections present, Nodes[0] is the root and its first child is selected, which
            // fills the list with the first section's fields; a root without children is selected
            // alone and the list stays empty.
            if (treeViewConfig.Nodes.Count > 0)
            {
                if (treeViewConfig.Nodes[0].Nodes.Count > 0)
                {
                    treeViewConfig.SelectedNode = treeViewConfig.Nodes[0].FirstNode;
                    treeViewConfig.SelectedNode.Expand();
                }
                else
                {
                    treeViewConfig.SelectedNode = treeViewConfig.Nodes[0];
                    treeViewConfig.SelectedNode.Expand();
                }
            }
            // From here on, BeforeSelect hides any open editor when the user changes section.
            m_bInitializing = false;
        }

        /// <summary>
        /// Refills the visible list for the section just selected. The root node has no parent and
        /// leaves the list empty. For a section node, its Index picks the definition in
        /// m_iniFilesStructList and is also cast to REGISTRY_PRONTO_ENUM, so the order of the
        /// sections has to match that enum's values.
        /// </summary>
        private void treeViewConfig_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int nPos = 0;

            // Display the registry's sub-keys in the list
            int nSubKeyCount = m_iniFilesStructList.Count;
            DrameVio.TorriraConfigDef.INIFilesStruct iniFileStruct;
            
            m_myListView.Items.Clear();
            m_labelCurrentConfig.Text = "";

            // Bold marks the selected section; BeforeSelect sets the node being left back to
            // regular.
            if (treeViewConfig.SelectedNode != null)
            {
                treeViewConfig.SelectedNode.NodeFont = new Font(treeViewConfig.Font, FontStyle.Bold);
            }

            if (e.Node.Parent != null)
            {
                nPos = e.Node.Index;
                // get tree view index

                if ((nPos >= 0) && (nPos < nSubKeyCount))
                {
                    // The enum is chosen purely by position: the section at index 0 is treated as
                    // enum value 0, the one at index 1 as value 1, and so on.
                    DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM regPosType = (DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM)nPos;
                    if (regPosType == DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_TELPROVIDER)
                    {
                        panelProntoButtons.Visible = true;
                    }
                    else
                    {
                        panelProntoButtons.Visible = false;
                    }

                    // The six values listed first leave the switch and are shown as ordinary
                    // fields by AddStringCell. The telephony provider section is filled with
                    // provider rows instead. VMAIL_AGENT, VSCRIPT_VXISIM and any value not listed
                    // only reset the column headers and leave the list empty.
                    switch (regPosType)
                    {
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.CONVERSATION_MANAGER:
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.MEDIA_SERVICE:
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.PERMANENT_STORAGE:
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.SCHEDULER:
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.RECYCLER:
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.MEDIA_MASTER:
                            break;
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_TELPROVIDER:
                            iniFileStruct = this.m_iniFilesStructList[nPos];
                            AddProvidersToCell(iniFileStruct._section, iniFileStruct);
                            return;
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.VMAIL_AGENT:
                        case DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.VSCRIPT_VXISIM:
                        default:
                            m_myListView.Columns[0].Text = "Name";
                            m_myListView.Columns[1].Text = "Data";
                            return;
                    }
                    // Reached only for the six field sections; the provider case and the default
                    // case return before this.
                    iniFileStruct = this.m_iniFilesStructList[nPos];

                    AddStringCell(iniFileStruct._section, iniFileStruct);
                } 
            }
            
        }

        /// <summary>
        /// Runs before the tree changes section. After loading, it hides every editor so none stays
        /// over a cell of a section that is about to be replaced; hiding them here does not write
        /// their contents to the working copy.
        /// </summary>
        private void treeViewConfig_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (!m_bInitializing)
            {
                if (m_txtBox != null)
                {
                    m_txtBox.Visible = false;
                }
                if (m_Button != null)
                {
                    m_Button.Visible = false;
                }
                if (m_numericUpDown != null)
                {
                    m_numericUpDown.Visible = false;
                }
                if (m_comboBox != null)
                {
                    m_comboBox.Visible = false;
                }
            }

            // Puts the outgoing node back to regular; AfterSelect then bolds the incoming one.
            if (treeViewConfig.SelectedNode != null)
            {
                treeViewConfig.SelectedNode.NodeFont = new Font(treeViewConfig.Font, FontStyle.Regular);
            }
        }

        private void InitReadFnc(RegistryKey RootKey)
        {
            m_RegRootKey = RootKey;

        }

        /// <summary>
        /// Adds a column to the designer's ListViewParam, which InitializeServiceListView hides
        /// once m_myListView takes its place.
        /// </summary>
        private void ListViewInsertColumn(string _name, string _text)
        {
            ColumnHeader _colheader = new ColumnHeader();

            _colheader.Name = _name;
            _colheader.Text = _text;

            ListViewParam.Columns.Add(_colheader);
        }

        /// <summary>
        /// ViewTextBox calls this only while m_txtBox is null, so the KeyPress and Leave handlers
        /// are attached once in practice; the box starts hidden and ViewTextBox shows it.
        /// </summary>
        private void CreateTextBox(Control _parent, Rectangle _bound)
        {
            if (m_txtBox == null)
            {
                m_txtBox = new DrameVio.TorriraTextBox();
            }
            else
            {
                m_txtBox.Text = "";
            }

            // KeyPress filters characters by field type and Leave commits the edited value.
            m_txtBox.KeyPress +=new KeyPressEventHandler(OntextBoxKeyPress);
            m_txtBox.Leave += new EventHandler(OnTextBoxLeave);

            m_txtBox.Parent = _parent;
            m_txtBox.Bounds = _bound;
            m_txtBox.Visible = false;
        }

        /// <summary>
        /// Commits the text box when focus leaves it. The section comes from the selected tree node
        /// and the field from the selected row; a row's index is also its position in DataField,
        /// because AddStringCell adds rows in DataField order. The field's TYPE_DEF is passed on so
        /// UpdateConfigValue checks the text before storing it.
        /// </summary>
        private void OnTextBoxLeave(object sender, EventArgs e)
        {
            if (m_txtBox == null) { return;}
            if (m_txtBox.Visible)
            {
                string _fieldName = string.Empty;
                int nItemIndex = 0;
                if (m_myListView.SelectedIndices.Count > 0)
                {
                    // The tree node's Index is the section's position in m_iniFilesStructList and
                    // m_pIniFile.
                    int nRegIndex = treeViewConfig.SelectedNode.Index;
                    string sSection = this.m_iniFilesStructList[nRegIndex]._section;

                    nItemIndex = m_myListView.SelectedIndices[0];
                    _fieldName = m_myListView.Items[nItemIndex].SubItems[0].Text;

                    string _value = m_txtBox.Text;
                    DrameVio.TorriraConfigDef.TYPE_DEF defType = this.m_iniFilesStructList[nRegIndex].DataField[nItemIndex].TypeDefinition;

                    // Only when the value passes its type check is the visible cell changed. For
                    // example, "-5" in a REGISTRY_DWORD field fails, so the cell and the working
                    // copy both keep their previous value.
                    if (UpdateConfigValue(sSection, _fieldName, _value, defType))
                    {
                        m_myListView.Items[nItemIndex].SubItems[1].Text = _value;
                        SetListViewFieldValueFont(nRegIndex,nItemIndex, _value);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a value in bold when it differs from the field's default and in regular type when
        /// it equals it, so changed settings stand out in the list.
        /// </summary>
        private void SetListViewFieldValueFont(int nSectionPos,int nFieldPos,string sValue)
        {
            if ((nFieldPos >= 0) && 
                (m_myListView.Items[nFieldPos].SubItems.Count > 1) &&
                (nSectionPos >= 0))
            {
                // The default is trimmed before comparing, while sValue is compared as given. For
                // a default of " 10 ", "10" is shown regular and "12" bold. A null default never
                // equals an empty value, so that case is shown bold.
                string defaulValue = this.m_iniFilesStructList[nSectionPos].DataField[nFieldPos].DefaultValue;
                if (String.IsNullOrEmpty(defaulValue) == false)
                {
                    defaulValue = defaulValue.Trim();
                }

                if (sValue == defaulValue)
                {
                    m_myListView.Items[nFieldPos].SubItems[1].Font = new Font(this.Font, FontStyle.Regular);
                }
                else
                {
                    m_myListView.Items[nFieldPos].SubItems[1].Font = new Font(this.Font, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Sorts each typed character by the field's TYPE_DEF. A character judged not allowed has
        /// _key set to 0; that is the only outcome of the checks below.
        /// </summary>
        private void OntextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            int nFieldPos = 0;
            int nSectionPos = 0;

            if (m_myListView.SelectedIndices.Count <= 0)
            {
                return;
            }

            char _key = e.KeyChar;
            // Enter is left alone and no further check is made.
            if (_key == '\r') return;

            // The row index again doubles as the DataField index within the selected section.
            nFieldPos = m_myListView.SelectedItems[0].Index;
            nSectionPos = treeViewConfig.SelectedNode.Index;

            DrameVio.TorriraConfigDef.INIFilesStruct typStruct = this.m_iniFilesStructList[nSectionPos];
            if (typStruct.DataField == null)
            {
                return;
            }
            DrameVio.TorriraConfigDef.TYPE_DEF definitionType = this.m_iniFilesStructList[nSectionPos].DataField[nFieldPos].TypeDefinition;

            switch (definitionType)
            {
                // For these two types the first BYTE_STRUCT's Mask sets, for each position, the
                // highest digit allowed there.
                case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_QWORD:
                    {
                        bool bCheckMask = false;
                        // A backspace or other control code up to 8 while one character is left
                        // ends the check at once.
                        if ((m_txtBox.Text.Length == 1) && (_key <= 8))
                        {
                            _key = (char)0;
                            return;
                        }

                        // Example: with mask "59", a '7' at position 0 counts as not allowed
                        // because '7' is above '5', while a '7' at position 1 is allowed because
                        // '7' is not above '9'.
                        string strBytesMask = this.m_iniFilesStructList[nSectionPos].DataField[nFieldPos].byteStructParam[0].Mask;
                        int nMaskLen = strBytesMask.Length;
                        int nCurPos = m_txtBox.Text.Length;
                        int nCurSelPos = m_txtBox.SelectionStart;

                        // A mask starting with '#' also allows a leading minus sign: "1" is
                        // appended to the mask, and when the text already has a '-' at index 1 the
                        // caret position is moved back by one before it indexes the mask.
                        if (strBytesMask[0] == '#')
                        {
                            strBytesMask += "1";
                            if (m_txtBox.Text.Substring(1, 1) == "-")
                            {
                                nCurSelPos--;
                            }
                            bCheckMask = true;
                        }
                        // A key counts as not allowed when it is below '0' or above the mask digit
                        // at the caret, unless it is a '-' at position 0 with a '#' mask; it also
                        // counts as not allowed when the text has reached the mask length and
                        // nothing is selected to be replaced.
                        if (((_key < '0') || (_key > strBytesMask[nCurSelPos])) &&
                            (!((_key == '-') && bCheckMask) || (m_txtBox.SelectionStart != 0)) ||
                            ((nCurPos >= nMaskLen) && (m_txtBox.SelectionLength <= 0)))
                        {
                            // Backspace (8) is exempt from the result of the test above.
                            if (_key != 8)
                            {
                                _key = (char)0;
                            }
                        }
                        break;
                    }
                case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                    {
                        // check for numeric or backspace
                        if ((_key == 8) || ((_key >= '0') && (_key <= '9')) ||
                            ((_key == '.') || (_key >= '-')))
                        {
                        }
                        else
                        {
                            _key = (char)0;
                        }
                        break;
                    }
                // Port fields allow backspace, digits and ASCII letters; anything else has _key
                // set to 0.
                case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                    {
                        if ((_key == 8) ||
                            ((_key >= '0') && (_key <= '9')) ||
                            ((_key >= 'a') && (_key <= 'z')) ||
                            ((_key >= 'A') && (_key <= 'Z')))
                        {
                        }
                        else
                        {
                            _key = (char)0;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Closes the text box editor for a row that has lost its selection, without saving: the
        /// row leaves edit mode so the scroll handler stops moving the box, and the companion "..."
        /// button is hidden along with it.
        /// </summary>
        private void HideTextBoxState(int nFieldPos)
        {
            if (m_txtBox == null) { return;}
            string _fieldName = String.Empty;
            string sValue = m_txtBox.Text;
            int nRegIndex = treeViewConfig.SelectedNode.Index;
            string sSection = this.m_iniFilesStructList[nRegIndex]._section;

            _fieldName = m_myListView.Items[nFieldPos].SubItems[0].Text;
            var item = (DrameVio.TorriraListViewItem)m_myListView.Items[nFieldPos];
            DrameVio.TorriraConfigDef.TYPE_DEF eEntryType = this.m_iniFilesStructList[nRegIndex].DataField[nFieldPos].TypeDefinition;
            // With inEditMode false, ScrollUserObject ignores this row from now on.
            item.inEditMode = false;

            m_txtBox.Visible = false;
            m_txtBox.hideForScroll = false;

            // The button is visible only for text fields that open a picker dialog.
            if ((m_Button != null) && m_Button.Visible)
            {
                m_Button.Visible = false;
                m_Button.hideForScroll = false;
            }
        }

        /// <summary>
        /// Used on the Ok and Set Current paths to commit a text box that is still open. It copies
        /// the text into the visible row and the working copy; the parameter bCrypted is not read
        /// here.
        /// </summary>
        private void UpdateTextBoxState(int nFieldPos,string sSection,string sName,bool bCrypted)
        {
            if (m_txtBox == null) { return;}
            
            if (m_txtBox.Visible)
            {
                string _value = m_txtBox.Text;
                m_myListView.Items[nFieldPos].SubItems[1].Text = _value;

                // No type is passed, so UpdateConfigValue takes its REGISTRY_NONE branch and
                // accepts any text.
                UpdateConfigValue(sSection, sName, _value);
            }
        }

        /// <summary>
        /// Stores the active provider name in the working copy so that SaveConfig writes it to the
        /// registry; UpdateConfigValue runs without a type, so the value is not checked.
        /// </summary>
        private void UpdateProviderBoxState(string sSection, string sName,string sValue, bool bCrypted)
        {
            UpdateConfigValue(sSection, sName, sValue);
        }


        /// <summary>
        /// The Leave handler is attached only when the control is first created, so reusing it does
        /// not add handlers.
        /// </summary>
        private void CreatenumericUpDown(Control _parent, Rectangle _bound)
        {
            if (m_numericUpDown == null)
            {
                m_numericUpDown = new DrameVio.TorriraNumericUpDown();
                m_numericUpDown.Leave += new EventHandler(OnNumericUpDownLeave);
            }

            m_numericUpDown.Parent = _parent;
            m_numericUpDown.Bounds = _bound;
            m_numericUpDown.Visible = false;
        }

        /// <summary>
        /// Commits the numeric editor when it loses focus. NumericUpDown already keeps the value
        /// inside the Minimum and Maximum set by ViewNumericUpDown, so the text is stored without a
        /// type check.
        /// </summary>
        private void OnNumericUpDownLeave(object sender, EventArgs e)
        {
            if (m_numericUpDown == null) { return;}
            if (m_numericUpDown.Visible && m_myListView.SelectedItems.Count > 0)
            {
                string _fieldName = string.Empty;
                int nItemIndex = 0;
                string _value = m_numericUpDown.Text;

                int nRegIndex = treeViewConfig.SelectedNode.Index;
                string sSection = this.m_iniFilesStructList[nRegIndex]._section;
                nItemIndex = m_myListView.SelectedIndices[0];
                _fieldName = m_myListView.Items[nItemIndex].SubItems[0].Text;

                m_myListView.Items[nItemIndex].SubItems[1].Text = _value;
                SetListViewFieldValueFont(nRegIndex,nItemIndex, _value);
                // The visible cell and its font are changed first; the working copy is changed
                // here, and only if the section is found in m_pIniFile.
                UpdateConfigValue(sSection, _fieldName, _value);
            }
        }

        /// <summary>
        /// Closes the numeric editor for a row that lost its selection, without saving its value.
        /// </summary>
        private void HideNumericUpDownState(int nFieldPos)
        {
            if (m_numericUpDown == null) { return;}

            ((DrameVio.TorriraListViewItem)m_myListView.Items[nFieldPos]).inEditMode = false;

            m_numericUpDown.Visible = false;
            m_numericUpDown.hideForScroll = false;
        }

        /// <summary>
        /// Commits a numeric editor still open on the Ok or Set Current path; like
        /// UpdateTextBoxState it stores the value unchecked.
        /// </summary>
        private void UpdateNumericUpDownState(int nFieldPos,string sSection,string sName,bool bCrypted)
        {
            if (m_numericUpDown == null) { return;}

            if (m_numericUpDown.Visible)
            {
                string sValue = m_numericUpDown.Text;
                m_myListView.Items[nFieldPos].SubItems[1].Text = sValue;

                UpdateConfigValue(sSection, sName, sValue);
            }
        }

        /// <summary>
        /// The 20 by 5 rectangle is only a starting size: ViewTextBox later places the button
        /// beside the text box through ViewButton and keeps this 20-pixel width.
        /// </summary>
        private void CreateButton(Control _parent)
        {
            if (m_Button == null)
            {
                m_Button = new DrameVio.TorriraButton();
            }

            m_Button.Parent = _parent;
            // The button's width of 20 is what ViewTextBox subtracts from the cell to leave room
            // for it.
            Rectangle _rect = new Rectangle(20, 10, 20, 5);

            m_Button.BackColor = buttonOk.BackColor;
            m_Button.Bounds = _rect;
            m_Button.Text = "...";
            m_Button.Click += new EventHandler(OnButtonClick);
            m_Button.Visible = false;
        }

        /// <summary>
        /// Handles the "..." button next to the text box. The button opens a dialog chosen by the
        /// field type and puts the result into m_txtBox only; the value reaches the working copy
        /// when the text box is committed, on Leave or through Ok.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            string sName, sValue;
            int nSelIndex = -1;
            int regSelIndex = -1;

            if (m_myListView.SelectedItems.Count <= 0)
            {
                return;
            }

            nSelIndex = m_myListView.SelectedItems[0].Index;
            regSelIndex = treeViewConfig.SelectedNode.Index;
            // For a section without fields there is nothing to edit, so the handler stops here.
            DrameVio.TorriraConfigDef.INIFilesStruct typStruct =this.m_iniFilesStructList[regSelIndex];
            if (typStruct.DataField == null || typStruct.DataField.Length == 0)
            {
                return;
            }
            DrameVio.TorriraConfigDef.INIFilesSectionStruct fieldStruct = typStruct.DataField[nSelIndex];

            // search for fieldname
            if (String.IsNullOrEmpty(fieldStruct.FieldName) == false)
            {
                DrameVio.TorriraConfigDef.TYPE_DEF definitionType = fieldStruct.TypeDefinition;

                // check for field type
                switch (definitionType)
                {
                    // The naming service, call result and line group cases each give the current
                    // cell text to a FormGlobal dialog and take its answer back only on OK.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                        {
                            FormGlobal frm = null;

                            sName = m_myListView.Items[nSelIndex].Name;
                            // value
                            sValue = m_myListView.Items[nSelIndex].SubItems[1].Text;

                            frm = new FormGlobal(CallaBex.TorriraBase.TORRIRA_CONTROL_ENUM.CONTROL_NAMING_SERVICE,
                                                    this.m_torriraServiceType, null);
                            frm.SetNamingSrvInfo(sValue);

                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                string _value = frm.getNamingSrvInfo();
                                // An empty answer leaves the text box unchanged, so cancelling out
                                // of the dialog's contents cannot blank the field.
                                if (_value.Length > 0)
                                {
                                    m_txtBox.Text = _value;
                                }
                            }
                            frm.Close();
                            break;
                        }
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                        {
                            FormGlobal frm = null;

                            sName = m_myListView.Items[nSelIndex].Name;
                            // value
                            sValue = m_myListView.Items[nSelIndex].SubItems[1].Text;

                            frm = new FormGlobal(CallaBex.TorriraBase.TORRIRA_CONTROL_ENUM.CONTROL_CALL_RESULT,
                                                    this.m_torriraServiceType, null);
                            frm.SetCallResultInfo(sValue);

                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                string _value = frm.getCallResultInfo();
                                if (_value.Length > 0)
                                {
                                    m_txtBox.Text = _value;
                                }
                                
                            }
                            frm.Close();
                            break;
                        }
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                        {
                            sName = m_myListView.Items[nSelIndex].Name;
                            // value
                            sValue = m_myListView.Items[nSelIndex].SubItems[1].Text;

                            FormGlobal frm = new FormGlobal(CallaBex.TorriraBase.TORRIRA_CONTROL_ENUM.CONTROL_LINE_GROUP,
                                                    this.m_torriraServiceType, null);
                            frm.SetLineGroupInfo(sValue);

                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                string _value = frm.GetNewInfo();
                                if (_value.Length > 0)
                                {
                                    m_txtBox.Text = _value;
                                }
                                
                            }
                            frm.Close();
                            break;
                        }
                    // For folders, the current text is used as the starting path only when that
                    // directory exists; otherwise the dialog opens at its own default.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                        {
                            folderBrowserDlg.ShowNewFolderButton = true;
                            string sFullPath = m_txtBox.Text;
                            if (System.IO.Directory.Exists(sFullPath))
                            {
                                folderBrowserDlg.SelectedPath = sFullPath;
                            }
                            
                            if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
                            {
                                // write to current configuration
                                m_txtBox.Text = folderBrowserDlg.SelectedPath; 
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reused like the other editors: an existing combo box only has its items cleared. The
        /// Leave handler is attached on every call, though ViewComboBox calls this only while
        /// m_comboBox is null.
        /// </summary>
        private void CreateComboBox(Control _parent, Rectangle _bound)
        {
            if (m_comboBox == null)
            {
                m_comboBox = new DrameVio.TorriraComboBox();
            }
            else
            {
                m_comboBox.Items.Clear();
            }

            m_comboBox.Parent = _parent;
            m_comboBox.Bounds = _bound;
            m_comboBox.Visible = false;
            m_comboBox.Enabled = true;
            // DropDownList limits the value to one of the listed items, so no free text has to be
            // checked.
            m_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBox.Leave += new EventHandler(OnComboBoxLeave);
        }

        /// <summary>
        /// Commits the combo box choice when it loses focus, once an item is selected. Items built
        /// by UpdateComboBoxValuesStruct look like "05 | Name"; only the number before '|' is
        /// stored, parsed back to an int to drop its leading zero. For example "05 | Line" gives
        /// "5". Items without '|' are stored as shown.
        /// </summary>
        private void OnComboBoxLeave(object sender, EventArgs e)
        {
            if (m_comboBox == null) { return;}
            if (m_comboBox.Visible && m_comboBox.SelectedIndex >= 0)
            {
                string sName = string.Empty;
                string sValue = string.Empty;
                string sSection;
                int nPos = 0;

                int nRegIndex = treeViewConfig.SelectedNode.Index;
                sSection = this.m_iniFilesStructList[nRegIndex]._section;

                nPos = m_myListView.SelectedIndices[0];
                sName = m_myListView.Items[nPos].SubItems[0].Text;

                if (m_comboBox.SelectedItem != null)
                {
                    DrameVio.TorriraListViewItem itemListView = (DrameVio.TorriraListViewItem)m_myListView.Items[nPos];
                    itemListView.inEditMode = false;

                    sValue = m_comboBox.SelectedItem.ToString();
                    // Splitting "05 | Line" on '|' gives "05 " and " Line"; the first part is
                    // trimmed to "05" and int.TryParse turns it into "5".
                    if (sValue.Contains("|"))
                    {
                        int nOut;
                        string[] items = sValue.Split(new char[] { '|' });
                        if (items.Length > 1)
                        {
                            sValue = items[0].Trim();
                            nOut = -1;

                            // Text before '|' that is not an integer is kept trimmed but otherwise
                            // unchanged.
                            if (int.TryParse(sValue.Trim(), out nOut))
                            {
                                sValue = nOut.ToString();
                            }
                        }
                        else
                        {
                            sValue = sValue.Trim();
                        }
                        itemListView.SubItems[1].Text = sValue;
                    }
                    else
                    {
                        itemListView.SubItems[1].Text = sValue;
                    }

                    SetListViewFieldValueFont(nRegIndex,nPos, sValue);
                    UpdateConfigValue(sSection, sName, sValue);
                }
            }
        }

        /// <summary>
        /// Closes the combo box for a row that lost its selection, without saving.
        /// </summary>
        private void HideComboBoxState(int nFieldPos)
        {
            if (m_comboBox == null) { return;}

            ((DrameVio.TorriraListViewItem)m_myListView.Items[nFieldPos]).inEditMode = false;

            m_comboBox.Visible = false;
            m_comboBox.hideForScroll = false;
        }

        /// <summary>
        /// Commits a combo box still open on the Ok or Set Current path, reducing "NN | Name" items
        /// to the number in the same way as OnComboBoxLeave.
        /// </summary>
        private void UpdateComboBoxState(int nFieldPos,string sSection,string sName,bool bCrypted)
        {
            if (m_comboBox == null) { return;}

            if (m_comboBox.Visible)
            {
                string sValue = m_comboBox.SelectedItem.ToString();
                if (sValue.Contains("|"))
                {
                    int nValue = 0;
                    // Only the part before the first '|' is kept; "07 | Name" becomes "7".
                    sValue = sValue.Split(new char[] { '|' })[0].Trim();
                    if (int.TryParse(sValue, out nValue))
                    {
                        sValue = nValue.ToString();
                    }
                }
                m_myListView.Items[nFieldPos].SubItems[1].Text = sValue;

                UpdateConfigValue(sSection, sName, sValue);
            }
        }

        // iniFile section list
        private void CreateBackupList()
        {
            // Builds the working copy m_pIniFile from the registry: one hidden ListView per
            // section, in the same order as m_iniFilesStructList, with one item per named field.
            string _Section;
            string _Val;
            int nSectionCount = m_iniFilesStructList.Count;

            // With no sections m_pIniFile stays null, and GetConfigValue, UpdateConfigValue,
            // SaveConfig and Export then have nothing to work on.
            if (nSectionCount <= 0)
            {
                return;
            }

            m_pIniFile = new ListView[nSectionCount];

            // create listview backup for each section
            for (int i = 0; i < this.m_pIniFile.Length; i++) 
            {
                // The section name becomes the ListView's Name, which is how every lookup below
                // finds a section.
                m_pIniFile[i] = new ListView();
                m_pIniFile[i].Name = m_iniFilesStructList[i]._section;

                // create field item to configuration backup list
                DrameVio.TorriraConfigDef.INIFilesStruct itemStruct = m_iniFilesStructList[i];
                if (itemStruct.DataField != null)
                {
                    foreach (DrameVio.TorriraConfigDef.INIFilesSectionStruct _obj in itemStruct.DataField)
                    {
                        if (_obj.FieldName != null)
                        {
                            _Section = itemStruct._section;
                            // Each field is read from HKLM, under m_SrvKeyRoot and the section,
                            // with the field's DefaultValue passed as the default argument; fields
                            // whose name is null are skipped, and a section whose DataField is
                            // null ends up as an empty list.
                            _Val = DrameVio.TorriraRegistryBase.ReadFromRegistry(Registry.LocalMachine, m_SrvKeyRoot,
                                _Section, _obj.FieldName, _obj.DefaultValue);

                            InitConfigValue(_Section, _Val, _obj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts one value read from the registry into the working copy. Encrypted values are
        /// decoded for display and editing, except REGISTRY_MULTI_SZ_CRYPT values, which are
        /// replaced by eight asterisks. SaveConfig skips items still holding that placeholder, so
        /// the stored secret is not overwritten by it.
        /// </summary>
        private void InitConfigValue(string sSection, string sValue, DrameVio.TorriraConfigDef.INIFilesSectionStruct _dataField)
        {
            System.Windows.Forms.ListView pIniFile = null;
            bool bPresent = false;

            if (m_pIniFile == null) { return;}

            // If decoding fails, the raw registry text is kept as the value.
            if (_dataField.Crypted == true)
            {
                if (_dataField.TypeDefinition != DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT)
                {
                    String sDecrypt = String.Empty;
                    if (CallaBex.TorriraCrypto.VxCrypto.DecodeString(sValue,out sDecrypt) == true)
                    {
                        sValue = sDecrypt;
                    }
                }
                else
                {
                    sValue = "********";
                }
            }

            // search file list
            for (int p = 0; p < m_pIniFile.Length; p++)
            {
                // The first section whose Name matches exactly is used.
                pIniFile = m_pIniFile[p];
                if (pIniFile != null)
                {
                    if (pIniFile.Name == sSection)
                    {
                        bPresent = true;
                        break;
                    }
                }
            }

            // search file list
            if (bPresent == true)
            {
                bool bFound = false;

                // A field name met a second time in the same section overwrites the earlier item's
                // value instead of adding a second item.
                for (int p=0;p<pIniFile.Items.Count;p++)
                {
                    if (pIniFile.Items[p].Name == _dataField.FieldName)
                    {
                        pIniFile.Items[p].SubItems[1].Text = sValue;
                        bFound = true;
                        break;
                    }
                }
                // Subitems added here, in order: value, Crypted as "True" or "False", and the
                // TYPE_DEF name, which SaveConfig reads back by position.
                if (!bFound)
                {
                    ListViewItem newItem = pIniFile.Items.Add(_dataField.FieldName);
                    newItem.UseItemStyleForSubItems = true;
                    newItem.Name = _dataField.FieldName;
                    newItem.SubItems.Add(sValue);
                    newItem.SubItems.Add(_dataField.Crypted.ToString());
                    newItem.SubItems.Add(_dataField.TypeDefinition.ToString());
                }
            }
        }

        /// <summary>
        /// Imports an INI file into the working copy. Only keys under sections that IsOurSection
        /// recognises are applied, and nothing reaches the registry until Ok runs SaveConfig.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            string sLine = string.Empty;

            // The dialog proposes a file named after the service, matching the name Export
            // suggests.
            openFileDlg.FileName = m_ServName + ".ini";
            openFileDlg.Filter = "ini files (*.ini)|*.ini|All files (*.*)|*.*";

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(openFileDlg.FileName))
                {
                    bool bIsRightSection = false;
                    string _section = string.Empty;

                    // Without section definitions no line could match, so the file is not opened.
                    if (m_iniFilesStructList.Count <= 0)
                    {
                        //There is no ini files to import.
                        return;
                    }

                    StreamReader oFile = File.OpenText(openFileDlg.FileName);

                    while (oFile.EndOfStream == false)
                    {
                        sLine = oFile.ReadLine();

                        if ((sLine != null) && (sLine.Length > 0))
                        {
                            // A line starting with '[' switches sections; lines under a section
                            // that is not recognised are skipped until the next header.
                            if (sLine[0] == '[')
                            {
                                // get section
                                _section = GetSection(sLine);

                                if (_section != null && _section != "")
                                {
                                    // IsOurSection ignores case, but UpdateConfigValue compares
                                    // section names exactly, so keys are applied only where the
                                    // header's case matches the configured section name.
                                    bIsRightSection = IsOurSection(_section);
                                }
                                else
                                {
                                    bIsRightSection = false;
                                }
                            }
                            else if (bIsRightSection)
                            {
                                // decode field value
                                string[] parsedLine = sLine.Split(new char[] { '=' });
                                // Split always returns at least one part, so a line without '='
                                // gives that line as the name and an empty value.
                                if(parsedLine.Length > 0)
                                {
                                    string Name = "";
                                    string Value = "";

                                    // The name is everything before the first '='; the rest is
                                    // joined again with '=' so values that contain '=' survive.
                                    // For example "Conn = a=b " gives Name "Conn" and Value "a=b",
                                    // each piece being trimmed.
                                    Name = parsedLine[0].Trim();
                                    // parse value to make sure any other '=' char will be included
                                    for (int nCount = 1; nCount < parsedLine.Length; nCount++)
                                    {
                                        if (Value.Length > 0)
                                        {
                                            Value += "=";
                                        }
                                        Value += parsedLine[nCount].Trim();
                                    }
                                    // No type is passed, so any text is accepted; a key that does
                                    // not match a field already in the section is not added.
                                    UpdateConfigValue(_section, Name, Value);
                                }
                            }
                        }
                    } // end while !oFile.EoF

                    // The reader is closed only after the loop completes; an exception while
                    // reading would skip this line.
                    oFile.Close();
                    treeViewConfig.CollapseAll();
                    treeViewConfig.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Passes straight to TorriraListView.AddItem; the provider rows are added with
        /// _useInversionFont set to true.
        /// </summary>
        private void AddItemToListView(DrameVio.TorriraConfigDef.INIFilesSectionStruct dataField,string _value,bool _useInversionFont = false)
        {
            this.m_myListView.AddItem(dataField, _value,_useInversionFont);
        }

        /// <summary>
        /// Returns a field's value from the working copy, or an empty string when the working copy,
        /// the section or the field is missing. The search stops at the first section with a
        /// matching name, even if it lacks the field.
        /// </summary>
        private string GetConfigValue(string sSection,string sFieldName)
        {
            ListView pIniFile = null;
            string sResult = string.Empty;

            if (m_pIniFile == null) { return sResult; }

            // search file list
            for (int p = 0; p < m_pIniFile.Length; p++)
            {
                pIniFile = m_pIniFile[p];
                if (pIniFile != null)
                {
                    // Section names are compared exactly, including case.
                    if (pIniFile.Name == sSection)
                    {
                        // search fields
                        foreach (ListViewItem itemLV in pIniFile.Items)
                        {
                            if (itemLV.Name == sFieldName)
                            {
                                sResult = itemLV.SubItems[1].Text; ;
                                return sResult; 
                            }
                        }
                        // no items found
                        break;
                    }
                }
            }

            return sResult;
        }

        /// <summary>
        /// Checks a value against eType and, if it passes, stores it in the working copy. The
        /// return is true only when the section exists and the value passes; a valid value whose
        /// field name is not in the section still returns true but changes nothing. Callers that
        /// omit eType get REGISTRY_NONE, which accepts any text.
        /// </summary>
        private bool UpdateConfigValue(string sSection, string sName, string sValue,
            DrameVio.TorriraConfigDef.TYPE_DEF eType = DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NONE)
        {
            ListView pIniFile = null;
            bool bPresent = false;
            bool bSectionUpdated = false;

            // Without a working copy nothing can be stored, so every value is reported as not
            // accepted.
            if (m_pIniFile == null) { return bSectionUpdated; }

            bPresent = false;

            // search file list
            for (int p = 0; p < m_pIniFile.Length; p++)
            {
                pIniFile = m_pIniFile[p];
                if (pIniFile != null)
                {
                    if (pIniFile.Name == sSection)
                    {
                        bPresent = true;

                        break;
                    }
                }
            }

            // search file list
            if (bPresent == true)
            {
                // Each branch only decides bSectionUpdated; the actual store happens after the
                // switch, except for REGISTRY_MULTI_SZ_CRYPT.
                switch (eType)
                {
                    // Doubles are checked with decimal.TryParse under the current culture, so
                    // "1.5" may fail where the decimal separator is a comma.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                        {
                            decimal dValue = 0;
                            if (decimal.TryParse(sValue, out dValue))
                            {
                                bSectionUpdated = true;
                            }
                            break;
                        }
                    // bool.TryParse accepts "True" or "false" in any case but not "1" or "0".
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_BOOL:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_S:
                        {
                            bool bValue = false;
                            if (bool.TryParse(sValue, out bValue))
                            {
                                bSectionUpdated = true;
                            }
                            break;
                        }
                    // Only non-negative Int32 values pass: "42" passes, while "-1" fails because
                    // -1 differs from Math.Abs(-1), which is 1. For "-2147483648" Math.Abs throws
                    // an OverflowException.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DWORD:
                        {
                            int nValue = 0;

                            if (int.TryParse(sValue, out nValue))
                            {
                                if (nValue == Math.Abs(nValue))
                                {
                                    bSectionUpdated = true;
                                }
                            }
                            break;
                        }
                    // Any value that fits an Int32 passes, negative ones included.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LONG:
                        {
                            int nValue = 0;
                            if (int.TryParse(sValue, out nValue))
                            {
                                bSectionUpdated = true;
                            }
                            break;
                        }
                    // Every type in this group, and any value not listed elsewhere, takes any text
                    // as valid.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NONE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_QWORD:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBTYPE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_SERVERNAME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBNAME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBUNAME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBPASS:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_CLSID:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_HOURNMIN:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER_S:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_C:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIMEZONE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR_INC_2:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LINES_GROUP:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ_CRYPT:
                    default:
                        {
                            // any text is valid
                            bSectionUpdated = true;
                            break;
                        }
                    // A real new secret, anything but the asterisk placeholder, is encoded and
                    // written to the registry at once once the user confirms the message. This
                    // branch leaves bSectionUpdated false, so the working copy keeps the
                    // placeholder and callers leave the visible cell unchanged. The message box
                    // uses ParentForm, so the control must sit on a form.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT:
                        if ((sValue != "********") && 
                            (MessageBox.Show((IWin32Window)this.ParentForm,"This change will be save immediatly and cannot be canceled if you press Ok.",
                            this.ParentForm.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.Cancel))
                        {
                            String sCryptValue = "";

                            CallaBex.TorriraCrypto.VxCrypto.EncodeString(sValue, out sCryptValue);
                            DrameVio.TorriraRegistryBase.WriteToRegistry(Registry.LocalMachine, m_SrvKeyRoot, sSection, sName, sCryptValue);
                        }
                        break;

                }//switch

                // Only the first item whose Name equals sName is changed.
                if (bSectionUpdated == true)
                {
                    // search fields
                    for (int j = 0; j < pIniFile.Items.Count; j++)
                    {
                        if (pIniFile.Items[j].Name == sName)
                        {
                            pIniFile.Items[j].SubItems[1].Text = sValue;
                            break;
                        }
                    }
                }
            }// end present

            return bSectionUpdated;
        }

        /// <summary>
        /// Fills the visible list with one row per field of the section, in DataField order, using
        /// the working-copy values. The other handlers rely on that order, since they use a row's
        /// index as its DataField index.
        /// </summary>
        private void AddStringCell(string sSection,DrameVio.TorriraConfigDef.INIFilesStruct iniFileStruct)
        {
            m_myListView.Columns[0].Text = "Name";
            m_myListView.Columns[1].Text = "Data";
            m_myListView.ShowItemToolTips = true;

            if (iniFileStruct._section == sSection)
            {
                m_myListView.Items.Clear();

                if (iniFileStruct.DataField == null)
                {
                    return;
                }

                // A section whose DataField is null shows an empty list.
                foreach (DrameVio.TorriraConfigDef.INIFilesSectionStruct objType in iniFileStruct.DataField)
                {
                    string sName = objType.FieldName;
                    DrameVio.TorriraConfigDef.TYPE_DEF defType = objType.TypeDefinition;
                    // Values are trimmed for display only; the working copy keeps any trailing
                    // spaces.
                    string sValue = GetConfigValue(sSection, sName);
                    // don't store extra spaces at the end
                    if (!String.IsNullOrEmpty(sValue))
                    {
                        sValue = sValue.Trim();
                    }
                    string sDefaultValue = objType.DefaultValue;
                    if (!String.IsNullOrEmpty(sDefaultValue))
                    {
                        sDefaultValue = sDefaultValue.Trim();
                    }

                    AddItemToListView(objType, sValue, false);
                }
            }
        }

        // fill list view of "Telephony" with INI file list
        private void AddProvidersToCell(string sSection,DrameVio.TorriraConfigDef.INIFilesStruct iniFileStruct)
        {
            // Fills the list for the telephony provider section with the available provider
            // configurations rather than with fields. For each field it reads the active provider
            // from the working copy, then calls the first field's fctRead to get entries of the
            // form "config | file", and adds one row per entry.
            m_myListView.Columns[1].Text = "Configuration name";
            m_myListView.Columns[0].Text = "Provider";
            m_myListView.ShowItemToolTips = true;

            if (iniFileStruct._section == sSection)
            {
                m_myListView.Items.Clear();

                if (iniFileStruct.DataField == null)
                {
                    return;
                }

                foreach (DrameVio.TorriraConfigDef.INIFilesSectionStruct objType in iniFileStruct.DataField)
                {
                    string regName = objType.FieldName;

                    // read current active provider
                    string regValue = GetConfigValue(sSection,regName);
                    // store active provider
                    if (!String.IsNullOrEmpty(regValue))
                    {
                        regValue = regValue.Trim();
                        // The field's value is taken as the active provider and shown in the
                        // status label.
                        m_activeProvider = regValue;
                        m_labelCurrentConfig.Text = "Current active configuration: " + m_activeProvider;
                    }

                    // get list of available Torrira resources installed on the machine
                    int nActive = -1;

                    List<string> rstrProvider = new List<string>();
                    // fctRead fills rstrProvider by reference; regValue goes in by reference and
                    // nActive comes back, though only the list is used below.
                    iniFileStruct.DataField[0].dynamicComboboxParam[0].fctRead(ref rstrProvider, ref regValue, out nActive);
                    
                    // An empty list leaves no rows, and m_ProviderIndex keeps its old value.
                    if (rstrProvider.Count > 0)
                    {
                        int nItems = -1;

                        foreach (string item in rstrProvider)
                        {
                            nItems++;

                            // retrieve configuration name and file path
                            string[] _items = item.Split(new char[] { '|' });
                            // Each entry must contain a '|': "Main | main.xml" gives the
                            // configuration "Main" and the file "main.xml".
                            string sConfig = _items[0].Trim();
                            string sPath = _items[1].Trim();

                            // The row whose configuration equals the active provider is remembered
                            // so that Set Current can later reset its font.
                            if (sConfig == regValue)
                            {
                                // save item number
                                m_ProviderIndex = nItems;
                            }

                            // add line item
                            DrameVio.TorriraConfigDef.INIFilesSectionStruct objSectFile = new DrameVio.TorriraConfigDef.INIFilesSectionStruct(sPath,
                                objType.TypeDefinition, objType.StructTypeParameter, regValue,objType.HintText,objType.Crypted);

                            // The file path becomes the new row's field name and the configuration
                            // name its text; btnCopy_Click and btnSetCurrent_Click read these back
                            // from the row's subitems.
                            AddItemToListView(objSectFile, sConfig,true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the "..." button at the given rectangle and shows it.
        /// </summary>
        private void ViewButton(Control oParent, Rectangle oRect)
        {
            if (m_Button != null)
            {
                m_Button.Bounds = oRect;
                m_Button.Parent = oParent;
                m_Button.Visible = true;
            }

            this.m_Button.Visible = true;
        }

        /// <summary>
        /// Shows the shared text box over a value cell, creating it on first use. When the selected
        /// row has scrolled above the list's TopItem the box is hidden instead, and hideForScroll
        /// records that it is hidden only because of scrolling. With bShowButton, the box gives up
        /// the button's width on its right.
        /// </summary>
        private void ViewTextBox(Control oParent, Rectangle oRect, string sValue, bool bShowButton,bool isPassword = false)
        {
            if (m_txtBox == null)
            {
                CreateTextBox(oParent, oRect);
            }

            // Password fields show '*' for every character; '\0' turns the mask off again for the
            // next field that reuses the box.
            if (isPassword)
            {
                m_txtBox.PasswordChar = '*';
            }
            else
            {
                m_txtBox.PasswordChar = '\0';
            }


            m_txtBox.Location = oRect.Location;
            m_txtBox.Size = oRect.Size;
            m_txtBox.Height = oRect.Size.Height;
            m_txtBox.Text = sValue;
            m_txtBox.Parent = oParent;
            // SelectedItems[0] is the single selected row, since MultiSelect is off.
            int nSelectionIndex = m_myListView.SelectedItems[0].Index;
            if (m_myListView.TopItem.Index <= nSelectionIndex)
            {
                m_txtBox.hideForScroll = false;
                m_txtBox.Visible = true;
            }
            else
            {
                if (!m_txtBox.hideForScroll)
                {
                    m_txtBox.hideForScroll = true;
                    m_txtBox.Visible = false;
                }
            }

            // Example: a cell 200 wide at x=200 with the 20-pixel button gives a text box 180 wide
            // and puts the button at x=380, one pixel higher to line up with the box.
            if (bShowButton)
            {
                if (m_Button == null)
                {
                    CreateButton(oParent);
                }
                // The button is created here if needed, so its width is known before the box is
                // narrowed.
                m_txtBox.SetBounds(oRect.Left, oRect.Top, oRect.Width - m_Button.Bounds.Width, oRect.Height);
                Rectangle _rect = new Rectangle(oRect.Left + m_txtBox.Width,
                    m_txtBox.Top - 1, m_Button.Width, m_txtBox.Height);
                ViewButton(oParent, _rect);
                if (m_txtBox.hideForScroll == true)
                {
                    m_Button.Visible = false;
                    m_Button.hideForScroll = true;
                }
                else
                {
                    m_Button.Visible = true;
                    m_Button.hideForScroll = false;
                }
            }
            else
            {
                m_txtBox.Bounds = oRect;
                if (m_Button != null)
                {
                    m_Button.Visible = false;
                    m_Button.hideForScroll = false;
                }
            }
        }

        /// <summary>
        /// Shows the shared combo box over a value cell with its items cleared; the caller fills
        /// them through UpdateComboBoxStruct or UpdateComboBoxValuesStruct. It uses the same scroll
        /// rule as ViewTextBox.
        /// </summary>
        private void ViewComboBox(Control oParent, Rectangle oRect) 
        {
            if (m_comboBox == null)
            {
                CreateComboBox(oParent, oRect);
            }
            m_comboBox.Items.Clear();
            m_comboBox.Location = oRect.Location;
            m_comboBox.Parent = oParent;
            m_comboBox.Size = oRect.Size;
            m_comboBox.Bounds = oRect;
            m_comboBox.Visible = true;

            // A row above TopItem has scrolled out of view, so the combo box hides until
            // ScrollComboBox shows it again.
            int nSelectionIndex = m_myListView.SelectedItems[0].Index;
            if (m_myListView.TopItem.Index <= nSelectionIndex)
            {
                m_comboBox.hideForScroll = false;
                m_comboBox.Visible = true;
            }
            else
            {
                if (!m_comboBox.hideForScroll)
                {
                    m_comboBox.hideForScroll = true;
                    m_comboBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Shows the numeric editor with its range taken from the first BYTE_STRUCT. Example: with
        /// MinValue 1 and MaxValue 30, "45" is replaced by 1 and "12" kept; text that is not a
        /// number gives 0, because TryParse sets its output to 0 when it fails.
        /// </summary>
        private void ViewNumericUpDown(Control oParent, Rectangle oRect, int nIncrement, string sValue,DrameVio.TorriraConfigDef.BYTE_STRUCT[] ByteValuesStruct)
        {
            // With no BYTE_STRUCT there is no range, so the editor is not shown.
            if (ByteValuesStruct.Length == 0)
            {
                return;
            }

            if (m_numericUpDown == null)
            {
                CreatenumericUpDown(oParent, oRect);
            }
            m_numericUpDown.Text = sValue;
            m_numericUpDown.Location = oRect.Location;
            m_numericUpDown.Parent = oParent;
            m_numericUpDown.Size = oRect.Size;
            m_numericUpDown.Visible = true;
            long nValue = 0;

            int minVal = ByteValuesStruct[0].MinValue;
            int maxVal = ByteValuesStruct[0].MaxValue;
            m_numericUpDown.Minimum = minVal;
            m_numericUpDown.Maximum = maxVal;
            // Only a number outside the range is moved to the minimum; the maximum is never
            // substituted.
            if (long.TryParse(sValue, out nValue))
            {
                if (nValue < minVal || nValue > maxVal)
                {
                    nValue = minVal;
                }
            }
            m_numericUpDown.Text = nValue.ToString();
            // EditSelectedUserObject passes 2 for REGISTRY_NUM2_CHAR and 1 for REGISTRY_NUM4_CHAR.
            m_numericUpDown.Increment = nIncrement;
        }

        /// <summary>
        /// Keeps the numeric editor on its cell while the list scrolls, with the same TopItem rule
        /// as ViewTextBox.
        /// </summary>
        private void ScrollNumericUpDown(Control oParent, Rectangle oRect)
        {
            if (m_numericUpDown != null)
            {
                m_numericUpDown.Location = oRect.Location;
                m_numericUpDown.Parent = oParent;
                m_numericUpDown.Size = oRect.Size;
                int nSelectionIndex = m_myListView.SelectedItems[0].Index;
                if (m_myListView.TopItem.Index <= nSelectionIndex)
                {
                    m_numericUpDown.hideForScroll = false;
                    m_numericUpDown.Visible = true;
                }
                else
                {
                    if (!m_numericUpDown.hideForScroll)
                    {
                        m_numericUpDown.hideForScroll = true;
                        m_numericUpDown.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the combo box on its cell while the list scrolls, with the same TopItem rule.
        /// </summary>
        private void ScrollComboBox(Control oParent, Rectangle oRect)
        {
            if (m_comboBox != null)
            {
                m_comboBox.Location = oRect.Location;
                m_comboBox.Parent = oParent;
                m_comboBox.Size = oRect.Size;

                int nSelectionIndex = m_myListView.SelectedItems[0].Index;
                if (m_myListView.TopItem.Index <= nSelectionIndex )
                {
                    m_comboBox.hideForScroll = false;
                    m_comboBox.Visible = true;
                }
                else
                {
                    if (!m_comboBox.hideForScroll)
                    {
                        m_comboBox.hideForScroll = true;
                        m_comboBox.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Loads plain choices from the first COMBOBOX_STRUCT and selects the one equal to
        /// defValue. Empty strings are skipped and a null entry ends the list.
        /// </summary>
        private void UpdateComboBoxStruct(string defValue, DrameVio.TorriraConfigDef.COMBOBOX_STRUCT[] comboBoxStruct)
        {
            if ((m_comboBox == null) || (comboBoxStruct == null))
            {
                return;
            }
            string sField;

            m_comboBox.Items.Clear();
            // Only comboBoxStruct[0] is read; any further entries in the array are ignored.
            for (int i = 0; i < comboBoxStruct[0].Fields.Length; i++)
            {
                if (String.IsNullOrEmpty(comboBoxStruct[0].Fields[i]) == false)
                {
                    sField = comboBoxStruct[0].Fields[i].Trim();
                    m_comboBox.AddItem(sField);

                    // SelectedIndex is set from the array index i, so it lines up with the added
                    // item only when no empty entry comes before it.
                    if (defValue == sField)
                    {
                        m_comboBox.SelectedIndex = i;
                    }
                    sField = string.Empty;
                }
                else
                {
                    // An empty string is skipped and reading goes on; only null is treated as the
                    // end of the array.
                    if (comboBoxStruct[0].Fields[i] == null)
                    {
                        // end of array
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads "value | text" choices from the first COMBOBOXVALUES_STRUCT and selects the one
        /// whose number equals defValue.
        /// </summary>
        private void UpdateComboBoxValuesStruct(string defValue, DrameVio.TorriraConfigDef.COMBOBOXVALUES_STRUCT[] comboBoxValuesStruct)
        {
            if ((m_comboBox == null) || (comboBoxValuesStruct == null))
            {
                return;
            }
            string sField;
            string sValue;

            m_comboBox.Items.Clear();
            for (int i = 0; i < comboBoxValuesStruct[0].Fields.Length; i++)
            {
                if (String.IsNullOrEmpty(comboBoxValuesStruct[0].Fields[i]) == false)
                {
                    sField = comboBoxValuesStruct[0].Fields[i].Trim();
                    sValue = comboBoxValuesStruct[0].Values[i].ToString();
                    // The number is padded to two digits: value 5 with text "Line" is shown as "05
                    // | Line".
                    m_comboBox.AddItem(String.Format("{0:00} | {1}", comboBoxValuesStruct[0].Values[i], sField));

                    // The match uses the unpadded number, so a stored "5" selects "05 | Line", and
                    // OnComboBoxLeave turns that choice back into "5".
                    if (defValue == sValue)
                    {
                        m_comboBox.SelectedIndex = i;
                    }
                    sField = string.Empty;
                }
                else
                {
                    if (comboBoxValuesStruct[0].Fields[i] == null)
                    {
                        // end of array
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A plain cast with no range check, so any position gives an enum value, named or not.
        /// </summary>
        private DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM IntToRegProntoEmun(int nValue)
        {
            return (DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM)nValue;
        }

        /// <summary>
        /// Puts the open editor back on the selected cell after a repaint or a column resize moves
        /// the cell. It also resets the status label and the provider panel for the current
        /// section. A field position outside DataField leaves valueType at REGISTRY_NONE, which
        /// matches no case.
        /// </summary>
        private void RedrawLastUserObject(int nFieldPos)
        {
            DrameVio.TorriraConfigDef.TYPE_DEF valueType = DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NONE;
            Rectangle oRect;
            string sValue;
            string sFieldName;

            if (m_myListView.SelectedIndices.Count > 0)
            {
                int nRegPos = treeViewConfig.SelectedNode.Index;
                m_labelCurrentConfig.Text = "";

                if (m_myListView.SelectedIndices.Count > 0)
                {
                    var item = (DrameVio.TorriraListViewItem)m_myListView.Items[nFieldPos];

                    // The provider panel follows the same position-to-enum rule as AfterSelect.
                    if (IntToRegProntoEmun(nRegPos) == DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_TELPROVIDER)
                    {
                        panelProntoButtons.Visible = true;
                    }
                    else
                    {
                        panelProntoButtons.Visible = false;
                    }
                    oRect = m_myListView.Items[nFieldPos].SubItems[1].Bounds;

                    //get current parameter
                    DrameVio.TorriraConfigDef.INIFilesStruct typStruct = this.m_iniFilesStructList[nRegPos];
                    if (typStruct.DataField == null)
                    {
                        return;
                    }

                    // check iniFileStruct array len for current field position
                    if ((typStruct.DataField.Length != 0) && (typStruct.DataField.Length > nFieldPos))
                    {
                        DrameVio.TorriraConfigDef.INIFilesSectionStruct dataField = typStruct.DataField[nFieldPos];
                        valueType = dataField.TypeDefinition;
                        sFieldName = dataField.HintText;
                        sValue = m_myListView.Items[nFieldPos].SubItems[1].Text;
                        m_labelCurrentConfig.Text = sFieldName + " Default value: " + dataField.DefaultValue;
                    }

                    // Types in the first group never get an inline editor, so there is nothing to
                    // move. Text types are redrawn through ViewTextBox only while the box is
                    // visible, keeping the text typed so far.
                    switch (valueType)
                    {
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_BOOL:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LONG:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_QWORD:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DWORD:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_SERVERNAME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBNAME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBUNAME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBPASS:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_HOURNMIN:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_CLSID:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIMEZONE:
                            break;

                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ:
                            {
                                if (m_txtBox.Visible)
                                {
                                    sValue = m_txtBox.Text;
                                    ViewTextBox(m_myListView, oRect, sValue, false);
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT:
                            {
                                if (m_txtBox.Visible)
                                {
                                    sValue = m_txtBox.Text;
                                    ViewTextBox(m_myListView, oRect, sValue, false, true);
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                            {
                                if (m_txtBox.Visible)
                                {
                                    sValue = m_txtBox.Text;
                                    ViewTextBox(m_myListView, oRect, sValue, true);
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                            {
                                if (m_numericUpDown.Visible)
                                {
                                    m_numericUpDown.Location = oRect.Location;
                                    m_numericUpDown.Size = oRect.Size;
                                }
                            }
                            break;
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR:
                            {
                                if (m_numericUpDown.Visible)
                                {
                                    m_numericUpDown.Location = oRect.Location;
                                    m_numericUpDown.Size = oRect.Size;
                                }
                            }
                            break;
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBTYPE:
                            {
                                if (m_comboBox.Visible)
                                {
                                    m_comboBox.Location = oRect.Location;
                                    m_comboBox.Size = oRect.Size;
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_S:
                            {
                                if (m_comboBox.Visible)
                                {
                                    m_comboBox.Location = oRect.Location;
                                    m_comboBox.Size = oRect.Size;
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_C:
                            {
                                if (m_comboBox.Visible)
                                {
                                    m_comboBox.Location = oRect.Location;
                                    m_comboBox.Size = oRect.Size;
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER_S:
                            {
                                if (m_comboBox.Visible)
                                {
                                    m_comboBox.Location = oRect.Location;
                                    m_comboBox.Size = oRect.Size;
                                }
                                break;
                            }
                    }// end switch
                }
            }
        }

        /// <summary>
        /// Moves the open editor back onto the selected row when the list repaints.
        /// </summary>
        private void ListView_Paint(object sender, EventArgs e)
        {
            // redraw/update user object
            int nFieldPos = 0;

            if (m_myListView.SelectedIndices.Count > 0)
            {
                nFieldPos = m_myListView.SelectedItems[0].Index;
                RedrawLastUserObject(nFieldPos);
            }
        }

        /// <summary>
        /// Commits whichever editor is open on the selected row, used before SaveConfig on Ok and
        /// after Set Current. In the telephony provider section the rows are providers, not fields,
        /// so the section's first field definition is used no matter which row is selected.
        /// </summary>
        private void UpdateLastUserObject()
        {
            string sValue, sName;
            int nRegSelIndex = -1;
            int nSelIndex = -1;

            if (m_myListView.SelectedItems.Count <= 0)
            {
                return;
            }

            nRegSelIndex = treeViewConfig.SelectedNode.Index;
            nSelIndex = m_myListView.SelectedItems[0].Index;

            if (this.m_iniFilesStructList.Count <= 0)
            {
                return;
            }
            if (m_iniFilesStructList[nRegSelIndex].DataField == null)
            {
                return;
            }

            string sSection = this.m_iniFilesStructList[nRegSelIndex]._section;
            DrameVio.TorriraConfigDef.INIFilesSectionStruct dataField = null;

            // The literal "TelephonyProvider" is compared with exact case.
            if (sSection == "TelephonyProvider")
            {
                dataField = m_iniFilesStructList[nRegSelIndex].DataField[0];
            }
            else
            {
                dataField = m_iniFilesStructList[nRegSelIndex].DataField[nSelIndex];
            }

            // FieldName contain FullFieldName (window registry store)
            if (String.IsNullOrEmpty(dataField.FieldName) == false)
            {
                DrameVio.TorriraConfigDef.TYPE_DEF DefinitonType = dataField.TypeDefinition;
                sName = dataField.FieldName;

                // The field type picks the editor to read: text box, numeric editor or combo box.
                // REGISTRY_TELEPHONY_PROVIDER and REGISTRY_NUM2_CHAR_INC_2 commit nothing.
                switch (DefinitonType)
                {
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LONG:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DWORD:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT:
                        UpdateTextBoxState(nSelIndex, sSection, sName,dataField.Crypted);
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER:
                        // do nothing
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR_INC_2:
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR:
                        UpdateNumericUpDownState(nSelIndex, sSection, sName,dataField.Crypted);
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBTYPE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_S:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_C:
                        UpdateComboBoxState(nSelIndex, sSection, sName,dataField.Crypted);
                        break;

                    // For the provider section the stored value is m_activeProvider, not the text
                    // of any editor.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER_S:
                        if (sSection == "TelephonyProvider")
                        {
                            UpdateProviderBoxState(sSection, sName, m_activeProvider,dataField.Crypted);
                        }
                        break;

                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Tells Import whether an INI header names one of the configured sections. Both names are
        /// upper-cased and the configured one is trimmed, so "general" matches "General " but "
        /// General" does not match "General".
        /// </summary>
        private bool IsOurSection(string sSection)
        {
            int _SectionsCounter = 0;

            if (m_iniFilesStructList.Count > 0)
            {
                _SectionsCounter = m_iniFilesStructList.Count;
                string _sSection = sSection.ToUpper();
                for (int _i = 0; _i < _SectionsCounter; _i++)
                {
                    string _sSection2 = this.m_iniFilesStructList[_i]._section;
                    _sSection2 = _sSection2.Trim();
                    _sSection2 = _sSection2.ToUpper();

                    if (_sSection == _sSection2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text between the leading '[' and the first ']', untrimmed; "[A]" gives "A",
        /// while "[]" and a line without ']' give null.
        /// </summary>
        private string GetSection(string sIniFileLine)
        {
            int nPos = sIniFileLine.IndexOf(']');
            // nPos > 1 demands at least one character between the brackets.
            if (nPos > 1)
            {
                return sIniFileLine.Substring(1, nPos - 1);
            }

            return null;
        }

        /// <summary>
        /// Sets up m_myListView to take the place of the designer's ListViewParam: same position
        /// and bounds, the designer list hidden, and two 200-pixel columns whose captions
        /// AfterSelect changes per section.
        /// </summary>
        private void InitializeServiceListView()
        {
            if (m_myListView == null) { return;}
            m_myListView.Name = "ListViewParam";
            m_myListView.View = System.Windows.Forms.View.Details;
            // Single selection makes SelectedItems[0] the one selected row throughout this
            // control; HideSelection false keeps that row highlighted while focus is in an editor.
            m_myListView.MultiSelect = false;
            m_myListView.HideSelection = false;
            m_myListView.FullRowSelect = true;
            m_myListView.GridLines = false;

            m_myListView.Location = ListViewParam.Location;
            m_myListView.Bounds = ListViewParam.Bounds;
            ListViewParam.Visible = false;

            m_myListView.LabelEdit = false;
            m_myListView.HeaderStyle = ColumnHeaderStyle.Clickable;
            m_myListView.AllowColumnReorder = false;
            m_myListView.AllowDrop = true;
            m_myListView.Items.Clear();

            ColumnHeader _colHeaderName = new ColumnHeader();
            _colHeaderName.Name = "cName";
            _colHeaderName.Text = "Name";
            _colHeaderName.TextAlign = HorizontalAlignment.Left;
            _colHeaderName.Width = 200;

            ColumnHeader _colHeaderValue = new ColumnHeader();
            _colHeaderValue.Name = "cData";
            _colHeaderValue.Text = "Data";
            _colHeaderValue.TextAlign = HorizontalAlignment.Left;
            _colHeaderValue.Width = 200;

            m_myListView.Columns.Add(_colHeaderName);
            m_myListView.Columns.Add(_colHeaderValue);
        }

        /// <summary>
        /// Handles the list's OnScrollEvent by moving the open editor along with the selected row.
        /// </summary>
        public void ListView_Scroll(object sender, EventArgs e)
        {
            int nFieldPos = 0;

            // if our listview has selection (should have)
            if (m_myListView.SelectedIndices.Count > 0)
            {
                nFieldPos = m_myListView.SelectedItems[0].Index;
                ScrollUserObject(nFieldPos);
            }
        }

        /// <summary>
        /// Repositions the editor of a row that is in edit mode, using the FieldType stored on the
        /// TorriraListViewItem. Text fields keep the "..." button if it is showing, and a field
        /// whose editor was never created is skipped.
        /// </summary>
        private void ScrollUserObject(int nFieldPos)
        {
            var oItem = (DrameVio.TorriraListViewItem)m_myListView.Items[nFieldPos];
            // Rows leave edit mode in the Hide... methods, so a closed editor is not shown again
            // by scrolling.
            if (oItem.inEditMode)
            {
                Rectangle _rect = oItem.SubItems[1].Bounds;
                DrameVio.TorriraConfigDef.TYPE_DEF eType = oItem.FieldType;

                switch (eType)
                {
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_BOOL:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_QWORD:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_SERVERNAME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBNAME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBUNAME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_HOURNMIN:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_CLSID:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIMEZONE:
                        break;
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LONG:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DWORD:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ:
                        if (m_txtBox == null)
                        {
                            break;
                        }
                        string sValue = m_txtBox.Text;
                        // The button's current visibility decides whether it is redrawn, so
                        // scrolling keeps the layout the field had when editing began.
                        if ((m_Button != null) && m_Button.Visible)
                        {
                            ViewTextBox(m_myListView, _rect, sValue, true);
                        }
                        else
                        {
                            ViewTextBox(m_myListView, _rect, sValue, false);
                        }
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT:
                        {
                            if (m_txtBox == null)
                            {
                                break;
                            }
                            sValue = m_txtBox.Text;
                            if ((m_Button != null) && m_Button.Visible)
                            {
                                ViewTextBox(m_myListView, _rect, sValue, true, true);
                            }
                            else
                            {
                                ViewTextBox(m_myListView, _rect, sValue, false, true);
                            }
                            break;
                        }
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                        if (m_txtBox == null)
                        {
                            break;
                        }

                        sValue = m_txtBox.Text;
                        if ((m_Button != null) && m_Button.Visible)
                        {
                            ViewTextBox(m_myListView, _rect, sValue, true);
                        }
                        else
                        {
                            ViewTextBox(m_myListView, _rect, sValue, false);
                        }
                        break;
                    // Numeric and combo editors are only moved and shown or hidden; their values
                    // are not touched.
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                        if (m_numericUpDown == null)
                        {
                            break;
                        }

                        ScrollNumericUpDown(m_myListView, _rect);
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBTYPE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_S:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_C:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER_S:
                        if (m_comboBox == null)
                        {
                            break;
                        }
                        ScrollComboBox(m_myListView, _rect);
                        break;

                    default:
                        // do nothing
                        break;
                } // end switch
            }
        }

        /// <summary>
        /// Creates the visible list and hooks it to this control's selection, scroll and resize
        /// handling.
        /// </summary>
        private void CreateTorriraListView()
        {
            m_myListView = new DrameVio.TorriraListView();

            // The parent is set before InitializeServiceListView copies ListViewParam's bounds, so
            // they apply in this control's coordinates.
            m_myListView.Parent = this;

            InitializeServiceListView();

            m_myListView.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)9.25, FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Selection change drives editing, scrolling moves the editor, and a column resize
            // redraws it over the moved cell.
            m_myListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(MyListViewItemSelectionChanged);
            m_myListView.OnScrollEvent += new System.Windows.Forms.ScrollEventHandler(ListView_Scroll);
            m_myListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(MyListViewColumnWidthChanged);
        }

        /// <summary>
        /// A column resize changes the value cell's bounds, so the open editor is redrawn to fit.
        /// </summary>
        private void MyListViewColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            int nReposIdx = 0;

            // if our listview has selection (should have)
            if (m_myListView.SelectedIndices.Count > 0)
            {
                nReposIdx = m_myListView.SelectedItems[0].Index;
                RedrawLastUserObject(nReposIdx);
            }
        }

        /// <summary>
        /// Closes the editor belonging to a row that has just lost its selection, chosen by the
        /// field's type in section nSectionPos. Positions outside DataField and types without an
        /// editor do nothing.
        /// </summary>
        private void HideLastUserObject(int nFieldPos,int nSectionPos)
        {
            if (m_iniFilesStructList.Count <= 0)
            {
                return;
            }

            DrameVio.TorriraConfigDef.INIFilesStruct _regStruct = m_iniFilesStructList[nSectionPos];
            if (_regStruct.DataField == null)
            {
                return;
            }

            // check iniFileStruct array len for current field position
            if ((_regStruct.DataField.Length != 0) && (_regStruct.DataField.Length > nFieldPos))
            {
                // The type groups match those in EditSelectedUserObject, so each editor that can
                // be opened has a matching close.
                switch (_regStruct.DataField[nFieldPos].TypeDefinition)
                {
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LONG:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DWORD:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIME:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT:
                        HideTextBoxState(nFieldPos);
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR:
                        HideNumericUpDownState(nFieldPos);
                        break;

                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBTYPE:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_S:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_C:
                    case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER_S:
                        HideComboBoxState(nFieldPos);
                        break;

                    default:
                        // do nothing
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the editor for a newly selected row. In the provider section it only shows the
        /// provider buttons and the active configuration. Otherwise it reads the value from the
        /// working copy, shows the field's hint and default in the status label, and picks an
        /// editor by TYPE_DEF.
        /// </summary>
        private void EditSelectedUserObject(int nFieldPos)
        {
            DrameVio.TorriraConfigDef.TYPE_DEF valueType = DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NONE;
            Rectangle _rect;
            string sValue, sName;

            if (m_myListView.SelectedIndices.Count > 0)
            {
                // get subitem
                bool bHideError = false;
                int nRegPos = treeViewConfig.SelectedNode.Index;
                string sSection = this.m_iniFilesStructList[nRegPos]._section;
                string sFieldName = m_myListView.Items[nFieldPos].SubItems[0].Text;

                // Edit properties in user control
                var item = (DrameVio.TorriraListViewItem)m_myListView.Items[nFieldPos];
                // Marks the row as in edit mode before any editor appears, which is what lets
                // ScrollUserObject move the editor.
                item.inEditMode = true;

                // The provider section works through its buttons, so no inline editor is opened
                // there.
                if (IntToRegProntoEmun(nRegPos) == DrameVio.TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_TELPROVIDER)
                {
                    bHideError = true;
                    panelProntoButtons.Visible = true;
                    if (!String.IsNullOrEmpty(m_iniFilesStructList[nRegPos].DataField[0].FieldName))
                    {
                        m_labelCurrentConfig.Text = "Current active configuration: " + m_activeProvider;
                    }
                }
                else
                {
                    bHideError = false;
                    panelProntoButtons.Visible = false;
                    m_labelCurrentConfig.Text = "";
                }

                if (bHideError)
                {
                    return;
                }

                 // set bounding and create new controls
                if (this.m_iniFilesStructList.Count > 0)
                {

                    _rect = m_myListView.Items[nFieldPos].SubItems[1].Bounds;
                    // The value comes from the working copy rather than from the visible cell,
                    // which AddStringCell trimmed.
                    sValue = GetConfigValue(sSection, sFieldName);

                    //get current parameter
                    if (m_iniFilesStructList[nRegPos].DataField == null)
                    {
                        return;
                    }
                    // check iniFileStruct array len for current field position
                    DrameVio.TorriraConfigDef.INIFilesSectionStruct dataField = m_iniFilesStructList[nRegPos].DataField[nFieldPos];

                    if (String.IsNullOrEmpty(dataField.FieldName) == false)
                    {
                        valueType = dataField.TypeDefinition;
                        sName = dataField.HintText;
                        m_labelCurrentConfig.Text = sName + " Default value: " + dataField.DefaultValue;
                    }

                    // A field with an empty FieldName leaves valueType at REGISTRY_NONE, so no
                    // editor opens. Types in the first group have no inline editor and stay
                    // read-only in the list.
                    switch (valueType)
                    {
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_BOOL:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_QWORD:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_SERVERNAME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBNAME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBUNAME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_HOURNMIN:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_CLSID:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_PROVIDER:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIMEZONE:
                            break;

                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DOUBLE:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_LONG:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DWORD:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_VXIPORT:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_SZ:
                            ViewTextBox(m_myListView, _rect, sValue, false);
                            break;

                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT:
                            {
                                ViewTextBox(m_myListView, _rect, sValue, false, true);
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_FOLDER:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TIME:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_LINEGROUP:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_NAMING:
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_CALLRESULTS:
                            ViewTextBox(m_myListView, _rect, sValue, true);
                            break;
                        // REGISTRY_NUM2_CHAR steps by 2 and REGISTRY_NUM4_CHAR by 1; both take
                        // their range from byteStructParam.
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM2_CHAR:
                            {
                                DrameVio.TorriraConfigDef.BYTE_STRUCT[] byteStructParam2 = dataField.byteStructParam;
                                int nIncrement = 2;
                                ViewNumericUpDown(m_myListView, _rect, nIncrement, sValue, byteStructParam2);
                            }
                            break;
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_NUM4_CHAR:
                            {
                                DrameVio.TorriraConfigDef.BYTE_STRUCT[] byteStructParam = dataField.byteStructParam;
                                int nIncrement = 1;
                                ViewNumericUpDown(m_myListView, _rect, nIncrement, sValue, byteStructParam);
                            }
                            break;

                        // Database types get a plain choice list; the telephony endpoint types get
                        // "value | text" choices.
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_DB_PERM_DBTYPE:
                            {
                                ViewComboBox(m_myListView, _rect);
                                // add our activity types to combobox
                                if (dataField.comboboxStructParam != null)
                                {
                                    DrameVio.TorriraConfigDef.COMBOBOX_STRUCT[] comboBoxStruct = dataField.comboboxStructParam;
                                    UpdateComboBoxStruct(sValue, comboBoxStruct);
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_S:
                            {
                                ViewComboBox(m_myListView, _rect);
                                // add telephony endpoints combobox
                                if (dataField.comboboxValuesParam != null)
                                {
                                    DrameVio.TorriraConfigDef.COMBOBOXVALUES_STRUCT[] comboBoxValuesStruct = dataField.comboboxValuesParam;
                                    UpdateComboBoxValuesStruct(sValue, comboBoxValuesStruct);
                                }
                                break;
                            }
                        case DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_TELEPHONY_ENDPOINT_C:
                            {
                                ViewComboBox(m_myListView, _rect);
                                // add telephony endpoints combobox
                                if (dataField.comboboxValuesParam != null)
                                {
                                    DrameVio.TorriraConfigDef.COMBOBOXVALUES_STRUCT[] comboBoxValuesStruct = dataField.comboboxValuesParam;
                                    UpdateComboBoxValuesStruct(sValue, comboBoxValuesStruct);
                                }
                                break;
                            }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Routes each selection change: the row being deselected has its editor closed and the row
        /// being selected gets one. The section comes from the selected tree node's Index.
        /// </summary>
        public void MyListViewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // get last selected, and did our application's data has been updated properly
            int nSubKeyCount = treeViewConfig.SelectedNode.Index;

            // A deselection only hides the editor; a value is saved through the editor's Leave
            // handler or through Ok.
            if (e.IsSelected == false)
            {
                HideLastUserObject(e.ItemIndex, nSubKeyCount);
            }
            else
            {
                EditSelectedUserObject(e.ItemIndex);
            }
        }

        /// <summary>
        /// Builds the tree: a root node for the service and one child per section in
        /// m_iniFilesStructList order, which makes a child's Index the section's position. The
        /// fonts are switched to bold while building and then back to regular for every node.
        /// </summary>
        private void InitializeTreeView()
        {
            treeViewConfig.Font = new Font(treeViewConfig.Font, System.Drawing.FontStyle.Bold);

            m_MainNode = new TreeNode();
            m_MainNode.NodeFont = treeViewConfig.Font;
            m_MainNode.Name = m_ServName;
            m_MainNode.Text = m_SrvDisplayName;
            // The root's Name is the service base name and its text the display name.
            treeViewConfig.Nodes.Add(m_MainNode);

            // AddChilNode selects the root on each call, which raises the tree's select events;
            // the Load handler has already created m_myListView for them.
            for (int nCount = 0; nCount < m_iniFilesStructList.Count; nCount++)
            {
                DrameVio.TorriraConfigDef.INIFilesStruct structObj = m_iniFilesStructList[nCount];
                AddChilNode(m_MainNode,structObj._section);
            }

            treeViewConfig.ExpandAll();
            treeViewConfig.Refresh();

            treeViewConfig.Font = new Font(treeViewConfig.Font, System.Drawing.FontStyle.Regular);
            ResetNodeFont(treeViewConfig.Nodes);
        }

        // fixing .Net tree node font size bug with: treeViewConfig.Font change
        private void ResetNodeFont(TreeNodeCollection Nodes)
        {
            // Walks every level so that each node gets the tree's current regular font.
            for(int i=0;i<Nodes.Count;i++)
            {
                Nodes[i].NodeFont = treeViewConfig.Font;
                ResetNodeFont(Nodes[i].Nodes);
            }
        }

        /// <summary>
        /// Adds a section node under parentNode, or at the top level when parentNode is null; name
        /// and text are both the section name.
        /// </summary>
        private void AddChilNode(TreeNode parentNode,string nodename)
        {
            if (parentNode != null)
            {
                // The parent is selected so the node can be added through SelectedNode; this
                // selection change raises BeforeSelect and AfterSelect.
                treeViewConfig.SelectedNode = parentNode;
                var newnode = new TreeNode();
                newnode.NodeFont = parentNode.NodeFont;
                newnode.Name = nodename;
                newnode.Text = nodename;
                newnode.ImageIndex = 0;
                treeViewConfig.SelectedNode.Nodes.Add(newnode);
            }
            else
            {
                var newnode = new TreeNode();
                newnode.NodeFont = treeViewConfig.Font;
                newnode.Name = nodename;
                newnode.Text = nodename;
                newnode.ImageIndex = 0;
                treeViewConfig.Nodes.Add(newnode);
            }
            
        }

        /// <summary>
        /// Writes every item of the working copy to HKLM under m_SrvKeyRoot, changed or not. Items
        /// marked "TRUE" for Crypted (from bool's "True", upper-cased) and not empty are encoded
        /// first; the value is replaced only when EncodeString reports success.
        /// </summary>
        private void SaveConfig()
        {
            string _Section;
            string sName, sValue,bCrypted,strDataType;

            if (m_pIniFile == null) { return; }

            // Write config to Registry
            foreach (System.Windows.Forms.ListView pIniFile in m_pIniFile)
            {
                if (pIniFile != null)
                {
                    _Section = pIniFile.Name;

                    for (int p = 0; p < pIniFile.Items.Count; p++)
                    {
                        // sub item name is field name
                        sName = pIniFile.Items[p].Name;
                        sValue = pIniFile.Items[p].SubItems[1].Text;
                        bCrypted = pIniFile.Items[p].SubItems[2].Text;
                        bCrypted = bCrypted.ToUpper();
                        strDataType = pIniFile.Items[p].SubItems[3].Text;

                        // special case for password, donot save if the value was not modified
                        if ((strDataType==DrameVio.TorriraConfigDef.TYPE_DEF.REGISTRY_MULTI_SZ_CRYPT.ToString()) &&
                            (sValue == "********"))
                        {
                            // do NOT save to registry
                        }
                        else
                        {
                            // Empty values are written as they are, without encoding.
                            if ((bCrypted == "TRUE") && (sValue != ""))
                            {
                                String sCrypted = "";
                                if (CallaBex.TorriraCrypto.VxCrypto.EncodeString(sValue, out sCrypted))
                                {
                                    sValue = sCrypted;
                                }
                            }
                            // Placeholder values of REGISTRY_MULTI_SZ_CRYPT never reach this
                            // write; those secrets were written directly by UpdateConfigValue.
                            DrameVio.TorriraRegistryBase.WriteToRegistry(Registry.LocalMachine, m_SrvKeyRoot, _Section, sName, sValue);
                        }
                    }// end inner for
                }
            }// end out for
        }

        /// <summary>
        /// Exports the working copy to an INI file as "[section]" lines followed by "name=value"
        /// lines, in m_pIniFile order. Values are written as held in the working copy, so encrypted
        /// fields appear decoded and REGISTRY_MULTI_SZ_CRYPT fields as asterisks; Import reads the
        /// same layout back.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListView pIniFile = null;
            string sName, sValue, sSection;

            if (m_pIniFile == null) { return; }

            // create new file
            // open file to export
            saveFileDlg.FileName = m_ServName + ".ini";

            saveFileDlg.Filter = "ini files (*.ini)|*.ini|All files (*.*)|*.*";

            if (saveFileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // delete file if existed
            if (File.Exists(saveFileDlg.FileName))
            {
                // The old file is deleted so that AppendText starts a new file instead of adding
                // to it.
                File.Delete(saveFileDlg.FileName);

                // return error if still existed
                if (File.Exists(saveFileDlg.FileName))
                {
                    MessageBox.Show((IWin32Window)this.ParentForm, "The application failed to delete the existing file.", this.ParentForm.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            // create config file
            StreamWriter oFile = System.IO.File.AppendText(saveFileDlg.FileName);

            // write current configuration to file
            for (int i = 0; i < this.m_pIniFile.Length; i++)
            {
                // Every section gets a header, even one without fields.
                pIniFile = m_pIniFile[i];
                if (pIniFile != null)
                {
                    sSection = pIniFile.Name;
                    // Values are written untrimmed; on Import each side of '=' is trimmed again.
                    oFile.Write("[" + sSection + "]");
                    oFile.WriteLine();

                    // field name+value
                    for (int p = 0; p < pIniFile.Items.Count; p++)
                    {
                        sName = pIniFile.Items[p].Name;
                        sValue = pIniFile.Items[p].SubItems[1].Text;
                        oFile.Write(sName + "=" + sValue);
                        oFile.WriteLine();
                    }// end inner for
                }// end if(pIniFile!=null)
            }// end outer for
            oFile.Close();
        }

        /// <summary>
        /// Cancel writes nothing. Values already written straight to the registry,
        /// REGISTRY_MULTI_SZ_CRYPT secrets and Set Current, are not undone.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.buttonCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Ok has to commit the open editor before saving, or the last edit would be missing from
        /// the working copy. Setting the parent form's DialogResult closes the dialog, so the
        /// control must be hosted on a form.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            UpdateLastUserObject();
            SaveConfig();
            // ParentForm is required here; the control has no other way to report Ok.
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Creates a new provider configuration from the name, type and file the form returns. All
        /// three must be non-empty; they are passed as ASCII bytes, so characters outside ASCII
        /// become '?'. On a status of 0, a row for the new configuration is added to the visible
        /// list.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            var form = new FormGlobal(CallaBex.TorriraBase.TORRIRA_CONTROL_ENUM.CONTROL_PROVIDER,this.m_torriraServiceType, null);

            // populate current provider list
            form.SetProviderControls4New(m_ProviderList);

            // Nothing is created unless the form returns OK.
            if (form.ShowDialog() == DialogResult.OK)
            {
                string sName = form.getProviderConfigName();
                string sType = form.getProviderConfigType();
                string sXmlFile = form.getProviderConfigPath();
                
                if ((String.IsNullOrEmpty(sName) == false) &&
                    (String.IsNullOrEmpty(sType) == false) &&
                    (String.IsNullOrEmpty(sXmlFile) == false))
                {
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    ASCIIEncoding asciiEncoding1 = new ASCIIEncoding();
                    ASCIIEncoding asciiEncoding2 = new ASCIIEncoding();

                    byte[] bName = asciiEncoding.GetBytes(sName);
                    byte[] bType = asciiEncoding1.GetBytes(sType);
                    byte[] bXmlFile = asciiEncoding2.GetBytes(sXmlFile);

                    try
                    {
                        // Exceptions from this call, and from the list update after it, end in the
                        // catch below.
                        var eStatus =(int)CallaBex.Global.TELImport.TL_CreateNewProvider(bName, bType, bXmlFile);

                        // A status of 0 counts as success; any other value is shown in the error
                        // message.
                        if (eStatus == 0)
                        {
                            // add new provider in list
                            string sSection = "TelephonyProvider";
                            foreach (DrameVio.TorriraConfigDef.INIFilesStruct iniFileStruct in this.m_iniFilesStructList)
                            {
                                if (iniFileStruct._section.ToUpper() == sSection.ToUpper())
                                {
                                    foreach (DrameVio.TorriraConfigDef.INIFilesSectionStruct objType in iniFileStruct.DataField)
                                    {
                                        string regName = objType.FieldName;
                                        if (String.IsNullOrEmpty(regName) )
                                        {
                                            continue;
                                        }
                                        regName = regName.Trim();
                                        // The new row is added only for a "ProviderName" field,
                                        // compared case-insensitively.
                                        if (regName.ToUpper() == "PROVIDERNAME")
                                        {
                                            AddItemToListView(objType, sName, true);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show((IWin32Window)this.ParentForm, "The application failed to create the new configuration. Error=" + eStatus.ToString(), this.ParentForm.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (System.Exception _e)
                    {
                        // The exception's message is appended to the error text.
                        MessageBox.Show((IWin32Window)this.ParentForm, "The application failed to create the new configuration. " + _e.Message, this.ParentForm.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected provider configuration under a new name through TL_CopyProvider,
        /// then adds a row for the copy. Nothing happens without a selected row.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            int nSelIndex = getSelectedProvider();
            if (nSelIndex < 0)
            {
                return;
            }

            // current configuration name and object's type
            string sProvider = m_myListView.Items[nSelIndex].SubItems[1].Text;
            // Column 1 is read as the provider and column 0 as the configuration name; the form
            // shows both for the copy.
            string sConfigName = m_myListView.Items[nSelIndex].SubItems[0].Text;

            // The form returns the new name and file path; both must be non-empty before the copy
            // is attempted.
            var form = new FormGlobal(CallaBex.TorriraBase.TORRIRA_CONTROL_ENUM.CONTROL_PROVIDER,this.m_torriraServiceType, null);

            // set information on form
            form.SetProviderControls4Copy(sProvider, sConfigName);

            if (form.ShowDialog() == DialogResult.OK)
            {
                string sName = form.getProviderConfigName();
                string sXmlFile = form.getProviderConfigPath();

                if ((String.IsNullOrEmpty(sName) == false) &&
                    (String.IsNullOrEmpty(sXmlFile) == false))
                {
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    ASCIIEncoding asciiEncoding2 = new ASCIIEncoding();

                    byte[] bName = asciiEncoding.GetBytes(sName);
                    byte[] bXml = asciiEncoding2.GetBytes(sXmlFile);

                    try
                    {
                        // A status of 0 counts as success, as for TL_CreateNewProvider.
                        var eStatus = (int)CallaBex.Global.TELImport.TL_CopyProvider(bName, bXml);

                        if (eStatus == 0)
                        {
                            // add new provider in list
                            string sSection = "TelephonyProvider";
                            foreach (DrameVio.TorriraConfigDef.INIFilesStruct iniFileStruct in this.m_iniFilesStructList)
                            {
                                if (iniFileStruct._section.ToUpper() == sSection.ToUpper())
                                {
                                    foreach (DrameVio.TorriraConfigDef.INIFilesSectionStruct objType in iniFileStruct.DataField)
                                    {
                                        string regName = objType.FieldName;
                                        if (String.IsNullOrEmpty(regName))
                                        {
                                            continue;
                                        }
                                        regName = regName.Trim();
                                        if (regName.ToUpper() == "PROVIDERNAME")
                                        {
                                            // The new row takes the source configuration name as
                                            // its field name and the new name as its text.
                                            DrameVio.TorriraConfigDef.INIFilesSectionStruct objSectFile = new DrameVio.TorriraConfigDef.INIFilesSectionStruct(sConfigName,
                                                objType.TypeDefinition, objType.StructTypeParameter, "",objType.HintText,objType.Crypted);
                                            AddItemToListView(objSectFile, sName, true);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show((IWin32Window)this.ParentForm, "The application failed to copy the selected configuration.", this.ParentForm.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (System.Exception _e)
                    {
                        MessageBox.Show((IWin32Window)this.ParentForm, "The application failed to copy the selected configuration." + _e.Message, this.ParentForm.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first selected row, or -1 when nothing is selected; with
        /// MultiSelect off at most one row is selected.
        /// </summary>
        private int getSelectedProvider()
        {
            int nSelIndex = -1;

            // get selected throwdrop file
            foreach (System.Windows.Forms.ListViewItem item in m_myListView.SelectedItems)
            {
                //get the index for that item
                nSelIndex = m_myListView.Items.IndexOf(item);
                break;
            }

            return nSelIndex;
        }

        /// <summary>
        /// Opens the telephony configuration dialog for the selected provider. Column 1 of the row
        /// names the provider; an empty name does nothing.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            Int32 nStatus;
            int nSelIndex = getSelectedProvider();

            if (nSelIndex < 0)
            {
                return;
            }

            string sConfigName = m_myListView.Items[nSelIndex].SubItems[1].Text;
            try
            {
                if (!String.IsNullOrEmpty(sConfigName))
                {
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    byte[] bName = asciiEncoding.GetBytes(sConfigName);
                    // The return value of TL_SetTelephonyProvider is passed on to TL_ConfigShow
                    // and TL_UnloadProvider.
                    int eStatus = CallaBex.Global.TELImport.TL_SetTelephonyProvider(bName);
                    nStatus = CallaBex.Global.TELImport.TL_ConfigShow(eStatus);

                    // A result of 0 from TL_ConfigShow is reported as a failure to show the
                    // parameters.
                    if (nStatus == 0)
                    {
                        MessageBox.Show((IWin32Window)this.ParentForm, "Failed to display the telephony parameter.", this.ParentForm.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    // The provider is unloaded after the dialog whatever TL_ConfigShow returned;
                    // an exception before this line skips the unload.
                    CallaBex.Global.TELImport.TL_UnloadProvider(eStatus);
                }
            }
            catch (System.Exception _e)
            {
                MessageBox.Show((IWin32Window)this.ParentForm, "Unable to edit the selected provider." + _e.Message, this.ParentForm.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return;
        }

        /// <summary>
        /// Makes the selected provider the active one. The registry is written at once, not on Ok,
        /// and the list, the status label and m_activeProvider are updated to match.
        /// </summary>
        private void btnSetCurrent_Click(object sender, EventArgs e)
        {
            int nSelIndex = getSelectedProvider();
            if (nSelIndex < 0)
            {
                return;
            }

            try
            {
                // Column 1 of the selected row is the provider value stored in the registry.
                string sProvider = m_myListView.Items[nSelIndex].SubItems[1].Text;

                if (String.IsNullOrEmpty(sProvider) == false)
                {
                    int nRegIndex = treeViewConfig.SelectedNode.Index;
                    string sSection = m_iniFilesStructList[nRegIndex]._section;
                    string sField = m_iniFilesStructList[nRegIndex].DataField[0].FieldName;

                    // The value goes under the section's first field name, the same field
                    // AddProvidersToCell reads the active provider from.
                    DrameVio.TorriraRegistryBase.WriteToRegistry(Registry.LocalMachine, m_SrvKeyRoot, sSection, sField, sProvider);

                    // The previously active row loses its bold font; -1 means no row was active.
                    if (m_ProviderIndex >= 0)
                    {
                        // remove font format
                        m_myListView.Items[m_ProviderIndex].SubItems[1].Font = new Font(this.Font, FontStyle.Regular);
                    }
                    // The selected row becomes the active one and is shown in bold.
                    m_ProviderIndex = m_myListView.SelectedItems[0].Index;
                    m_activeProvider = m_myListView.Items[m_myListView.SelectedItems[0].Index].SubItems[1].Text;
                    m_myListView.Items[m_myListView.SelectedItems[0].Index].SubItems[1].Font = new Font(this.Font, FontStyle.Bold);

                    // UpdateLastUserObject copies m_activeProvider into the working copy, so a
                    // later Ok writes the same value again rather than the old one.
                    UpdateLastUserObject();
                    string sMessage = "Current active configuration : ";
                    sMessage = sMessage + sProvider;
                    m_labelCurrentConfig.Text = sMessage;

                    // The message tells the user that the change needs the application to be
                    // restarted.
                    MessageBox.Show((IWin32Window)this.ParentForm, "Change provider:\n you have changed the telephony provider selection.\nThe application need to be re-started.", this.ParentForm.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception _e)
            {
                MessageBox.Show((IWin32Window)this.ParentForm, "Change provider: an occured when changing the provider." + _e.Message, this.ParentForm.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
