/*
 * Gives typed access to the ACD page settings. Each property reads its key through
 * GetSettingValueInt or GetSettingValueString with a fallback and writes it back through the
 * matching setter. Variables maps the indexed key family Variable[0], Variable[1] and so on to a
 * list. SaveSettings erases the stored "Variable" entries before the base save runs.
 */
using System;
using System.Collections.Generic;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
    /// <summary>
    /// Deployment settings of the ACD module.
    /// </summary>
	[Serializable]
	public class ACDDeploymentSettings: ProjectDeploymentSettings
	{
        #region Constructors
        public ACDDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ACDDeploymentSettings()
        {

        }
        #endregion

        #region Properties

        public int AgentReasignementDelay
        {
            // 10 is the fallback passed for AgentReasignementDelay.
            get { return GetSettingValueInt("AgentReasignementDelay", 10); }
            set { SetSettingValueInt("AgentReasignementDelay", value); }
        }

        public int CatiProjectId
        {
            get { return GetSettingValueInt("CatiProjectId", 0); }
            set { SetSettingValueInt("CatiProjectId", value); }
        }

        public int MaxNbAgentToTakeNewCall
        {
            get { return GetSettingValueInt("MaxNbAgentToTakeNewCall", 0); }
            set { SetSettingValueInt("MaxNbAgentToTakeNewCall", value); }
        }
        /// <summary>
        /// Min no. of agent for special ACD action case
        /// </summary>
        public int MinNbAgentToTakeNewCall
        {
            get { return GetSettingValueInt("MinNbAgentToTakeNewCall", 0); }
            set { SetSettingValueInt("MinNbAgentToTakeNewCall", value); }
        }

        public int Priority
        {
            get { return GetSettingValueInt("Priority", 0); }
            set { SetSettingValueInt("Priority", value); }
        }

        public int ProntoNo
        {
            get { return GetSettingValueInt("ProntoNo", 0); }
            set { SetSettingValueInt("ProntoNo", value); }
        }

        public int ServiceLevelAgreement
        {
            // 300 is the fallback for ServiceLevelAgreement. TargetServiceLevel below uses 80.
            get { return GetSettingValueInt("ServiceLevelAgreement", 300); }
            set { SetSettingValueInt("ServiceLevelAgreement", value); }
        }

        /// <summary>
        /// This settings Regulates if we can search on an inbound number (not a number in a case list) on the ACD
        /// when we are on the AcdManual module
        /// </summary>
        public bool AllowSearchOnInbound
        {
            get 
            {
                // Only the exact string "1" reads as true. "0", "true", an empty value and the "0"
                // fallback all read as false.
                return GetSettingValueString("AllowSearchOnInbound", "0")  == "1"
                    ? true
                    : false;
            }
            // Stores whatever string BoolToNumStr returns, and the getter compares that string
            // with "1".
            set { SetSettingValueString("AllowSearchOnInbound", BoolToNumStr(value)); }
        }       

        /// <summary>
        /// Gets the Target Service Level for this project.
        /// </summary>
        public int TargetServiceLevel
        {
            get { return GetSettingValueInt("TargetServiceLevel", 80); }
            set { SetSettingValueInt("TargetServiceLevel", value); }
        }


        public string DefaultMusicFile
        {
            get { return GetSettingValueString("DefaultMusicFile", ""); }
            set { SetSettingValueString("DefaultMusicFile", value); }
        }

        /// <summary>
        /// The format of the ACD on hold sounds.
        /// </summary>
        public string OnHoldSoundFileFormat
        {
            // The stored key is "MusicFileFormat", not the property name, so code that reads the
            // raw settings must use that key. The fallback is "VOX_8".
            get { return GetSettingValueString("MusicFileFormat", "VOX_8"); }
            set { SetSettingValueString("MusicFileFormat", value); }
        }

        /// <summary>
        /// Get a variable at an index.
        /// Variable[1]
        /// Variable[2]
        /// Variable[3]
        /// </summary>
        public List<string> Variables
        {
            get
            {
                List<string> variables = new List<string>();
                int index = 0;
                string variable = "";

                // Reading starts at index 0 and stops at the first index whose value is missing or
                // empty, because "" is also the fallback. Entries after a gap are therefore not
                // returned: with Variable[0]="a", no Variable[1] and Variable[2]="c", the result
                // is ["a"].
                while ((variable = GetSettingValueString(string.Format(@"Variable[{0}]",index), "")) != "")
                {
                    variables.Add(variable);
                    index++;
                }

                return variables;
            }
            set
            {
                SortedListEx tmpSettings = Settings;
                // Removes the keys in the list returned by Settings from index 0 upward until the
                // first absent index, and then writes entries 0..Count-1. Replacing three
                // variables with one removes Variable[0] to Variable[2] and writes Variable[0]. An
                // empty string in value ends the list the getter returns at that index.
                for (int i = 0; tmpSettings.ContainsKey(string.Format(@"Variable[{0}]", i)); i++)
                {
                    tmpSettings.Remove(string.Format(@"Variable[{0}]", i));
                }

                for (int i = 0; i < value.Count; i++)
                {
                    SetSettingValueString(string.Format(@"Variable[{0}]", i), (string)value[i]);
                }
            }
        }

        public override void SaveSettings(DirectoryServerClient _dirSrvC, uint _pageId, uint _pageKind)
        {
            // The erase runs before the base save, so the stored "Variable" entries for this page
            // are cleared first and the base save then writes what the settings hold.
            EraseSettings(_dirSrvC, _pageId, _pageKind, new string[] { "Variable" });
            base.SaveSettings(_dirSrvC, _pageId, _pageKind);
        }
        
        #endregion
	}
}
