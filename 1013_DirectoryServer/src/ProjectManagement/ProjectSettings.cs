using System;
using System.Xml.Serialization;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    #region AgentSettings

    /// <summary>
    /// Settings for the agent page kind 10001, split into call, advanced, tone and
    /// recording/playing parts. Each part is a clone of the same property list.
    /// </summary>
    [Serializable()]
    public class AgentSettings : ProjectDeploymentSettings
    {
        private AgentCallSettings m_callSettings;
        private AgentAdvancedSettings m_advancedSettings;
        private AgentToneSettings m_toneSettings;
        private AgentRecordingPlayingSettings m_recodingPlayingSettings;

        #region Constructors

        public AgentSettings (SortedListEx _agentProperties)
            : base(_agentProperties)
        {
            // The parameterless constructor leaves all four parts null, and SaveSettings would
            // then throw, so use this constructor before saving.
            m_callSettings = (AgentCallSettings)new AgentCallSettings(_agentProperties).Clone();
            m_advancedSettings = (AgentAdvancedSettings)new AgentAdvancedSettings(_agentProperties).Clone();
            m_toneSettings = (AgentToneSettings)new AgentToneSettings(_agentProperties).Clone();
            m_recodingPlayingSettings = (AgentRecordingPlayingSettings)new AgentRecordingPlayingSettings(_agentProperties).Clone();
        }

        public AgentSettings ()
            : base()
        {
        }

        #endregion Constructors

        public AgentCallSettings Call
        {
            get
            {
                return m_callSettings;
            }
            set
            {
                m_callSettings = value;
            }
        }

        public AgentAdvancedSettings Advanced
        {
            get
            {
                return m_advancedSettings;
            }
            set
            {
                m_advancedSettings = value;
            }
        }

        public AgentToneSettings Tone
        {
            get
            {
                return m_toneSettings;
            }
            set
            {
                m_toneSettings = value;
            }
        }

        public AgentRecordingPlayingSettings RecodingPlaying
        {
            get
            {
                return m_recodingPlayingSettings;
            }
            set
            {
                m_recodingPlayingSettings = value;
            }
        }

        #region PublicMethods

        public void SaveSettings (DirectoryServerClient _dirSrvC, uint _deploymentId)
        {
            //if deployment Does not have the agent page kind yet then create the agent page kind.
            IVxProject deploymentProject = _dirSrvC.GetProject(_deploymentId);
            // The page kind has to exist before anything can be erased from it or written to it.
            if (!deploymentProject.HasKind(10001))
                _dirSrvC.CreateItemPage(_deploymentId, 10001, 1);

            //clear previous settings. 
            // we clear just some setting because
            // some of the setting may be shared with other <PageKind>'s
            EraseSettingsEx(_dirSrvC, _deploymentId, 10001, 1,
                  new string [] { "InUse",
                                  "LineGroupNo"});

            // The erases run before the four parts are saved, so every list written by the parts
            // replaces the stored one and no old entries remain.
            EraseSettings(_dirSrvC, _deploymentId, 10001,
                new string[] { "AdvanceTransferPhoneNo",
                               "AdvanceTransferLine"});

            // Every part writes to the same page kind 10001, so a key set by more than one part
            // ends up with the value of whichever part is saved last.
            m_callSettings.SaveSettings(_dirSrvC, _deploymentId, 10001);
            m_advancedSettings.SaveSettings(_dirSrvC, _deploymentId, 10001);
            m_toneSettings.SaveSettings(_dirSrvC, _deploymentId, 10001);
            m_recodingPlayingSettings.SaveSettings(_dirSrvC, _deploymentId, 10001);
        }

        /// <summary>
        /// Saves the advance settings.
        /// </summary>
        /// <param name="_dirSrvC">directory client.</param>
        /// <param name="_prontoSrvId">pronto server id to which the deployment is connected</param>
        /// <param name="_deploymentId">deployment id</param>
        /// <param name="lineGroupSettins">line group source</param>
        public void SaveAdvanceSettings (DirectoryServerClient _dirSrvC, uint _prontoSrvId, uint _deploymentId, LineGroupSettings lineGroupSettins)
        {
            //make the line group setting.

            if (lineGroupSettins.Advanced != null)
            {
                int index = 0;
                SortedListEx groupInUse = new SortedListEx();
                SortedListEx lineGroupNo = new SortedListEx();
                //handle lineGroupSettings for agent
                SortedListEx listSettings = lineGroupSettins.Advanced.Values;
                // Values are walked in sorted key order, and the position gives the group number,
                // starting at 1. For example, values "0","1","1" give InUse[2], InUse[3],
                // LineGroupNo[2] and LineGroupNo[3]. A value that is not a string makes the
                // foreach throw.
                foreach (string lineGroup in listSettings.Values)
                {
                    //if line group if enabled
                    if (lineGroup.Trim() == "1")
                    {
                        //for line group index start from 1. that's why increment the index value by 1
                        int groupLineIndex = index + 1;

                        // SortedListEx.Add is used, so the keys must be unique. They are, because
                        // groupLineIndex goes up by one on each pass.
                        groupInUse.Add(string.Format(AgentAdvancedSettings.TRANSFER_GROUP_INUSE_KEY, groupLineIndex), "1");
                        lineGroupNo.Add(string.Format(AgentAdvancedSettings.TRANSFER_GROUP_KEY, groupLineIndex), groupLineIndex);
                    }
                    index++;
                }

                //get settings for advance transfer
                SortedListEx advTransferLine = new SortedListEx();
                SortedListEx advTransferPhoneNo = new SortedListEx();
                // Keeps a transfer line only when it names no server line group, or names a group
                // that is enabled (not empty and not "0"). A line that names a group that is off
                // or unset is dropped.
                if (m_advancedSettings.TransferLine.Count > 0)
                {
                    //comparing line transfer settings with available line group settings
                    //get the line group name from the project settings
                    string val = string.Empty;
                    IVxProntoServer prontoServer = _dirSrvC.GetProntoServer(_prontoSrvId);
                    // The names are matched to the line group values by position, so the two lists
                    // must be in the same order. If the name array is shorter than the value list,
                    // the index lookup throws.
                    string[] prjithName = prontoServer.LineGroupName;
                    for (int i = 0; i < m_advancedSettings.TransferLine.Count; i++)
                    {
                        bool itemFound = false;
                        //pick one advance transfer line
                        String curAdvTransferLine = m_advancedSettings.TransferLine.GetByIndex(i).ToString();
                        //search in the line group settings
                        index = 0;
                        // index was reset above so that it points at the same entry in the names
                        // and in the values.
                        foreach (string item in lineGroupSettins.Advanced.Values.Values)
                        {
                            //get the line group name
                            String name = prjithName[index];
                            //if matches compare if the line group is not none
                            if (curAdvTransferLine == name)
                            {
                                val = lineGroupSettins.Advanced.Values.GetByIndex(index).ToString();
                                if ((val.Length != 0) && (val.Trim() != "0"))
                                {
                                    break;
                                }
                                else
                                {
                                    // itemFound means "drop this line"; the match points at a
                                    // group that is disabled.
                                    itemFound = true; //item is not added to other list where is the value is not found
                                    break;
                                }
                            }
                            index++;
                        }
                        //if is not found copy it to the new list
                        if (!itemFound)
                        {
                            String phoneNo = string.Empty;
                            string key = string.Format(AgentAdvancedSettings.TRANSFER_PHONE_KEY, i);
                            // The key is checked for slot i, but the phone number is then read by
                            // list position i. The two agree only while the stored keys run 0, 1,
                            // 2 ... with no gaps.
                            if (m_advancedSettings.TransferPhone.Contains(key))
                            {
                                phoneNo = m_advancedSettings.TransferPhone.GetByIndex(i).ToString();
                            }
                            // Kept pairs are renumbered from 0, so the lists stay gap-free.
                            // GetTransferListByType stops reading at the first missing index.
                            int pairId = advTransferLine.Count;
                            advTransferLine.Add(string.Format(AgentAdvancedSettings.TRANSFER_LINE_KEY, pairId), curAdvTransferLine);
                            advTransferPhoneNo.Add(string.Format(AgentAdvancedSettings.TRANSFER_PHONE_KEY, pairId), phoneNo);
                        }
                    }
                }

                //clear all already stored advance settings

                EraseSettingsEx(_dirSrvC, _deploymentId, 10001, 1,
                  new string[] { "InUse",
                                  "LineGroupNo"});

                // Erases the stored values before the new lists are saved, so nothing removed from
                // the lists survives on the page.
                EraseSettings(_dirSrvC, _deploymentId, 10001,
                    new string[] { "AdvanceTransferPhoneNo",
                                   "AdvanceTransferLine"});

                m_advancedSettings.TransferPhone = advTransferPhoneNo;
                m_advancedSettings.TransferLine = advTransferLine;
                // Group keys run from 1, and TransferGroup and TransferInUse only read or clear
                // indexes 1 to 10, so groups past the tenth are never read back.
                m_advancedSettings.TransferGroup = lineGroupNo;
                m_advancedSettings.TransferInUse = groupInUse;

                m_advancedSettings.SaveSettings(_dirSrvC, _deploymentId, 10001);// saveNewSettings in the project line group.
            }
        }
        #endregion PublicMethods
    }
    #endregion AgentSettings

    #region AgentCallSettings
    /// <summary>
    /// Call options for agents. Each flag is stored as "1" or "0", and a missing key reads as
    /// false.
    /// </summary>
    [Serializable()]
    public class AgentCallSettings : ProjectDeploymentSettings
    {
        #region Constructors

        public AgentCallSettings (SortedListEx _agentProperties)
            : base(_agentProperties)
        {
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public AgentCallSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region PublicProperties

        #region Preview
        /// <summary>
        ///Gets or sets the value for allowing the agent to make Preview calls.
        /// </summary>
        public bool Preview
        {
            get
            {
                return (GetSettingValueString("Preview", "0") == "1");
            }
            set
            {
                SetSettingValueString("Preview", BoolToNumStr(value));
            }
        }
        #endregion Preview

        #region UnrestrainedUserDialing
        /// <summary>
        /// Kept under the key "PrivateCall", not under the property name.
        /// </summary>
        public bool UnrestrainedUserDialing
        {
            get
            {
                return (GetSettingValueString("PrivateCall", "0") == "1");
            }
            set
            {
                SetSettingValueString("PrivateCall", BoolToNumStr(value));
            }
        }
        #endregion UnrestrainedUserDialing

        #endregion PublicProperties

    }

    #endregion AgentCallSettings

    #region AgentAdvancedSettings
    /// <summary>
    /// Advanced call control options and indexed transfer lists for agents. The *_KEY formats are
    /// shared with AgentSettings.SaveAdvanceSettings, which builds its keys from them.
    /// </summary>
    [Serializable()]
    public class AgentAdvancedSettings : ProjectDeploymentSettings
    {
        public const string TRANSFER_PHONE_KEY = "AdvanceTransferPhoneNo[{0}]";
        public const string TRANSFER_LINE_KEY = "AdvanceTransferLine[{0}]";
        public const string TRANSFER_GROUP_INUSE_KEY = "InUse[{0}]";
        public const string TRANSFER_GROUP_KEY = "LineGroupNo[{0}]";
        public const string ADVANVED_IVR_KEY = "AdvanceIVRList[{0}]";
        #region Constructors

        public AgentAdvancedSettings (SortedListEx _agentProperties)
            : base(_agentProperties)
        {
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public AgentAdvancedSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region PublicProperties

        #region Advanced
        /// <summary>
        ///Gets or sets the value For Allows agents to use all the Advanced call controls.
        /// </summary>
        public bool Advanced
        {
            get
            {
                return (GetSettingValueString("Advance", "0") == "1");
            }
            set
            {
                SetSettingValueString("Advance", BoolToNumStr(value));
            }
        }
        #endregion Advanced

        #region OnHoldSoundFile
        /// <summary>
        /// Gets or sets the local sound file name which played while the call is being put on hold
        /// </summary>        

        public String OnHoldSoundFile
        {
            get
            {
                return (GetSettingValueString("DefaultMusicFile", ""));
            }
            set
            {
                SetSettingValueString("DefaultMusicFile", value);
            }
        }
        #endregion OnHoldSoundFile

        #region OnHoldSoundFileFormat
        /// <summary>
        /// Gets or sets the local sound file format which played while the call is being put on hold
        /// </summary>
        public String OnHoldSoundFileFormat
        {
            get
            {
                // A missing key reads as "VOX_8".
                return (GetSettingValueString("MusicFileFormat", "VOX_8"));
            }
            set
            {
                SetSettingValueString("MusicFileFormat", value);
            }
        }
        #endregion OnHoldSoundFileFormat

        #region UnrestrainedUserDialing
        /// <summary>
        ///Gets or sets the value to determine if agent can dial numbers using the phone keypad.
        /// </summary>
        public bool UnrestrainedUserDialing
        {
            get
            {
                return (GetSettingValueString("AdvanceUserDialing", "0") == "1");
            }
            set
            {
                SetSettingValueString("AdvanceUserDialing", BoolToNumStr(value));
            }
        }
        #endregion UnrestrainedUserDialing

        #region Conference
        /// <summary>
        ///Gets or sets the value to determine if agent can have more than one lines connect to a call.
        /// </summary>
        public bool Conference
        {
            get
            {
                return (GetSettingValueString("AdvanceConference", "0") == "1");
            }
            set
            {
                SetSettingValueString("AdvanceConference", BoolToNumStr(value));
            }
        }
        #endregion Conference

        #region SentDtmf
        /// <summary>
        ///Gets or sets the value For Determines if the agent can send DTMF tones by using their phone’s keypad.
        /// </summary>
        public bool SentDtmf
        {
            get
            {
                return (GetSettingValueString("AdvanceSentDtmf", "0") == "1");
            }
            set
            {
                SetSettingValueString("AdvanceSentDtmf", BoolToNumStr(value));
            }
        }
        #endregion SentDtmf

        #region Transfer
        /// <summary>
        ///Gets or sets the value For Determines if the agent can Transfer a call to other agents or locations.
        /// </summary>
        public bool Transfer
        {
            get
            {
                return (GetSettingValueString("AdvanceTransfer", "0") == "1");
            }
            set
            {
                SetSettingValueString("AdvanceTransfer", BoolToNumStr(value));
            }
        }
        #endregion Transfer

        #region TransferPhone

        /// <summary>
        /// Gets or sets the stored settings.
        /// </summary>
        public SortedListEx TransferPhone
        {
            get
            {
                return GetTransferListByType(TRANSFER_PHONE_KEY);
            }
            set
            {
                SetTransferListByType(TRANSFER_PHONE_KEY, value);
            }
        }

        #endregion TransferPhone

        #region TransferLine
        /// <summary>
        /// Gets or sets the stored settings.
        /// </summary>
        public SortedListEx TransferLine
        {
            get
            {
                return GetTransferListByType(TRANSFER_LINE_KEY);
            }
            set
            {
                SetTransferListByType(TRANSFER_LINE_KEY, value);
            }
        }

        #endregion TransferLine

        #region TransferGroup
        /// <summary>
        /// Gets or sets the stored settings.
        /// </summary>
        public SortedListEx TransferGroup
        {
            get
            {
                return GetTransferGroupByType(TRANSFER_GROUP_KEY);
            }
            set
            {
                SetTransferGroupByType(TRANSFER_GROUP_KEY, value);
            }
        }

        #endregion TransferGroup

        #region TransferInUse
        /// <summary>
        /// Gets or sets the stored settings.
        /// </summary>
        public SortedListEx TransferInUse
        {
            get
            {
                return GetTransferGroupByType(TRANSFER_GROUP_INUSE_KEY);
            }
            set
            {
                SetTransferGroupByType(TRANSFER_GROUP_INUSE_KEY, value);
            }
        }

        #endregion TransferInUse

        #region IVR
        /// <summary>
        /// Gets or sets the stored settings.
        /// </summary>
        public SortedListEx IVRList
        {
            get
            {
                return GetTransferListByType(ADVANVED_IVR_KEY);
            }
            set
            {
                SetTransferListByType(ADVANVED_IVR_KEY, value);
            }
        }

        #endregion IVR
        #endregion PublicProperties

        #region PublicMethods

        /// <summary>
        /// Gets a list of values for a transfer type.
        /// </summary>
        /// <param name="_baseKeyname">The base keyname of the setting. e.g. Phone line</param>
        /// <returns>A list of setting values.</returns>
        private SortedListEx GetTransferListByType (string baseKeyname)
        {
            // Reads keys from index 0 upward and stops at the first missing one. For example, with
            // [0],[1],[3] stored, only [0] and [1] are returned.
            SortedListEx list = new SortedListEx();

            SortedListEx settings = Settings;
            bool endReached = false;
            int index = 0;
            while (!endReached)
            {
                string keyname = string.Format(baseKeyname, index);
                if (settings.ContainsKey(keyname))
                {
                    string val = GetSettingValueString(keyname, "");
                    list.Add(keyname, val);
                }
                else
                {
                    endReached = true;
                }
                index++;
            }
            return list;
        }

        /// <summary>
        /// Sets a list of values for a transfer type, where there replaces all the old values with the new ones.
        /// </summary>
        /// <param name="_baseKeyname">The base keyname of the setting. e.g. Phone line</param>
        /// <param name="_list">A list of values to set.</param>
        private void SetTransferListByType (string baseKeyname, SortedListEx _list)
        {
            // Clearing also stops at the first gap, so a key past a gap stays stored and can
            // reappear once the gap is filled.
            SortedListEx settings = Settings;
            bool endReached = false;
            int index = 0;

            //remove all old settings.
            while (!endReached)
            {
                string keyname = string.Format(baseKeyname, index);
                if (settings.ContainsKey(keyname))
                {
                    settings.Remove(keyname);
                }
                else
                {
                    endReached = true;
                }
                index++;
            }

            // The keys in _list are written as they are, not renumbered, so the caller must pass
            // formatted keys with no gaps starting at 0. A null value throws on ToString.
            for (int i = 0; i < _list.Count; i++)
            {
                Object key = _list.GetKey(i);
                Object val = _list.GetByIndex(i);
                SetSettingValueString(key.ToString(), val.ToString());
            }
        }

        /// <summary>
        /// Gets a list of group transfer values for a transfer type.
        /// </summary>
        /// <param name="_baseKeyname">The base keyname of the setting. e.g. Phone line</param>
        /// <returns>A list of setting values.</returns>
        private SortedListEx GetTransferGroupByType (string baseKeyname)
        {
            SortedListEx list = new SortedListEx();

            SortedListEx settings = Settings;
            // Group keys are read only at fixed indexes 1 to 10. Gaps are allowed here, unlike the
            // transfer lists.
            for (int index = 1; index <= 10; index++)
            {
                string keyname = string.Format(baseKeyname, index);
                if (settings.ContainsKey(keyname))
                {
                    string val = GetSettingValueString(keyname, "");
                    list.Add(keyname, val);
                }
            }
            return list;
        }

        /// <summary>
        /// Sets a list of group transfer values for a transfer type, where there replaces all the old values with the new ones.
        /// </summary>
        /// <param name="_baseKeyname">The base keyname of the setting. e.g. Phone line</param>
        /// <param name="_list">A list of values to set.</param>
        private void SetTransferGroupByType (string baseKeyname, SortedListEx _list)
        {
            SortedListEx settings = Settings;

            //remove all old settings.
            for (int index = 1; index <= 10; index++)
            {
                string keyname = string.Format(baseKeyname, index);
                if (settings.ContainsKey(keyname))
                {
                    settings.Remove(keyname);
                }
            }

            for (int i = 0; i < _list.Count; i++)
            {
                Object key = _list.GetKey(i);
                Object val = _list.GetByIndex(i);
                SetSettingValueString(key.ToString(), val.ToString());
            }
        }

        #endregion PublicMethods

    }

    #endregion AgentAdvancedSettings

    #region AgentToneSettings
    /// <summary>
    /// DTMF tone options and a preset tone list of at most 10 entries.
    /// </summary>
    [Serializable()]
    public class AgentToneSettings : ProjectDeploymentSettings
    {
        #region Constructors

        public AgentToneSettings (SortedListEx _agentProperties)
            : base(_agentProperties)
        {
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public AgentToneSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region Tone
        /// <summary>
        ///Gets or sets the value For Determines if the Agent Workstation can send(do an outbound tone sweep of) Pre-set DTMF tones predefined in DTMF tone list.
        /// </summary>
        public bool Tone
        {
            get
            {
                return (GetSettingValueString("DTMF", "0") == "1");
            }
            set
            {
                SetSettingValueString("DTMF", BoolToNumStr(value));
            }
        }
        #endregion Tone

        #region UnrestrainedUserInput
        /// <summary>
        ///Gets or sets the value Determines if the Agent Workstation can send DTMF tones by using the phone’s keypad.
        /// </summary>
        public bool UnrestrainedUserInput
        {
            get
            {
                return (GetSettingValueString("DTMFUserDialing", "0") == "1");
            }
            set
            {
                SetSettingValueString("DTMFUserDialing", BoolToNumStr(value));
            }
        }
        #endregion UnrestrainedUserInput

        #region PredefinedList

        /// <summary>
        /// Gets or sets the stored settings.
        /// </summary>
        public SortedListEx PredefinedList
        {
            get
            {
                SortedListEx list = new SortedListEx();

                SortedListEx settings = Settings;
                string baseKeyname = "DTMFList[{0}]";
                // Reads from DTMFList[0] and stops at the first gap or after 10 entries.
                for (int index = 0; index < 10; index++)
                {
                    string keyname = string.Format(baseKeyname, new object[] { index });
                    if (!settings.ContainsKey(keyname))
                    {
                        break;
                    }
                    string val = GetSettingValueString(keyname, "");
                    list.Add(keyname, val);
                }
                // An empty store still returns one blank entry at index 0, so callers always get
                // at least one row.
                if (list.Count == 0) // always a least should generated on value
                {
                    list.Add(string.Format(baseKeyname, new object[] { 0 }), "");
                }
                return list;
            }
            set
            {
                string baseKeyname = "DTMFList[{0}]";
                SortedListEx settings = Settings;

                // Clears all 10 slots before writing. The value's keys are written as given, so
                // any key at index 10 or above is stored but never read back.
                for (int index = 0; index < 10; index++)
                {
                    string keyname = string.Format(baseKeyname, new object[] { index });
                    settings.Remove(keyname);
                }

                for (int i = 0; i < value.Count; i++)
                {
                    Object key = value.GetKey(i);
                    Object val = value.GetByIndex(i);
                    SetSettingValueString(key.ToString(), val.ToString());
                }
            }
        }

        #endregion PredefinedList

    }

    #endregion AgentToneSettings

    #region AgentRecordingPlayingSettings

    /// <summary>
    /// Recording options; the format reads as "VOX_8" when the key is missing.
    /// </summary>
    [Serializable()]
    public class AgentRecordingPlayingSettings : ProjectDeploymentSettings
    {
        #region Constructors

        public AgentRecordingPlayingSettings (SortedListEx _agentProperties)
            : base(_agentProperties)
        {
        }

        public AgentRecordingPlayingSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region Recording
        /// <summary>
        ///Gets or sets the value For recoding playing settings, determines whethers are allowed to record calls.
        /// </summary>
        public bool Recording
        {
            get
            {
                return (GetSettingValueString("Record", "0") == "1");
            }
            set
            {
                SetSettingValueString("Record", BoolToNumStr(value));
            }
        }
        #endregion Recording

        #region RecordFormat
        /// <summary>
        ///Gets or sets the value For Recordings File format.
        /// </summary>
        public string RecordFormat
        {
            get
            {
                return (GetSettingValueString("RecordFormat", "VOX_8"));
            }
            set
            {
                SetSettingValueString("RecordFormat", value);
            }
        }
        #endregion RecordFormat
    }

    #endregion AgentRecordingPlayingSettings

    #region BlendDeploymentSettings
    /// <summary>
    /// Blend deployment page with Advanced and PreviewCall line groups. The parameterless
    /// constructor leaves LineGroup null.
    /// </summary>
    [Serializable()]
    public class BlendDeploymentSettings : ProjectDeploymentSettings
    {
        private LineGroupSettings m_lines; //little memory taken up , so do not load lazily.

        #region Constructors

        public BlendDeploymentSettings (SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            LineGroup.LineType [] lineGroups = new LineGroup.LineType [] { DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced,
                                                        DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall };

            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineGroups).Clone();
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public BlendDeploymentSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region ProntoNo

        /// <summary>
        /// Gets or sets the Pronto server number.
        /// </summary>
        public int ProntoNo
        {
            get
            {
                return GetSettingValueInt("ProntoNo", 0);
            }
            set
            {
                SetSettingValueInt("ProntoNo", value);
            }
        }
        #endregion ProntoNo

        #region MaxLines

        /// <summary>
        /// Gets or sets the maximum lines for this project.
        /// </summary>
        public int MaxLines
        {
            get
            {
                // A missing MaxLines reads as 999 and a missing MaxAgents as 998.
                return GetSettingValueInt("MaxLines", 999);
            }
            set
            {
                SetSettingValueInt("MaxLines", value);
            }
        }
        #endregion MaxLines

        #region MaxAgents

        /// <summary>
        /// Gets or sets the maximum agents for this project.
        /// </summary>
        public int MaxAgents
        {
            get
            {
                return GetSettingValueInt("MaxAgents", 998);
            }
            set
            {
                SetSettingValueInt("MaxAgents", value);
            }
        }
        #endregion MaxAgents

        #region GlobalDNCList
        /// <summary>
        /// Determines if the Do-not-call list will include the global DNC list.
        /// </summary>
        public bool GlobalDNCList
        {
            get
            {
                // Unlike the other flags, this one reads as true when the key is missing.
                return (GetSettingValueString("GlobalDNCList", "1") == "1");
            }
            set
            {
                SetSettingValueString("GlobalDNCList", BoolToNumStr(value));
            }
        }
        #endregion GlobalDNCList

        #region PhoneTemplateId
        /// <summary>
        /// Gets or sets the phone template id for the project.
        /// </summary>
        public int PhoneTemplateId
        {
            get
            {
                return GetSettingValueInt("PhoneTemplateId", 0);
            }
            set
            {
                SetSettingValueInt("PhoneTemplateId", value);
            }
        }
        #endregion PhoneTemplateId

        #region ANI
        /// <summary>
        /// Gets or sets the text for the ANI
        /// </summary>
        public string ANI
        {
            get
            {
                return GetSettingValueString("ANI", "");
            }
            set
            {
                SetSettingValueString("ANI", value);
            }
        }
        #endregion ANI

        public int ExpertProjectId
        {
            get
            {
                return GetSettingValueInt("ExpertProjectId", 0);
            }
            set
            {
                SetSettingValueInt("ExpertProjectId", value);
            }
        }

        public int AssociatedProjectId
        {
            get
            {
                return GetSettingValueInt("AssociatedProjectId", 0);
            }
            set
            {
                SetSettingValueInt("AssociatedProjectId", value);
            }
        }

        /// <summary>
        /// Gets the outbound and preview call line group for this deployment.
        /// </summary>
        public LineGroupSettings LineGroup
        {
            get
            {
                return m_lines;
            }
            set
            {
                m_lines = value;
            }
        }
    }
    #endregion BlendDeploymentSettings

    #region ExpertDeploymentSettings

    /// <summary>
    /// Expert deployment page, with the same line groups and defaults as the blend page.
    /// </summary>
    [Serializable()]
    public class ExpertDeploymentSettings : ProjectDeploymentSettings
    {
        private LineGroupSettings m_lines; //little memory taken up , so do not load lazily.

        #region Constructors

        public ExpertDeploymentSettings (SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            LineGroup.LineType [] lineGroups = new LineGroup.LineType [] { DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced,
                                                        DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall };

            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineGroups).Clone();
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public ExpertDeploymentSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region ProntoNo

        /// <summary>
        /// Gets or sets the Pronto server number.
        /// </summary>
        public int ProntoNo
        {
            get
            {
                return GetSettingValueInt("ProntoNo", 0);
            }
            set
            {
                SetSettingValueInt("ProntoNo", value);
            }
        }
        #endregion ProntoNo

        #region MaxLines

        /// <summary>
        /// Gets or sets the maximum lines for this project.
        /// </summary>
        public int MaxLines
        {
            get
            {
                return GetSettingValueInt("MaxLines", 999);
            }
            set
            {
                SetSettingValueInt("MaxLines", value);
            }
        }
        #endregion MaxLines

        #region MaxAgents

        /// <summary>
        /// Gets or sets the maximum agents for this project.
        /// </summary>
        public int MaxAgents
        {
            get
            {
                return GetSettingValueInt("MaxAgents", 998);
            }
            set
            {
                SetSettingValueInt("MaxAgents", value);
            }
        }
        #endregion MaxAgents

        #region GlobalDNCList
        /// <summary>
        /// Determines if the Do-not-call list will include the global DNC list.
        /// </summary>
        public bool GlobalDNCList
        {
            get
            {
                return (GetSettingValueString("GlobalDNCList", "1") == "1");
            }
            set
            {
                SetSettingValueString("GlobalDNCList", BoolToNumStr(value));
            }
        }
        #endregion GlobalDNCList

        #region PhoneTemplateId
        /// <summary>
        /// Gets or sets the phone template id for the project.
        /// </summary>
        public int PhoneTemplateId
        {
            get
            {
                return GetSettingValueInt("PhoneTemplateId", 0);
            }
            set
            {
                SetSettingValueInt("PhoneTemplateId", value);
            }
        }
        #endregion PhoneTemplateId

        #region ANI
        /// <summary>
        /// Gets or sets the text for the ANI
        /// </summary>
        public string ANI
        {
            get
            {
                return GetSettingValueString("ANI", "");
            }
            set
            {
                SetSettingValueString("ANI", value);
            }
        }
        #endregion ANI

        public int ExpertProjectId
        {
            get
            {
                return GetSettingValueInt("ExpertProjectId", 0);
            }
            set
            {
                SetSettingValueInt("ExpertProjectId", value);
            }
        }

        /// <summary>
        /// Gets the outbound and preview call line group for this deployment.
        /// </summary>
        public LineGroupSettings LineGroup
        {
            get
            {
                return m_lines;
            }
            set
            {
                m_lines = value;
            }
        }
    }
    #endregion ExpertDeploymentSettings

    #region MonitoringDeploymentSettings

    /// <summary>
    /// Monitoring deployment page with only the Inbound line group. Its MaxAgents reads as 999 when
    /// missing, not 998.
    /// </summary>
    [Serializable()]
    public class MonitoringDeploymentSettings : ProjectDeploymentSettings
    {
        private LineGroupSettings m_lines; //little memory taken up , so do not load lazily.

        #region Constructors

        public MonitoringDeploymentSettings (SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            LineGroup.LineType [] lineGroups = new LineGroup.LineType [] { DirectoryServer.ProjectManagement.LineGroup.LineType.Inbound };

            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineGroups).Clone();
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public MonitoringDeploymentSettings ()
            : base()
        {
        }

        #endregion Constructors

        #region ProntoNo
        /// <summary>
        /// Gets or sets the Pronto server number.
        /// </summary>
        public int ProntoNo
        {
            get
            {
                return GetSettingValueInt("ProntoNo", 0);
            }
            set
            {
                SetSettingValueInt("ProntoNo", value);
            }
        }
        #endregion ProntoNo

        /// <summary>
        /// Gets the inbound call line group for this deployment.
        /// </summary>
        public LineGroupSettings LineGroup
        {
            get
            {
                return m_lines;
            }
            set
            {
                m_lines = value;
            }
        }

        #region SecureAccess

        /// <summary>
        /// Comes only from ValidationCode: any non-empty code means true. The setter stores
        /// nothing, so set ValidationCode instead.
        /// </summary>
        public bool SecureAccess
        {
            get
            {
                return (ValidationCode != string.Empty);
            }
            set
            {
            }
        }
        #endregion SecureAccess

        #region ValidationCode

        public string ValidationCode
        {
            get
            {
                return GetSettingValueString("ValidationCode", "");
            }
            set
            {
                SetSettingValueString("ValidationCode", value);
            }
        }
        #endregion ValidationCode

        #region MaxAgents

        /// <summary>
        /// Gets or sets the maximum agents for this project.
        /// </summary>
        public int MaxAgents
        {
            get
            {
                return GetSettingValueInt("MaxAgents", 999);
            }
            set
            {
                SetSettingValueInt("MaxAgents", value);
            }
        }
        #endregion MaxAgents
    }
    #endregion MonitoringDeploymentSettings

    #region RemoteAgentDeploymentSettings

    /// <summary>
    /// Remote agent deployment page with the Inbound line group, access number, connect and
    /// disconnect messages, and the paired outbound id.
    /// </summary>
    [Serializable()]
    public class RemoteAgentDeploymentSettings : ProjectDeploymentSettings
    {
        private LineGroupSettings m_lines; //little memory taken up , so do not load loadlazily.

        /// <summary>
        /// Creates a new object referencing the Settings of a given PageProperties.
        /// </summary>
        /// <param name="_pageProperties">The PageProperties to reference settings from.</param>
        public RemoteAgentDeploymentSettings (SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            LineGroup.LineType [] lineGroups = new LineGroup.LineType [] { DirectoryServer.ProjectManagement.LineGroup.LineType.Inbound };

            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineGroups).Clone();
        }

        /// <summary>
        /// Creates a new default empty object.
        /// </summary>
        public RemoteAgentDeploymentSettings ()
            : base()
        {
        }

        #region ProntoNo
        /// <summary>
        /// Gets or sets the Pronto server number.
        /// </summary>
        public int ProntoNo
        {
            get
            {
                return GetSettingValueInt("ProntoNo", 0);
            }
            set
            {
                SetSettingValueInt("ProntoNo", value);
            }
        }
        #endregion ProntoNo

        #region LineGroup
        /// <summary>
        /// Gets the inbound call line group for this deployment.
        /// </summary>
        public LineGroupSettings LineGroup
        {
            get
            {
                return m_lines;
            }
            set
            {
                m_lines = value;
            }
        }
        #endregion LineGroup

        #region AccessPhoneNumber
        public string AccessPhoneNumber
        {
            get
            {
                return GetSettingValueString("AccessPhoneNumber", "");
            }
            set
            {
                SetSettingValueString("AccessPhoneNumber", value);
            }
        }
        #endregion AccessPhoneNumber

        #region ConnectionMessage
        public string ConnectionMessage
        {
            get
            {
                return GetSettingValueString("ConnectMessage", "");
            }
            set
            {
                SetSettingValueString("ConnectMessage", value);
            }
        }
        #endregion ConnectionMessage

        #region DisconnectionMessage
        public string DisconnectionMessage
        {
            get
            {
                return GetSettingValueString("DisconnectMessage", "");
            }
            set
            {
                SetSettingValueString("DisconnectMessage", value);
            }
        }
        #endregion DisconnectionMessage

        #region ValidationCode
        public string ValidationCode
        {
            get
            {
                return GetSettingValueString("ValidationCode", "");
            }
            set
            {
                SetSettingValueString("ValidationCode", value);
            }
        }
        #endregion ValidationCode

        #region DefaultRemoteProject
        /// <summary>
        /// Gets or sets the default inbound telephony project flag
        /// In this case, whether this remote agent deployment to be used as the sufferent outbound
        /// paired project when a remote agent call it. The paired deployment is not required to 
        /// be the one that's attached when created.
        /// </summary>
        public bool DefaultRemoteProject
        {
            get
            {
                return GetSettingValueBool("DefaultRemoteProject", false);
            }
            set
            {
                SetSettingValueBool("DefaultRemoteProject", value);
            }
        }
        #endregion DefaultRemoteProject

        #region SecureAccess

        /// <summary>
        /// Comes only from ValidationCode; the setter has no effect.
        /// </summary>
        public bool SecureAccess
        {
            get
            {
                return (ValidationCode != string.Empty);
            }
            set
            {
            }
        }
        #endregion SecureAccess


        #region PairedRemoteOutbound
        public uint PairedRemoteOutbound
        {
            get
            {
                // A missing key reads as 0.
                return GetSettingValueUInt("PairedRemoteOutbound", 0);
            }
            set
            {
                SetSettingValueUInt("PairedRemoteOutbound", value);
            }
        }
        #endregion PairedRemoteOutbound
    }
    #endregion RemoteAgentDeploymentSettings
}
