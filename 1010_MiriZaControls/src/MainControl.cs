/*
 * Shows the service types given to the constructor in a ListView, with each one's install state,
 * status and startup mode, and lets the user start, stop, install, delete and configure the
 * selected one. The constructor builds one ServiceInformation per type through GetServiceInfo. On
 * Load, ListInstalledService queries each TorriraWinServices object and adds one row per entry in
 * list order. A background thread then uses Invoke about every 200 ms to refresh status cells and
 * menu state on the UI thread. The flags m_bRunning and m_bInitializing are shared with that
 * thread, and row position is the only link between rows and entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CallaBex.TorriraBase;

using DrameVio;
using static DrameVio.TorriraConfigDef;

namespace MiriZa.Controls
{
    /// <summary>
    /// InitializeComponent runs first in the constructor, and the designer fields it creates are
    /// declared near the end of the class; every handler below assumes those controls exist.
    /// </summary>
    public class MainControl : UserControl
    {
        /// <summary>
        /// Raised by MainControl_Load while the list is rebuilt. While it is true,
        /// ServStatusThreadProc skips both its Invoke and its 200 ms sleep until the flag clears
        /// again.
        /// </summary>
        public bool m_bInitializing;
        /// <summary>
        /// Set true in the constructor and cleared by form closing, Exit and Leave. Both the
        /// polling loop and ServiceInformation.UpdateServicesStatus check it, so clearing it stops
        /// refreshes even before the thread has left its loop.
        /// </summary>
        public bool m_bRunning;

        /// <summary>
        /// Background poller created once by CreateServStatusThread, and only after
        /// MainControl_Load has found at least one entry.
        /// </summary>
        public Thread m_ServStatusThread;

        /// <summary>
        /// Per-service record. GetServiceInfo fills its names, paths and configuration layout;
        /// ListInstalledService refreshes install state, status and startup mode. It keeps a back
        /// reference to the owning control so its own status refresh can reach the ListView and the
        /// menus.
        /// </summary>
        public class ServiceInformation
        {
            /// <summary>
            /// Null when GetServiceInfo left m_serviceBaseName empty. The methods in this class
            /// that call into it check for null first and show the not-initialized message instead.
            /// </summary>
            public TorriraWinServices m_torriraWinService;
            /// <summary>
            /// Result of IsServiceInstalled from the latest ListInstalledService pass. It drives
            /// most enable states in UpdateMenu, and entries where it is false are skipped by the
            /// polling pass.
            /// </summary>
            public bool m_IsInstaled;
            public bool m_deleteService;
            /// <summary>
            /// Set by the second pass of ListInstalledService when the partner of a PRONTOSERVER /
            /// VOXCOTCPACONNECT pair is installed. UpdateMenu then disables every action for this
            /// entry. Entries with a service object have it reset to false at the start of each
            /// pass.
            /// </summary>
            public bool m_NAService;
            public MainControl m_ParentMain;

            public TORRIRA_SERVICE_TYPE m_torriraServiceType = TORRIRA_SERVICE_TYPE.UNKNOWTYPE;
            /// <summary>
            /// Zero-based position set by the constructor. It matches the entry's place in
            /// m_torriraServiceInfoList and its ListView row.
            /// </summary>
            public int m_Index;

            public string m_serviceTitle = string.Empty;
            /// <summary>
            /// Service name passed to every TorriraWinServices call and used as the ListViewItem
            /// key. It must differ between entries, because UpdateServicesStatus finds the row with
            /// IndexOfKey, which returns the first match.
            /// </summary>
            public string m_serviceBaseName = string.Empty;
            /// <summary>
            /// Starts as the label chosen in GetServiceInfo. For installed services it is
            /// overwritten with the display name read back from the service, and it is shown in the
            /// second column and in the progress dialog titles.
            /// </summary>
            public string m_serviceLongName = string.Empty;
            public string m_serviceRegKey = string.Empty;
            /// <summary>
            /// Configuration layout copied in GetServiceInfo from the static IniFilesStructure of
            /// the chosen class, then handed to the options dialog by ShowOptions.
            /// </summary>
            public List<INIFilesStruct> m_iniFilesStructList = new List<INIFilesStruct>();
            /// <summary>
            /// Startup mode text. UpdateMenuStartUp treats "Automatic" as automatic, empty text as
            /// unknown, and any other value as manual.
            /// </summary>
            public string m_StartUp = string.Empty;
            /// <summary>
            /// Status text shown in the third column. UpdateMenuState reacts only to "Running",
            /// "Stopped", "Paused" and "Not installed".
            /// </summary>
            public string m_Status = string.Empty;
            public string m_userName;
            public string m_password;
            public string m_defaultFilePath;
            public string m_ServiceExecutableName;

            /// <summary>
            /// Runs on the UI thread through Invoke from the polling loop. It queries the current
            /// status, finds this entry's row by its base name, and writes the text and
            /// recalculates menu state only when the cell differs. For example, a service moving
            /// from "Stopped" to "Running" changes the cell once and enables Stop; the later
            /// identical polls change nothing.
            /// </summary>
            public void UpdateServicesStatus()
            {
                // Checked first so that a refresh already queued when the control shuts down does
                // nothing.
                if (m_ParentMain.m_bRunning == false)
                {
                    return;
                }

                if (m_deleteService == true)
                {
                    return;
                }

                // An empty list means ListInstalledService has not added rows yet, so there is no
                // row to look up.
                if (m_ParentMain.ListViewService.Items.Count > 0)
                {
                    if (m_torriraWinService != null)
                    {
                        // The out call overwrites this initial value, and the row changes only
                        // when the query returns true.
                        string status = "Unknow";
                        string errMessage = string.Empty;
                        if (m_torriraWinService.GetServiceStatus(m_serviceBaseName, out status, out errMessage) == true)
                        {
                            // The key matches the item Name that ListInstalledService set from
                            // m_serviceBaseName.
                            int pos = m_ParentMain.ListViewService.Items.IndexOfKey(m_serviceBaseName);
                            ListViewItem listitem = m_ParentMain.ListViewService.Items[pos];
                            // Comparing first keeps polls that report the same status from
                            // touching the cell or the menus.
                            if (listitem.SubItems[2].Text != status)
                            {
                                listitem.SubItems[2].Text = status;
                                m_ParentMain.UpdateMenuState(status);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(m_ParentMain.ParentForm, "The torrira service object is not initialized", "Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// One entry per constructor argument, kept in the same order as the ListView rows.
        /// getSelectedService and ListInstalledService index it by row position.
        /// </summary>
        private List<ServiceInformation> m_torriraServiceInfoList = new List<ServiceInformation>();

        /// <summary>
        /// Copy of the types passed to the constructor, in the same order.
        /// </summary>
        List<TORRIRA_SERVICE_TYPE> m_torriraServiceTypeList = new List<TORRIRA_SERVICE_TYPE>();

        private delegate void ListViewDelegateHandler();
        /// <summary>
        /// Assigned on the polling thread and run on the UI thread through Control.Invoke.
        /// </summary>
        private ListViewDelegateHandler m_ListViewDelegate;

        /// <summary>
        /// Progress dialog for a start, stop or delete. It is non-null only while one is open, and
        /// an action that finds it set sends its request but opens no second dialog.
        /// </summary>
        private FormGlobal m_AnimationForm;

        /// <summary>
        /// The order of torriraSrvType fixes the row order and each m_Index. A type that
        /// GetServiceInfo does not map keeps an empty base name and gets no TorriraWinServices.
        /// </summary>
        public MainControl(List<TORRIRA_SERVICE_TYPE> torriraSrvType)
        {
            // Creates the menus, toolbar and ListView. The ListView columns are added later, in
            // MainControl_Load.
            this.InitializeComponent();

            int pos = 0;

            // Set here so the polling loop started later in Load finds it true.
            m_bRunning = true;

            foreach (TORRIRA_SERVICE_TYPE torriraServType in torriraSrvType)
            {
                m_torriraServiceTypeList.Add(torriraServType);

                ServiceInformation servInfo = GetServiceInfo(torriraServType);
                servInfo.m_Index = pos;
                pos++;

                if (string.IsNullOrEmpty(servInfo.m_serviceBaseName) == false)
                {
                    // Only entries with a base name get a service object. ListInstalledService and
                    // the action methods report the null ones with the not-initialized message.
                    servInfo.m_torriraWinService = new TorriraWinServices();
                    if (servInfo.m_torriraWinService != null)
                    {
                        // Lets TorriraWinServices push status text back into the list; see
                        // serviceStatusCallBack.
                        servInfo.m_torriraWinService.m_serviceStatusHandler = serviceStatusCallBack;
                    }
                }

                this.m_torriraServiceInfoList.Add(servInfo);
            }
        }

        /// <summary>
        /// Clears the rows, applies the view settings and adds three columns. The insert at
        /// position 0 puts the ID column first, which gives the order ID, display name, status. The
        /// status text therefore sits in SubItems[2], which both status update paths rely on.
        /// </summary>
        private void InitializeServiceListView()
        {
            if (this.ListViewService.Items.Count > 0)
            {
                this.ListViewService.Items.Clear();
            }

            this.ListViewService.Name = "TorriraServerList";
            this.ListViewService.View = System.Windows.Forms.View.Details;
            this.ListViewService.MultiSelect = false;
            this.ListViewService.HideSelection = false;
            this.ListViewService.FullRowSelect = true;
            this.ListViewService.GridLines = false;
            this.ListViewService.LabelEdit = false;
            this.ListViewService.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.ListViewService.AllowColumnReorder = false;
            this.ListViewService.AllowDrop = true;

            // Added in this order so that, after the insert below, the display name is column 1
            // and the status is column 2.
            this.AddListViewColum("cDisplayName", "Service displayed name", 200, System.Windows.Forms.HorizontalAlignment.Left);
            this.AddListViewColum("cStatus", "Status", 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.InsertListViewColum(0, "cServiceID", "", 50, System.Windows.Forms.HorizontalAlignment.Left);
        }

        /// <summary>
        /// Builds a ColumnHeader with the given key, caption, width and alignment and appends it
        /// after the existing columns.
        /// </summary>
        private void AddListViewColum(string _colName, string _colText, int _colwidth, HorizontalAlignment _textAlign)
        {
            System.Windows.Forms.ColumnHeader colTest = new System.Windows.Forms.ColumnHeader();
            colTest.Name = _colName;
            colTest.Text = _colText;
            colTest.TextAlign = _textAlign;
            colTest.Width = _colwidth;

            ListViewService.Columns.Add(colTest);
        }

        /// <summary>
        /// Same as AddListViewColum, but places the header at colPos and shifts later columns
        /// right.
        /// </summary>
        private void InsertListViewColum(int colPos, string _colName, string _colText, int _colwidth, HorizontalAlignment _textAlign)
        {
            System.Windows.Forms.ColumnHeader colTest = new System.Windows.Forms.ColumnHeader();
            colTest.Name = _colName;
            colTest.Text = _colText;
            colTest.TextAlign = _textAlign;
            colTest.Width = _colwidth;

            ListViewService.Columns.Insert(colPos, colTest);
        }

        /// <summary>
        /// Clears m_bRunning so the loop and the per-service refreshes stop, then aborts the
        /// polling thread if one was started.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_bRunning = false;
            if (m_ServStatusThread != null)
            {
                m_ServStatusThread.Abort();
            }
        }

        /// <summary>
        /// The columns must exist before ListInstalledService adds rows with two subitems.
        /// m_bInitializing stays raised around the rebuild so the polling thread does not invoke
        /// into a half-filled list. The thread itself is created only after the rows exist.
        /// </summary>
        private void MainControl_Load(object sender, EventArgs e)
        {
            InitializeServiceListView();
            m_bInitializing = true;

            Cursor = System.Windows.Forms.Cursors.WaitCursor;

            ListViewService.AllowColumnReorder = false;

            ListInstalledService();
            // The thread starts only after the rows exist. CreateServStatusThread also ignores any
            // call made once a thread is stored.
            if (this.m_torriraServiceInfoList.Count > 0)
            {
                CreateServStatusThread();
            }

            m_bInitializing = false;
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Sets the enabled and visible state of every action from the install state alone; an
        /// entry marked not available has everything turned off. UpdateMainFormForService calls
        /// UpdateMenuState right after this, and that call overrides several of these items based
        /// on the status text.
        /// </summary>
        private void UpdateMenu(ServiceInformation _ServiceInformation)
        {
            if(_ServiceInformation.m_NAService == false)
            {
                //Button enable
                toolBarStartService.Enabled = _ServiceInformation.m_IsInstaled;
                toolBarStopService.Enabled = _ServiceInformation.m_IsInstaled;
                toolbarOptions.Enabled = _ServiceInformation.m_IsInstaled;

                //service enable
                MenuServiceAddToSCM.Enabled = !_ServiceInformation.m_IsInstaled;
                MenuServiceDeleteFromSCM.Enabled = _ServiceInformation.m_IsInstaled;
                MenuServiceChangeStartUp.Enabled = _ServiceInformation.m_IsInstaled;
                MenuServiceStart.Enabled = _ServiceInformation.m_IsInstaled;
                MenuServiceStop.Enabled = _ServiceInformation.m_IsInstaled;
                MenuServiceStartupManual.Enabled = _ServiceInformation.m_IsInstaled;
                MenuServiceStartupAutomatic.Enabled = _ServiceInformation.m_IsInstaled;
                MenuServiceAddDependency.Enabled = _ServiceInformation.m_IsInstaled;

                //tools
                MenuToolsOptions.Enabled = _ServiceInformation.m_IsInstaled;
                // The separator, the menu item and the toolbar button share one condition, so they
                // appear and disappear together, only for an installed PRONTOSERVER or
                // VOXCOTCPACONNECT entry.
                MenuStripLicensesOptions.Visible = (_ServiceInformation.m_IsInstaled && (_ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.PRONTOSERVER || _ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.VOXCOTCPACONNECT));
                MenuLicensesOptions.Visible = (_ServiceInformation.m_IsInstaled && (_ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.PRONTOSERVER || _ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.VOXCOTCPACONNECT));
                toolStripButtonLicense.Visible = (_ServiceInformation.m_IsInstaled && (_ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.PRONTOSERVER || _ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.VOXCOTCPACONNECT));
            }
            else
            {
                //Button enable
                toolBarStartService.Enabled = false;
                toolBarStopService.Enabled = false;
                toolbarOptions.Enabled = false;

                //service enable
                MenuServiceAddToSCM.Enabled = false;
                MenuServiceDeleteFromSCM.Enabled = false;
                MenuServiceChangeStartUp.Enabled = false;
                MenuServiceStart.Enabled = false;
                MenuServiceStop.Enabled = false;
                MenuServiceStartupManual.Enabled = false;
                MenuServiceStartupAutomatic.Enabled = false;
                MenuServiceAddDependency.Enabled = false;

                //tools
                MenuToolsOptions.Enabled = false;
                MenuStripLicensesOptions.Visible = false;
                MenuLicensesOptions.Visible = false;
                toolStripButtonLicense.Visible = false;
            }
        }

        /// <summary>
        /// The menu and toolbar start commands share startTheService. getSelectedService selects
        /// row 0 when nothing is selected.
        /// </summary>
        private void MenuServiceStart_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();

            this.startTheService(servInfo);
        }

        private void toolBarStartService_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();

            this.startTheService(servInfo);
        }

        /// <summary>
        /// Sends the start request through TorriraWinServices, then shows a modal progress dialog
        /// for it and afterwards reports any error message the dialog collected. When
        /// StartWinServiceAsync returns false, its message is shown and no dialog opens. The status
        /// cell itself is changed later, by polling or by the status callback.
        /// </summary>
        private void startTheService(ServiceInformation _ServiceInformation)
        {
            // UNKNOWTYPE entries are rejected before any service call.
            if (_ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", _ServiceInformation.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string errMessage = string.Empty;

            if (_ServiceInformation.m_torriraWinService != null)
            {
                if (_ServiceInformation.m_torriraWinService.StartWinServiceAsync(_ServiceInformation.m_serviceBaseName, out errMessage) == false)
                {
                    MessageBox.Show(this.ParentForm, errMessage, "Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Only one progress dialog can be open at a time. If one is still referenced, the
                // request has already been sent, but no second dialog opens.
                if (this.m_AnimationForm == null)
                {
                    this.m_AnimationForm = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_ANIMATION, _ServiceInformation.m_torriraServiceType);

                    string title = string.Format("Starting the service {0}...", _ServiceInformation.m_serviceLongName);

                    this.m_AnimationForm.StartAnimation(_ServiceInformation.m_serviceBaseName, title, TORRIRA_SERVICE_COMMAND.START);

                    // ShowDialog blocks this handler until the dialog closes. The modal message
                    // loop still processes the polling thread's Invoke calls meanwhile.
                    this.m_AnimationForm.ShowDialog();

                    // Read after the dialog closes; an empty string means no error was reported.
                    errMessage = this.m_AnimationForm.GetSCMErrorMessage();
                    if (string.IsNullOrEmpty(errMessage) == false)
                    {
                        MessageBox.Show(this.ParentForm, errMessage, "Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Closing the dialog and clearing the field resets the guard above, so the
                    // next action can open a new dialog.
                    this.m_AnimationForm.Close();
                    this.m_AnimationForm = null;
                }
            }
            else
            {
                MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MenuServiceStop_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();

            this.stopTheService(servInfo);
        }

        private void toolBarStopService_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();

            this.stopTheService(servInfo);
        }

        /// <summary>
        /// Mirrors startTheService, using StopWinServiceAsync and the STOP command. The same dialog
        /// guard and the same error handling apply.
        /// </summary>
        private void stopTheService(ServiceInformation _ServiceInformation)
        {
            if (_ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", _ServiceInformation.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string errMessage = string.Empty;

            if (_ServiceInformation.m_torriraWinService != null)
            {
                if (_ServiceInformation.m_torriraWinService.StopWinServiceAsync(_ServiceInformation.m_serviceBaseName, out errMessage) == false)
                {
                    MessageBox.Show(this.ParentForm, errMessage, "Stop Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (this.m_AnimationForm == null)
                {
                    this.m_AnimationForm = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_ANIMATION, _ServiceInformation.m_torriraServiceType);

                    string title = string.Format("Stopping the service {0}...", _ServiceInformation.m_serviceLongName);

                    this.m_AnimationForm.StartAnimation(_ServiceInformation.m_serviceBaseName, title, TORRIRA_SERVICE_COMMAND.STOP);

                    this.m_AnimationForm.ShowDialog();

                    errMessage = this.m_AnimationForm.GetSCMErrorMessage();
                    if (string.IsNullOrEmpty(errMessage) == false)
                    {
                        MessageBox.Show(this.ParentForm, errMessage, "Stop Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    this.m_AnimationForm.Close();
                    this.m_AnimationForm = null;
                }
            }
            else
            {
                MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Stop Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the add-service wizard and passes it the selected entry itself, so the wizard has
        /// the entry's names and paths. Only an OK result rebuilds the list, which refreshes the
        /// install state and reselects row 0.
        /// </summary>
        private void MenuServiceAddToSCM_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            if (servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", servInfo.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            FormGlobal wizard = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_ADD_SERVICE, servInfo.m_torriraServiceType, servInfo);
            if (wizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ListInstalledService();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Sends the uninstall request, shows the REMOVE progress dialog, then rebuilds the list so
        /// the row reflects the service's new state. The rebuild runs even when the dialog reported
        /// an error. The wait cursor is restored on both the early-failure path and the normal
        /// path.
        /// </summary>
        private void MenuServiceDeleteFromSCM_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            if (servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", servInfo.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string errMessage = string.Empty;

            if (servInfo.m_torriraWinService != null)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // The wait cursor stays on through the uninstall request, the progress dialog and
                // the list rebuild.
                if (servInfo.m_torriraWinService.UnInstallServiceAsync(servInfo.m_serviceBaseName, servInfo.m_serviceLongName, out errMessage) == false)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show(this.ParentForm, errMessage, "Delete Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (this.m_AnimationForm == null)
                {
                    this.m_AnimationForm = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_ANIMATION, servInfo.m_torriraServiceType);

                    string title = string.Format("Deleting the service {0}...", servInfo.m_serviceLongName);

                    this.m_AnimationForm.StartAnimation(servInfo.m_serviceBaseName, title, TORRIRA_SERVICE_COMMAND.REMOVE);

                    this.m_AnimationForm.ShowDialog();

                    errMessage = this.m_AnimationForm.GetSCMErrorMessage();
                    if (string.IsNullOrEmpty(errMessage) == false)
                    {
                        MessageBox.Show(this.ParentForm, errMessage, "Delete Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    this.m_AnimationForm.Close();
                    this.m_AnimationForm = null;
                }
                this.ListInstalledService();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Delete Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both startup menu items reject UNKNOWTYPE first. They then pass the mode text that
        /// ChangeServStartUpType stores and UpdateMenuStartUp compares against.
        /// </summary>
        private void MenuServiceStartupAutomatic_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            if (servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", servInfo.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string startMode = "Automatic";
            ChangeServStartUpType(servInfo, startMode);
        }

        private void MenuServiceStartupManual_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            if (servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", servInfo.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string startMode = "Manual";
            ChangeServStartUpType(servInfo, startMode);
        }

        /// <summary>
        /// Applies the mode through TorriraWinServices. Only on success does it store the mode in
        /// the entry and move the check mark; on failure the stored mode and the menu stay as they
        /// were.
        /// </summary>
        private void ChangeServStartUpType(ServiceInformation _ServiceInformation, string sStartMode)
        {
            string errMess = string.Empty;

            if (_ServiceInformation.m_torriraWinService != null)
            {
                if (_ServiceInformation.m_torriraWinService.ChangeStartUpMode(_ServiceInformation.m_serviceBaseName, sStartMode, out errMess) == true)
                {
                    _ServiceInformation.m_StartUp = sStartMode;
                    UpdateMenuStartUp(_ServiceInformation.m_StartUp);
                }
                else
                {
                    MessageBox.Show(this.ParentForm, errMess, "Service start Up Mode", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Service start Up Mode", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The row index maps straight to m_torriraServiceInfoList. With no selection, the first
        /// row is selected and returned; that selection raises ItemSelectionChanged, which calls
        /// back in here. The list must hold at least one row or Items[0] throws.
        /// </summary>
        private ServiceInformation getSelectedService()
        {
            int pos = -1;
            // With MultiSelect off, at most one item is selected; the loop takes the first one and
            // stops.
            foreach (ListViewItem item in ListViewService.SelectedItems)
            {
                pos = ListViewService.Items.IndexOf(item);
                break;
            }

            if (pos == -1)
            {
                ListViewService.Items[0].Selected = true;
                pos = 0;
            }
            return (this.m_torriraServiceInfoList[pos]);
        }

        /// <summary>
        /// Options open only for installed services; double-clicking an uninstalled row does
        /// nothing.
        /// </summary>
        private void ListViewService_DoubleClick(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            if (servInfo.m_IsInstaled == true)
            {
                this.ShowOptions(servInfo);
            }
        }

        /// <summary>
        /// Unlike the double-click path, this handler and toolbarOptions_Click do not check the
        /// install state. They rely on UpdateMenu having disabled both items for uninstalled
        /// entries.
        /// </summary>
        private void MenuToolsOptions_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            this.ShowOptions(servInfo);
        }

        private void toolbarOptions_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();
            this.ShowOptions(servInfo);
        }

        /// <summary>
        /// Opens the parameters dialog for the entry's type and passes it the entry's configuration
        /// layout.
        /// </summary>
        private void ShowOptions(ServiceInformation _ServiceInformation)
        {
            if (_ServiceInformation.m_torriraServiceType == TORRIRA_SERVICE_TYPE.UNKNOWTYPE)
            {
                MessageBox.Show(this.ParentForm, "The Torrira Server name is unknow. Please verify the APP config file. ", _ServiceInformation.m_serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            FormGlobal appOptionsForm = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_SERVER_PARAMETERS, _ServiceInformation.m_torriraServiceType);
            appOptionsForm.SetLineStructInfo(_ServiceInformation.m_iniFilesStructList);
            appOptionsForm.ShowDialog();
        }

        /// <summary>
        /// Uses the selected entry only for its type, which the about dialog receives; row 0 is
        /// selected if no row is.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ServiceInformation servInfo = this.getSelectedService();

            FormGlobal appOptionsForm = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_ABOUTBOX, servInfo.m_torriraServiceType);
            appOptionsForm.ShowDialog();
        }

        /// <summary>
        /// Builds a ServiceInformation for one type, with its names, registry key, default install
        /// folder, executable name and configuration layout. A type with no case here, UNKNOWTYPE
        /// included, keeps the empty defaults, so the constructor gives it no service object.
        /// </summary>
        private ServiceInformation GetServiceInfo(TORRIRA_SERVICE_TYPE _torriraServiceType)
        {
            ServiceInformation servInfo = new ServiceInformation();
            servInfo.m_ParentMain = this;
            servInfo.m_torriraServiceType = _torriraServiceType;
            switch (servInfo.m_torriraServiceType)
            {
                case TORRIRA_SERVICE_TYPE.VOXCOBRIDGESERVER:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\TorriraBridgeServer";

                        servInfo.m_serviceLongName = "Torrira Bridge Server";
                        servInfo.m_serviceBaseName = "TorriraBridgeService1";
                        servInfo.m_serviceTitle = "Torrira Bridge Server Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\TorriraBridgeServer";
                        servInfo.m_ServiceExecutableName = "TorriraBridgeServer.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegServTorriraBridge.IniFilesStructure);
                        break;
                    }
                case TORRIRA_SERVICE_TYPE.DIRECTORYSERVER:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\DirectoryServer";

                        servInfo.m_serviceLongName = "Torrira Directory Server";
                        servInfo.m_serviceBaseName = "TorriraDirectoryServer";
                        servInfo.m_serviceTitle = "Torrira Directory Server Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\DirectoryServer";
                        servInfo.m_ServiceExecutableName = "TorriraDirectoryServer.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegServDirectory.IniFilesStructure);
                        break;
                    }
                case TORRIRA_SERVICE_TYPE.NUMBERSERVER:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\ServNoServer";

                        servInfo.m_serviceLongName = "Torrira Number Server";
                        servInfo.m_serviceBaseName = "ServNoServer";
                        servInfo.m_serviceTitle = "Torrira Number Server Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\ServNoServer";
                        servInfo.m_ServiceExecutableName = "ServNoServer.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegServNoSrv.IniFilesStructure);
                        break;
                    }
                case TORRIRA_SERVICE_TYPE.SERVNOA4SSERVER:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\ServNoA4SServer";

                        servInfo.m_serviceLongName = "Torrira A4S Number Server";
                        servInfo.m_serviceBaseName = "ServNoA4SServer";
                        servInfo.m_serviceTitle = "Torrira A4S Number Server Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\ServNoA4SServer";
                        servInfo.m_ServiceExecutableName = "ServA4SNoServer.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegServNoA4SSrv.IniFilesStructure);
                        break;
                    }
                case TORRIRA_SERVICE_TYPE.IVRMMSERVER:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\IvrmmServer";

                        servInfo.m_serviceLongName = "Torrira IVR-MM Server";
                        servInfo.m_serviceBaseName = "IvrmmServer";
                        servInfo.m_serviceTitle = "IvrMM Server Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\IvrmmServer";
                        servInfo.m_ServiceExecutableName = "TorriraDirectoryServer.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegServIVRMM.IniFilesStructure);
                        break;
                    }
                case TORRIRA_SERVICE_TYPE.PRONTOSERVER:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\ProntoServer";

                        servInfo.m_serviceLongName = "Torrira Pronto Server";
                        servInfo.m_serviceBaseName = "ProntoServer";
                        servInfo.m_serviceTitle = "Pronto Server Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\ProntoServer";
                        servInfo.m_ServiceExecutableName = "ProntoServer.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegProntoServer.IniFilesStructure);
                        break;
                    }
                case TORRIRA_SERVICE_TYPE.VOXCOTCPACONNECT:
                    {
                        servInfo.m_serviceRegKey = "SOFTWARE\\TORRIRA\\TorriraTCPAConnect";

                        servInfo.m_serviceLongName = "Torrira TCPA Connect";
                        servInfo.m_serviceBaseName = "TorriraTCPAConnect";
                        servInfo.m_serviceTitle = "Torrira TCPA Connect Config";
                        servInfo.m_defaultFilePath = "C:\\Program Files (x86)\\Torrira\\Command Center\\ProntoServer";
                        servInfo.m_ServiceExecutableName = "TorriraTCPAConnect.exe";

                        servInfo.m_iniFilesStructList.AddRange(RegProntoServer.IniFilesStructure);
                        break;
                    }
            }

            return servInfo;
        }

        /// <summary>
        /// Rebuilds the whole list in two passes and needs at least one entry. The first pass
        /// queries install state and, for installed services, startup mode, status and display
        /// name. The second marks the partner of an installed PRONTOSERVER or VOXCOTCPACONNECT as
        /// not available and adds one row per entry. It ends by selecting row 0 and updating the
        /// menus for it.
        /// </summary>
        private void ListInstalledService()
        {
            bool prontoInstalled = false;
            bool torriraTCPAConnectInstalled = false;

            // Row numbers in the ID column start at 1.
            int pos = 1;
            if (ListViewService.Items.Count > 0)
            {
                ListViewService.Items.Clear();
            }

            foreach (ServiceInformation servInfo in this.m_torriraServiceInfoList)
            {
                if (servInfo.m_torriraWinService != null)
                {
                    string errMessage = string.Empty;

                    // Cleared here so a not-available mark from an earlier pass does not survive
                    // the rebuild.
                    servInfo.m_NAService = false;

                    // Query errors are collected in errMessage but not displayed.
                    servInfo.m_IsInstaled = servInfo.m_torriraWinService.IsServiceInstalled(servInfo.m_serviceBaseName, out errMessage);
                    if (servInfo.m_IsInstaled)
                    {
                        if(servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.PRONTOSERVER)
                        {
                            prontoInstalled = true;
                        }
                        else if (servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.VOXCOTCPACONNECT)
                        {
                            torriraTCPAConnectInstalled = true;
                        }
                        // The out arguments write straight into the entry's fields, replacing the
                        // startup mode, the status and the long name set by GetServiceInfo.
                        servInfo.m_torriraWinService.GetServiceStartUpMode(servInfo.m_serviceBaseName, out servInfo.m_StartUp, out errMessage);
                        servInfo.m_torriraWinService.GetServiceStatus(servInfo.m_serviceBaseName, out servInfo.m_Status, out errMessage);
                        servInfo.m_torriraWinService.GetServiceDisplayName(servInfo.m_serviceBaseName, out servInfo.m_serviceLongName, out errMessage);
                    }
                    else
                    {
                        // This exact text makes UpdateMenuState enable only the add-to-SCM item.
                        servInfo.m_Status = "Not installed";
                    }
                }
                else
                {
                    MessageBox.Show(this.ParentForm, "The torrira service object is not initialized", "Start Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Second pass: both install flags must be known before either partner is marked. With
            // PRONTOSERVER installed and VOXCOTCPACONNECT not, the TCPA row reads "Not available"
            // and all its actions are off. If both are installed, both rows are marked.
            foreach (ServiceInformation servInfo in this.m_torriraServiceInfoList)
            {
                if(prontoInstalled && servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.VOXCOTCPACONNECT)
                {
                    servInfo.m_Status = "Not available";
                    servInfo.m_NAService = true;
                }
                else if(torriraTCPAConnectInstalled && servInfo.m_torriraServiceType == TORRIRA_SERVICE_TYPE.PRONTOSERVER)
                {
                    servInfo.m_Status = "Not available";
                    servInfo.m_NAService = true;
                }
                // Rows are added in the order of m_torriraServiceInfoList, so a row's index is
                // also the index of its ServiceInformation; getSelectedService depends on that.
                // The row text fills the ID column and is 1-based, while m_Index is 0-based.
                ListViewItem item = this.ListViewService.Items.Add(pos.ToString());
                item.Name = servInfo.m_serviceBaseName;
                item.SubItems.Add(servInfo.m_serviceLongName);
                item.SubItems.Add(servInfo.m_Status);
                pos++;
            }

            // Selecting row 0 also goes through ItemSelectionChanged. The explicit update below
            // sets the menus for entry 0 either way.
            this.ListViewService.Items[0].Selected = true;
            ServiceInformation servInfo2 = this.m_torriraServiceInfoList[0];

            this.UpdateMainFormForService(servInfo2);
        }

        /// <summary>
        /// Order matters here. UpdateMenu sets state from the install flags, UpdateMenuState then
        /// overrides items from the status text, and UpdateMenuStartUp sets the startup items last.
        /// For a not-available entry the status matches no branch in UpdateMenuState, so
        /// UpdateMenu's all-off state stands.
        /// </summary>
        private void UpdateMainFormForService(ServiceInformation _ServiceInformation)
        {
            this.UpdateMenu(_ServiceInformation);
            this.UpdateMenuState(_ServiceInformation.m_Status);
            this.UpdateMenuStartUp(_ServiceInformation.m_StartUp);
        }

        /// <summary>
        /// Maps the four known status strings to enabled states; any other text, such as "Not
        /// available", changes nothing. Example: when polling reports "Running", Stop and the
        /// startup submenu are enabled, while Start, Delete, Add and Add dependency are disabled.
        /// </summary>
        private void UpdateMenuState(string status)
        {
            if (status == "Running")
            {
                //enable
                MenuServiceStop.Enabled = true;
                toolBarStopService.Enabled = true;
                MenuServiceChangeStartUp.Enabled = true;

                //disable
                MenuServiceStart.Enabled = false;
                toolBarStartService.Enabled = false;
                MenuServiceDeleteFromSCM.Enabled = false;
                MenuServiceAddToSCM.Enabled = false;
                MenuServiceAddDependency.Enabled = false;
            }
            else if (status == "Stopped")
            {
                //enable
                toolBarStartService.Enabled = true;
                MenuServiceStart.Enabled = true;
                MenuServiceDeleteFromSCM.Enabled = true;
                MenuServiceChangeStartUp.Enabled = true;
                MenuServiceAddDependency.Enabled = true;

                //disable
                MenuServiceStop.Enabled = false;
                toolBarStopService.Enabled = false;
                MenuServiceAddToSCM.Enabled = false;
            }
            else if (status == "Paused")
            {
                //enable
                MenuServiceStop.Enabled = true;
                toolBarStopService.Enabled = true;
                toolBarStartService.Enabled = true;
                MenuServiceStart.Enabled = true;

                //disable
                MenuServiceChangeStartUp.Enabled = false;
                MenuServiceDeleteFromSCM.Enabled = false;
                MenuServiceAddToSCM.Enabled = false;
                MenuServiceAddDependency.Enabled = false;
            }
            else if (status == "Not installed")
            {
                //enable
                MenuServiceAddToSCM.Enabled = true;

                //disable
                toolBarStartService.Enabled = false;
                MenuServiceStart.Enabled = false;
                toolBarStopService.Enabled = false;
                MenuServiceStop.Enabled = false;
                MenuServiceChangeStartUp.Enabled = false;
                MenuServiceDeleteFromSCM.Enabled = false;
                MenuServiceAddDependency.Enabled = false;
            }
        }

        /// <summary>
        /// "Automatic" checks Automatic. Empty text, as left on an entry that was never found
        /// installed, disables and unchecks both items. Any other text is treated as manual. The
        /// Checked guards only skip setting a value the item already has.
        /// </summary>
        private void UpdateMenuStartUp(string startUpMode)
        {
            if (startUpMode == "Automatic")
            {
                MenuServiceStartupManual.Enabled = true;
                MenuServiceStartupAutomatic.Enabled = true;
                if (MenuServiceStartupAutomatic.Checked == false)
                {
                    MenuServiceStartupAutomatic.Checked = true;
                }
                if (MenuServiceStartupManual.Checked == true)
                {
                    MenuServiceStartupManual.Checked = false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(startUpMode))
                {
                    MenuServiceStartupManual.Enabled = false;
                    MenuServiceStartupManual.Checked = false;
                    MenuServiceStartupAutomatic.Enabled = false;
                    MenuServiceStartupAutomatic.Checked = false;
                }
                else
                {
                    MenuServiceStartupManual.Enabled = true;
                    MenuServiceStartupAutomatic.Enabled = true;
                    if (MenuServiceStartupAutomatic.Checked == true)
                    {
                        MenuServiceStartupAutomatic.Checked = false;
                    }
                    if (MenuServiceStartupManual.Checked == false)
                    {
                        MenuServiceStartupManual.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Target of the polling delegate, run on the UI thread. Only installed entries are
        /// refreshed, so uninstalled rows keep their "Not installed" text.
        /// </summary>
        private void UpdateServicesStatus()
        {
            foreach (ServiceInformation servInfo in this.m_torriraServiceInfoList)
            {
                if (servInfo.m_IsInstaled == false)
                    continue;
                servInfo.UpdateServicesStatus();
            }
        }

        /// <summary>
        /// Creates the poller only once; later calls find the stored thread and return. It is a
        /// foreground thread, so the process cannot exit until m_bRunning goes false and the loop
        /// ends.
        /// </summary>
        private void CreateServStatusThread()
        {
            if (this.m_ServStatusThread == null)
            {
                ThreadStart _threadStart = new ThreadStart(ServStatusThreadProc);
                this.m_ServStatusThread = new Thread(_threadStart);
                this.m_ServStatusThread.Start();
            }
        }

        /// <summary>
        /// Runs on the background thread. On each pass, unless the list is being rebuilt, it uses
        /// Invoke to run UpdateServicesStatus on the UI thread, waits for it, then sleeps 200 ms.
        /// An exception from Invoke, such as one raised once the control's handle is gone, is
        /// caught, and the loop continues until m_bRunning goes false.
        /// </summary>
        private void ServStatusThreadProc()
        {
            string errorMessage = string.Empty;
            // += on a null field simply assigns, so the delegate holds UpdateServicesStatus as its
            // single target.
            this.m_ListViewDelegate += new ListViewDelegateHandler(this.UpdateServicesStatus);

            while (this.m_bRunning == true)
            {
                if (this.m_bInitializing == false)
                {
                    try
                    {
                        if (this.m_ListViewDelegate != null)
                        {
                            this.Invoke(this.m_ListViewDelegate);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        errorMessage = ex.Message;
                    }

                    // Checked again so that shutdown does not wait through one more sleep.
                    if (this.m_bRunning == true)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }
            }

            if (this.m_bRunning == false && this.m_ListViewDelegate != null)
            {
                this.m_ListViewDelegate = new ListViewDelegateHandler(this.UpdateServicesStatus);
            }
        }

        /// <summary>
        /// Sets the two startup check marks from the mode text the same way UpdateMenuStartUp does.
        /// Unlike UpdateMenuStartUp, it leaves their enabled state alone, does nothing once
        /// m_bRunning is false, and shows any exception under the given title.
        /// </summary>
        private void UpdateServiceStartUpMode(string startUpMode, string _serviceTitle)
        {
            if (this.m_bRunning == false)
                return;

            try
            {
                if (startUpMode == "Automatic")
                {
                    if (!this.MenuServiceStartupAutomatic.Checked)
                    {
                        this.MenuServiceStartupAutomatic.Checked = true;
                    }
                    if (this.MenuServiceStartupManual.Checked)
                    {
                        this.MenuServiceStartupManual.Checked = false;
                    }
                }
                else
                {
                    if (this.MenuServiceStartupAutomatic.Checked)
                    {
                        this.MenuServiceStartupAutomatic.Checked = false;
                    }
                    if (!this.MenuServiceStartupManual.Checked)
                    {
                        this.MenuServiceStartupManual.Checked = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string sMess = ex.Message;

                MessageBox.Show(this.ParentForm, "The application was unable to get the service StartUp mode. " + sMess, _serviceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stops polling first, then closes the host form with Cancel as its result. When the
        /// control has no parent form, only the flag changes.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.m_bRunning = false;
            if (this.ParentForm != null)
            {
                this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.ParentForm.Close();
            }
        }

        /// <summary>
        /// Leave fires when focus moves out of this control, and clearing m_bRunning here ends the
        /// polling loop.
        /// </summary>
        private void MainControl_Leave(object sender, EventArgs e)
        {
            this.m_bRunning = false;
        }

        #region "Delegate function"

        /// <summary>
        /// Handler passed to each TorriraWinServices in the constructor.
        /// </summary>
        private void serviceStatusCallBack(string servStatus)
        {
            // Compares the status cell of row 0 with the reported text and updates the cell and
            // the menus only when it changes.
            ListViewItem item = this.ListViewService.Items[0];
            if (item.SubItems[2].Text != servStatus)
            {
                item.SubItems[2].Text = servStatus;
                UpdateMenuState(servStatus);
            }
        }

        #endregion

        //Not in use
        private void MenuServiceAddDependency_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The event fires for both deselection and selection. Only the selection event updates the
        /// menus, so switching rows recalculates state once, for the new row.
        /// </summary>
        private void ListViewService_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                var servInfo = this.getSelectedService();

                if (servInfo != null)
                {
                    this.UpdateMainFormForService(servInfo);
                }
            }
        }

        private void MenuLicensesOptions_Click(object sender, EventArgs e)
        {
            this.ShowProntoLicense();
        }

        private void toolStripButtonLicense_Click(object sender, EventArgs e)
        {
            this.ShowProntoLicense();
        }

        /// <summary>
        /// Opens the licence dialog for the selected entry's type. The items that call it are
        /// visible only for an installed PRONTOSERVER or VOXCOTCPACONNECT entry.
        /// </summary>
        private void ShowProntoLicense()
        {
            ServiceInformation servInfo = this.getSelectedService();
            if (servInfo == null)
            {
                return;
            }

            FormGlobal appOptionsForm = new FormGlobal(TORRIRA_CONTROL_ENUM.CONTROL_TORRIRA_LICENSE, servInfo.m_torriraServiceType);
            appOptionsForm.ShowDialog();
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer container released in Dispose; the controls declared below are created in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceStart;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceStop;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceAddToSCM;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceDeleteFromSCM;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceChangeStartUp;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceStartupAutomatic;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceStartupManual;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ListView ListViewService;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolBarStartService;
        private System.Windows.Forms.ToolStripButton toolBarStopService;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolbarOptions;
        private System.Windows.Forms.ToolStripMenuItem MenuServiceAddDependency;
        private System.Windows.Forms.ToolStripSeparator MenuStripLicensesOptions;
        private System.Windows.Forms.ToolStripMenuItem MenuLicensesOptions;
        private System.Windows.Forms.ToolStripButton toolStripButtonLicense;

        /// <summary>
        /// Releases the designer container before the base class disposes the control and its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the menus, toolbar, status strip and ListView, loads their images
        /// from the resource file, and wires the click, selection, double-click, Load and Leave
        /// handlers. MenuLicensesOptions and the licence button start hidden until UpdateMenu shows
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceStart = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceStop = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceAddToSCM = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceDeleteFromSCM = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceChangeStartUp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceStartupAutomatic = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceStartupManual = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuServiceAddDependency = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStripLicensesOptions = new System.Windows.Forms.ToolStripSeparator();
            this.MenuLicensesOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ListViewService = new System.Windows.Forms.ListView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolBarStartService = new System.Windows.Forms.ToolStripButton();
            this.toolBarStopService = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLicense = new System.Windows.Forms.ToolStripButton();
            this.mainMenuStrip.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.Location = new System.Drawing.Point(0, 310);
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusStrip.Size = new System.Drawing.Size(579, 22);
            this.mainStatusStrip.TabIndex = 12;
            this.mainStatusStrip.Text = "statusStrip1";
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.serviceToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(579, 24);
            this.mainMenuStrip.TabIndex = 11;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // serviceToolStripMenuItem
            // 
            this.serviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuServiceStart,
            this.MenuServiceStop,
            this.MenuServiceAddToSCM,
            this.MenuServiceDeleteFromSCM,
            this.MenuServiceChangeStartUp,
            this.MenuServiceAddDependency});
            this.serviceToolStripMenuItem.Name = "serviceToolStripMenuItem";
            this.serviceToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.serviceToolStripMenuItem.Text = "Service";
            // 
            // MenuServiceStart
            // 
            this.MenuServiceStart.Image = ((System.Drawing.Image)(resources.GetObject("MenuServiceStart.Image")));
            this.MenuServiceStart.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MenuServiceStart.Name = "MenuServiceStart";
            this.MenuServiceStart.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.MenuServiceStart.Size = new System.Drawing.Size(319, 22);
            this.MenuServiceStart.Text = "Start";
            this.MenuServiceStart.Click += new System.EventHandler(this.MenuServiceStart_Click);
            // 
            // MenuServiceStop
            // 
            this.MenuServiceStop.Image = ((System.Drawing.Image)(resources.GetObject("MenuServiceStop.Image")));
            this.MenuServiceStop.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MenuServiceStop.Name = "MenuServiceStop";
            this.MenuServiceStop.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.MenuServiceStop.Size = new System.Drawing.Size(319, 22);
            this.MenuServiceStop.Text = "Stop";
            this.MenuServiceStop.Click += new System.EventHandler(this.MenuServiceStop_Click);
            // 
            // MenuServiceAddToSCM
            // 
            this.MenuServiceAddToSCM.Image = ((System.Drawing.Image)(resources.GetObject("MenuServiceAddToSCM.Image")));
            this.MenuServiceAddToSCM.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MenuServiceAddToSCM.Name = "MenuServiceAddToSCM";
            this.MenuServiceAddToSCM.Size = new System.Drawing.Size(319, 22);
            this.MenuServiceAddToSCM.Text = "Add Service to Control Manager database";
            this.MenuServiceAddToSCM.Click += new System.EventHandler(this.MenuServiceAddToSCM_Click);
            // 
            // MenuServiceDeleteFromSCM
            // 
            this.MenuServiceDeleteFromSCM.Name = "MenuServiceDeleteFromSCM";
            this.MenuServiceDeleteFromSCM.Size = new System.Drawing.Size(319, 22);
            this.MenuServiceDeleteFromSCM.Text = "Delete Service from Control Manager database";
            this.MenuServiceDeleteFromSCM.Click += new System.EventHandler(this.MenuServiceDeleteFromSCM_Click);
            // 
            // MenuServiceChangeStartUp
            // 
            this.MenuServiceChangeStartUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuServiceStartupAutomatic,
            this.MenuServiceStartupManual});
            this.MenuServiceChangeStartUp.Name = "MenuServiceChangeStartUp";
            this.MenuServiceChangeStartUp.Size = new System.Drawing.Size(319, 22);
            this.MenuServiceChangeStartUp.Text = "Change service startup";
            // 
            // MenuServiceStartupAutomatic
            // 
            this.MenuServiceStartupAutomatic.Name = "MenuServiceStartupAutomatic";
            this.MenuServiceStartupAutomatic.Size = new System.Drawing.Size(130, 22);
            this.MenuServiceStartupAutomatic.Text = "Automatic";
            this.MenuServiceStartupAutomatic.Click += new System.EventHandler(this.MenuServiceStartupAutomatic_Click);
            // 
            // MenuServiceStartupManual
            // 
            this.MenuServiceStartupManual.Name = "MenuServiceStartupManual";
            this.MenuServiceStartupManual.Size = new System.Drawing.Size(130, 22);
            this.MenuServiceStartupManual.Text = "Manual";
            this.MenuServiceStartupManual.Click += new System.EventHandler(this.MenuServiceStartupManual_Click);
            // 
            // MenuServiceAddDependency
            // 
            this.MenuServiceAddDependency.Name = "MenuServiceAddDependency";
            this.MenuServiceAddDependency.Size = new System.Drawing.Size(319, 22);
            this.MenuServiceAddDependency.Text = "Add dependency";
            this.MenuServiceAddDependency.Click += new System.EventHandler(this.MenuServiceAddDependency_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuToolsOptions,
            this.MenuStripLicensesOptions,
            this.MenuLicensesOptions});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // MenuToolsOptions
            // 
            this.MenuToolsOptions.Image = ((System.Drawing.Image)(resources.GetObject("MenuToolsOptions.Image")));
            this.MenuToolsOptions.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MenuToolsOptions.Name = "MenuToolsOptions";
            this.MenuToolsOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.O)));
            this.MenuToolsOptions.Size = new System.Drawing.Size(157, 22);
            this.MenuToolsOptions.Text = "Options";
            this.MenuToolsOptions.Click += new System.EventHandler(this.MenuToolsOptions_Click);
            // 
            // MenuStripLicensesOptions
            // 
            this.MenuStripLicensesOptions.Name = "MenuStripLicensesOptions";
            this.MenuStripLicensesOptions.Size = new System.Drawing.Size(154, 6);
            // 
            // MenuLicensesOptions
            // 
            this.MenuLicensesOptions.Image = ((System.Drawing.Image)(resources.GetObject("MenuLicensesOptions.Image")));
            this.MenuLicensesOptions.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MenuLicensesOptions.Name = "MenuLicensesOptions";
            this.MenuLicensesOptions.Size = new System.Drawing.Size(157, 22);
            this.MenuLicensesOptions.Text = "Pronto Licenses";
            this.MenuLicensesOptions.Visible = false;
            this.MenuLicensesOptions.Click += new System.EventHandler(this.MenuLicensesOptions_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem.Image")));
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F1)));
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // ListViewService
            // 
            this.ListViewService.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListViewService.FullRowSelect = true;
            this.ListViewService.GridLines = true;
            this.ListViewService.Location = new System.Drawing.Point(7, 55);
            this.ListViewService.MultiSelect = false;
            this.ListViewService.Name = "ListViewService";
            this.ListViewService.Size = new System.Drawing.Size(564, 246);
            this.ListViewService.TabIndex = 14;
            this.ListViewService.UseCompatibleStateImageBehavior = false;
            this.ListViewService.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListViewService_ItemSelectionChanged);
            this.ListViewService.DoubleClick += new System.EventHandler(this.ListViewService_DoubleClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarStartService,
            this.toolBarStopService,
            this.toolStripSeparator1,
            this.toolbarOptions,
            this.toolStripButtonLicense});
            this.toolStrip2.Location = new System.Drawing.Point(0, 24);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(579, 25);
            this.toolStrip2.TabIndex = 15;
            this.toolStrip2.Text = "toolStripMain";
            // 
            // toolBarStartService
            // 
            this.toolBarStartService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarStartService.Image = ((System.Drawing.Image)(resources.GetObject("toolBarStartService.Image")));
            this.toolBarStartService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarStartService.Name = "toolBarStartService";
            this.toolBarStartService.Size = new System.Drawing.Size(23, 22);
            this.toolBarStartService.Text = "Start Service";
            this.toolBarStartService.ToolTipText = "Start Service";
            this.toolBarStartService.Click += new System.EventHandler(this.toolBarStartService_Click);
            // 
            // toolBarStopService
            // 
            this.toolBarStopService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarStopService.Image = ((System.Drawing.Image)(resources.GetObject("toolBarStopService.Image")));
            this.toolBarStopService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarStopService.Name = "toolBarStopService";
            this.toolBarStopService.Size = new System.Drawing.Size(23, 22);
            this.toolBarStopService.Text = "Stop Service";
            this.toolBarStopService.ToolTipText = "Stop Service";
            this.toolBarStopService.Click += new System.EventHandler(this.toolBarStopService_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbarOptions
            // 
            this.toolbarOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarOptions.Image = ((System.Drawing.Image)(resources.GetObject("toolbarOptions.Image")));
            this.toolbarOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarOptions.Name = "toolbarOptions";
            this.toolbarOptions.Size = new System.Drawing.Size(23, 22);
            this.toolbarOptions.Text = "Options";
            this.toolbarOptions.Click += new System.EventHandler(this.toolbarOptions_Click);
            // 
            // toolStripButtonLicense
            // 
            this.toolStripButtonLicense.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLicense.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLicense.Image")));
            this.toolStripButtonLicense.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLicense.Name = "toolStripButtonLicense";
            this.toolStripButtonLicense.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLicense.Text = "Licence";
            this.toolStripButtonLicense.Visible = false;
            this.toolStripButtonLicense.Click += new System.EventHandler(this.toolStripButtonLicense_Click);
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.ListViewService);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(579, 332);
            this.Load += new System.EventHandler(this.MainControl_Load);
            this.Leave += new System.EventHandler(this.MainControl_Leave);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
