/*
 * Typed wrappers over a page's key/value settings for each kind of project deployment and server
 * page. Each class passes its page properties to the ProjectDeploymentSettings base. Each property
 * reads one named key with a default through the base getters and writes it through the base
 * setters, so a property name and its stored key can differ. Several deployment types also build a
 * LineGroupSettings from the same page properties for a fixed set of line types. LineGroup and
 * VmNotificationLineGroup keep up to ten indexed keys per group, and IvrDeploymentSettings maps
 * indexed multi-IVR keys to and from a DataTable whose first row holds the default script.
 */
using System;
using System.Data;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// This class represent the Pronto server classes
    /// </summary>
    [Serializable]
    public class ProntoCommonSettings : ProjectDeploymentSettings
    {
        /// <summary>
        /// Hands the page's property list to the base, whose Get/SetSettingValue helpers are what
        /// every property below reads and writes.
        /// </summary>
        public ProntoCommonSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoCommonSettings()
            : base()
        {
        }

        public bool GlobalDNCList
        {
            // Only a stored "1" reads as true; a missing key falls back to "0" and reads false, as
            // does any other stored string.
            get { return this.GetSettingValueString("GlobalDNCList", "0") == "1"; }
            set { this.SetSettingValueString("GlobalDNCList", BoolToNumStr(value)); }
        }

        public bool NoDropOnPriority9
        {
            get { return this.GetSettingValueString("NoDropOnPriority9", "0") == "1"; }
            set { this.SetSettingValueString("NoDropOnPriority9", BoolToNumStr(value)); }
        }

        /// <summary>
        /// Exposes the indexed keys VmNotificationLineGroup[0] to [9] as one key/value list, using
        /// the same scheme as LineGroup.GetLineGroup and SetLineGroup.
        /// </summary>
        public SortedListEx VmNotificationLineGroup
        {
            get
            {
                SortedListEx lines = new SortedListEx();
                SortedListEx Settings = this.Settings;
                string KEY_MASK = "VmNotificationLineGroup[{0}]";
                // Scans indices 0 to 9 in order and stops at the first missing index, so a gap
                // hides later entries: with [0], [1] and [3] stored, only [0] and [1] are
                // returned.
                for (int i = 0; i < 10; i++)
                {
                    string key = string.Format(KEY_MASK, i);
                    if (!Settings.ContainsKey(key))
                        break;
                    string value = this.GetSettingValueString(key, "0");
                    lines.Add((object)key, (object)value);
                }

                // An empty result is replaced by a single [0] entry of "0", so callers always get
                // at least one line.
                if (lines.Count == 0)
                {
                    lines.Add((object)string.Format(KEY_MASK, 0), "0");
                }

                return lines;  
            }
            set
            {
                string KEY_MASK = "VmNotificationLineGroup[{0}]";
                SortedListEx Settings = this.Settings;
                // Clears all ten indexed keys first, so indices absent from the new list do not
                // survive from an earlier value.
                for (int i = 0; i < 10; i++)
                {
                    string key = string.Format(KEY_MASK, i);
                    Settings.Remove(key);
                }

                // Each entry is written under its own key string as given; keys are not checked
                // against the VmNotificationLineGroup[n] pattern, and a null list throws at
                // value.Count.
                for (int i = 0; i < value.Count; i++)
                {
                    object key = value.GetKey(i);
                    object val = value.GetByIndex(i);
                    this.SetSettingValueString(key.ToString(), val.ToString());
                }
            }
        }
    }


    /// <summary>
    /// This class represents the properties specifics to Pronto InboundLines
    /// </summary>
    [Serializable]
    public class ProntoInboundSetting : ProjectDeploymentSettings
    {
        public ProntoInboundSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoInboundSetting()
            : base()
        {
        }
    }

    /// <summary>
    /// This class represents the properties specifics to Pronto OutboundLines
    /// </summary>
    [Serializable]
    public class ProntoOutboundSetting : ProjectDeploymentSettings
    {
        public ProntoOutboundSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoOutboundSetting()
            : base()
        {
        }
    }

    /// <summary>
    /// This class represents the properties specifics to Pronto Automatic dialing
    /// </summary>
    [Serializable]
    public class ProntoAutoDialSetting : ProjectDeploymentSettings
    {
        public ProntoAutoDialSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoAutoDialSetting()
            : base()
        {
        }

        /// <summary>
        /// Defaults to 1 when the key is absent.
        /// </summary>
        public int ReadAhead
        {
            get
            {
                return this.GetSettingValueInt("ReadAhead", 1);
            }
            set
            {
                // Setting ReadAhead also writes the same number to BufferSize, keeping the two
                // keys equal; the getter reads only ReadAhead.
                this.SetSettingValueInt("ReadAhead", value);
                this.SetSettingValueInt("BufferSize", value);
            }
        }

        public int Threshold
        {
            get
            {
                return this.GetSettingValueInt("Threshold", 50);
            }
            set { this.SetSettingValueInt("Threshold", value); }
        }

        /// <summary>
        /// Stored under the key OriginatingCallerIdAlias, without the Use prefix; empty string when
        /// absent.
        /// </summary>
        public string UseOriginatingCallerIdAlias
        {
            get
            {
                return this.GetSettingValueString("OriginatingCallerIdAlias", "");
            }
            set { this.SetSettingValueString("OriginatingCallerIdAlias", value); }
        }
    }

    /// <summary>
    /// This class represents the properties specifics to Pronto Predictive lines
    /// </summary>
    [Serializable]
    public class ProntoPredictiveSetting : ProjectDeploymentSettings
    {
        public ProntoPredictiveSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoPredictiveSetting()
            : base()
        {
        }

        public double Cadence
        {
            get { return this.GetSettingValueDouble("Cadence", 0); }
            set { this.SetSettingValueDouble("Cadence", value); }
        }

        public double DesiredDropRate
        {
            get { return this.GetSettingValueDouble("DesiredDropRate", 0); }
            set { this.SetSettingValueDouble("DesiredDropRate", value); }
        }

        public int MaxTimeBeforeDrop // in milliseconds
        {
            get { return this.GetSettingValueInt("MaxTimeBeforeDrop", 0); }
            set { this.SetSettingValueInt("MaxTimeBeforeDrop", value); }
        }

    }

    /// <summary>
    /// This class represents the properties specifics to Pronto NonPredictive lines
    /// </summary>
    [Serializable]
    public class ProntoNonPredictiveSetting : ProjectDeploymentSettings
    {
        public ProntoNonPredictiveSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoNonPredictiveSetting()
            : base()
        {
        }
    }

    /// <summary>
    /// This class represents the properties specifics to Pronto Preview Call lines
    /// </summary>
    [Serializable]
    public class ProntoPreviewCallSetting : ProjectDeploymentSettings
    {
        public ProntoPreviewCallSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoPreviewCallSetting()
            : base()
        {
        }

        public int CatiProjectId
        {
            get { return this.GetSettingValueInt("CatiProjectId", 0); }
            set { this.SetSettingValueInt("CatiProjectId", value); }
        }
    }

    /// <summary>
    /// This class represents the properties specifics to Pronto Hybrid lines
    /// </summary>
    [Serializable]
    public class ProntoHybridSetting : ProjectDeploymentSettings
    {
        public ProntoHybridSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoHybridSetting()
            : base()
        {
        }

        public double Cadence
        {
            get { return this.GetSettingValueDouble("Cadence", 0); }
            set { this.SetSettingValueDouble("Cadence", value); }
        }

        public double DesiredDropRate
        {
            get { return this.GetSettingValueDouble("DesiredDropRate", 0); }
            set { this.SetSettingValueDouble("DesiredDropRate", value); }
        }

        public int MaxTimeBeforeDrop // in milliseconds
        {
            get { return this.GetSettingValueInt("MaxTimeBeforeDrop", 0); }
            set { this.SetSettingValueInt("MaxTimeBeforeDrop", value); }
        }
    }

    /// <summary>
    /// Base for deployment settings that carry a phone template id (0 when unset) and an ANI string
    /// (empty when unset).
    /// </summary>
    [Serializable]
    public class PDSWithPhoneTemplate : ProjectDeploymentSettings
    {
        public PDSWithPhoneTemplate(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public PDSWithPhoneTemplate()
            : base()
        {
        }

        public int PhoneTemplateId
        {
            get { return this.GetSettingValueInt("PhoneTemplateId", 0); }
            set { this.SetSettingValueInt("PhoneTemplateId", value); }
        }

        public string ANI
        {
            get { return this.GetSettingValueString("ANI", ""); }
            set { this.SetSettingValueString("ANI", value); }
        }
    }
    
    /// <summary>
    /// Adds Pronto number, CPA flag, expert project, ring count, priority and IVR transfer script
    /// settings on top of the phone template fields; the predictive, non-predictive and preview
    /// types extend it.
    /// </summary>
    [Serializable]
    public class CPADeploymentSettings : PDSWithPhoneTemplate
    {
        public CPADeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CPADeploymentSettings()
            : base()
        {
        }

        public int ProntoNo
        {
            get { return this.GetSettingValueInt("ProntoNo", 0); }
            set { this.SetSettingValueInt("ProntoNo", value); }
        }

        public bool MakeCpa
        {
            get { return this.GetSettingValueString("MakeCpa", "0") == "1"; }
            set { this.SetSettingValueString("MakeCpa", BoolToNumStr(value)); }
        }

        public int ExpertProjectId
        {
            get { return this.GetSettingValueInt("ExpertProjectId", 0); }
            set { this.SetSettingValueInt("ExpertProjectId", value); }
        }

        public int NbRingBeforeNoAnswer
        {
            // Defaults to 5 rings when the key is absent.
            get { return this.GetSettingValueInt("NbRingBeforeNoAnswer", 5); }
            set { this.SetSettingValueInt("NbRingBeforeNoAnswer", value); }
        }

        public bool TalkToAnsweringMachine
        {
            get { return this.GetSettingValueString("TalkToAnsweringMachine", "0") == "1"; }
            set { this.SetSettingValueString("TalkToAnsweringMachine", BoolToNumStr(value)); }
        }

        public string TransferOnAnsIVRScriptName
        {
            get { return this.GetSettingValueString("TransferOnAnsIVRScriptName", ""); }
            set { this.SetSettingValueString("TransferOnAnsIVRScriptName", value); }
        }

        public string TransferOnAnsMachineIVRScriptName
        {
            get { return this.GetSettingValueString("TransferOnAnsMachineIVRScriptName", ""); }
            set { this.SetSettingValueString("TransferOnAnsMachineIVRScriptName", value); }
        }

        /// <summary>
        /// The property is Priority but the stored key is ProjectPriority.
        /// </summary>
        public int Priority
        {
            get { return this.GetSettingValueInt("ProjectPriority", 0); }
            set { this.SetSettingValueInt("ProjectPriority", value); }
        }
    }

    [Serializable]
    public class PredictiveDeploymentSettings : CPADeploymentSettings
    {
        /// <summary>
        /// isManual only changes which line types the LineGroupSettings is built for; its default
        /// of false gives subclasses that call base(_pageProperties) the non-manual set.
        /// </summary>
        public PredictiveDeploymentSettings(SortedListEx _pageProperties, bool isManual = false)
            : base(_pageProperties)
        {
            LineGroup.LineType[] lineTypes;
            // line autodial is not shone for manual projects
            if (!isManual) 
                lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Autodial, DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced, DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall };
            else
                lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall, DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced };
            // The line group is built from the same page properties as the base settings, and the
            // value kept is the object returned by Clone, cast back to LineGroupSettings.
            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        /// <summary>
        /// With this constructor m_lines is never assigned, so LineGroup returns null until
        /// something sets it.
        /// </summary>
        public PredictiveDeploymentSettings()
            : base()
        {
        }

        public int CaseProviderId
        {
            get { return this.GetSettingValueInt("CaseProviderId", 0); }
            set { this.SetSettingValueInt("CaseProviderId", value); }
        }

        /// <summary>
        /// MaxLines defaults to 999 and MaxAgents to 998 when the keys are absent; the
        /// non-predictive and preview types use the same defaults.
        /// </summary>
        public int MaxLines
        {
            get { return this.GetSettingValueInt("MaxLines", 999); }
            set { this.SetSettingValueInt("MaxLines", value); }
        }

        public int MaxAgents
        {
            get { return this.GetSettingValueInt("MaxAgents", 998); }
            set { this.SetSettingValueInt("MaxAgents", value); }
        }

        /// <summary>
        /// Holds the line group built in the page-properties constructor; the LineGroup setter
        /// replaces it, as the outbound IVRMM and list-cleaning subclasses do.
        /// </summary>
        LineGroupSettings m_lines;
        public LineGroupSettings LineGroup
        {
            get { return m_lines; }
            set { m_lines = value; }
        }

        public double Cadence
        {
            get { return this.GetSettingValueDouble("Cadence", 0); }
            set { this.SetSettingValueDouble("Cadence", value); }
        }

        public double DesiredDropRate
        {
            get { return this.GetSettingValueDouble("DesiredDropRate", 0); }
            set { this.SetSettingValueDouble("DesiredDropRate", value); }
        }

        public int MaxTimeBeforeDrop // in milliseconds
        {
            get { return this.GetSettingValueInt("MaxTimeBeforeDrop", 0); }
            set { this.SetSettingValueInt("MaxTimeBeforeDrop", value); }
        }
        
        public string TransferOnDropIVRScriptName
        {
            get { return this.GetSettingValueString("TransferOnDropIVRScriptName", ""); }
            set { this.SetSettingValueString("TransferOnDropIVRScriptName", value); }
        }

        /// <summary>
        /// Property PhoneFieldName is stored under key PhoneNumberFieldName.
        /// </summary>
        public string PhoneFieldName
        {
            get { return this.GetSettingValueString("PhoneNumberFieldName", ""); }
            set { this.SetSettingValueString("PhoneNumberFieldName", value); }
        }
    }

    [Serializable]
    public class NonPredictiveDeploymentSettings : CPADeploymentSettings
    {
        public NonPredictiveDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // Always the non-manual set: Autodial, Advanced and PreviewCall.
            LineGroup.LineType[] lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Autodial, DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced, DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall };
            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        /// <summary>
        /// m_lines stays null here, so LineGroup returns null for instances built this way.
        /// </summary>
        public NonPredictiveDeploymentSettings()
            : base()
        {
        }

        public int CaseProviderId
        {
            get { return this.GetSettingValueInt("CaseProviderId", 0); }
            set { this.SetSettingValueInt("CaseProviderId", value); }
        }

        public int MaxLines
        {
            get { return this.GetSettingValueInt("MaxLines", 999); }
            set { this.SetSettingValueInt("MaxLines", value); }
        }

        public int MaxAgents
        {
            get { return this.GetSettingValueInt("MaxAgents", 998); }
            set { this.SetSettingValueInt("MaxAgents", value); }
        }

        public string PhoneFieldName
        {
            get { return this.GetSettingValueString("PhoneNumberFieldName", ""); }
            set { this.SetSettingValueString("PhoneNumberFieldName", value); }
        }

        LineGroupSettings m_lines;
        public LineGroupSettings LineGroup
        {
            get { return m_lines; }
            set { m_lines = value; }
        }
    }

    [Serializable]
    public class PreviewDeploymentSettings : CPADeploymentSettings
    {
        public PreviewDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // Preview deployments get only Advanced and PreviewCall lines, with no Autodial.
            LineGroup.LineType[] lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced, DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall };
            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        public PreviewDeploymentSettings()
            : base()
        {
        }

        /// <summary>
        /// ProntoNo and ExpertProjectId redeclare CPADeploymentSettings members with the same keys
        /// and defaults, so both read the same stored values whichever declared type is used.
        /// </summary>
        public int ProntoNo
        {
            get { return this.GetSettingValueInt("ProntoNo", 0); }
            set { this.SetSettingValueInt("ProntoNo", value); }
        }

        /// <summary>
        /// Stored under AutomaticCallDisposition; true only for "1".
        /// </summary>
        public bool UseAutoDisp
        {
            get { return this.GetSettingValueString("AutomaticCallDisposition", "0") == "1"; }
            set { this.SetSettingValueString("AutomaticCallDisposition", BoolToNumStr(value)); }
        }

        public int MaxLines
        {
            get { return this.GetSettingValueInt("MaxLines", 999); }
            set { this.SetSettingValueInt("MaxLines", value); }
        }

        public int MaxAgents
        {
            get { return this.GetSettingValueInt("MaxAgents", 998); }
            set { this.SetSettingValueInt("MaxAgents", value); }
        }

        public int CatiProjectId
        {
            get { return this.GetSettingValueInt("CatiProjectId", 0); }
            set { this.SetSettingValueInt("CatiProjectId", value); }
        }

        public int ExpertProjectId
        {
            get { return this.GetSettingValueInt("ExpertProjectId", 0); }
            set { this.SetSettingValueInt("ExpertProjectId", value); }
        }


        LineGroupSettings m_lines;
        public LineGroupSettings LineGroup
        {
            get { return m_lines; }
            set { m_lines = value; }
        }
    }

    /// <summary>
    /// Inbound IVR settings: a default script plus extra DNIS-to-script mappings stored as
    /// MultiIvrDnis[i], MultiIvrScriptName[i] and MultiIvrMaxLines[i], exposed together as one
    /// table by IvrScripts.
    /// </summary>
    public class IvrDeploymentSettings : PDSWithPhoneTemplate
    {
        /// <summary>
        /// These three names are both the setting-key prefixes and the column names of the script
        /// table, which is what lets the IvrScripts setter build keys straight from column names.
        /// </summary>
        private const string IVR_DNIS_KEY = "MultiIvrDnis";
        private const string IVR_SCRIPT_NAME_KEY = "MultiIvrScriptName";
        private const string IVR_MAX_LINES_KEY = "MultiIvrMaxLines";

        public IvrDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // IVR deployments use Advanced and Inbound line types.
            LineGroup.LineType[] lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced, DirectoryServer.ProjectManagement.LineGroup.LineType.Inbound };
            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        public IvrDeploymentSettings()
            : base()
        {
        }

        public int ProntoNo
        {
            get { return this.GetSettingValueInt("ProntoNo", 0); }
            set { this.SetSettingValueInt("ProntoNo", value); }
        }


        LineGroupSettings m_lines;
        public LineGroupSettings LineGroup
        {
            get { return m_lines; }
            set { m_lines = value; }
        }

        /// <summary>
        /// Create an empty IVR script table
        /// </summary>
        public static DataTable CreateIvrScriptsDataTable(string _defaultIvrScriptName, uint _defaultIvrMaxLines)
        {
            // Columns are DNIS, script name and max lines in that order; the IvrScripts setter
            // relies on that order when it reads columns 1 and 2 of row 0.
            DataTable dt = new DataTable("IVR Script Table");

            dt.Columns.AddRange(new DataColumn[] { 
				new DataColumn(IVR_DNIS_KEY, typeof(string)),
				new DataColumn(IVR_SCRIPT_NAME_KEY, typeof(string)),
				new DataColumn(IVR_MAX_LINES_KEY, typeof(uint))
			});

            // Row 0 is always the default entry, with DNIS "Default" and the passed script name
            // and line limit.
            object defaultDnis = "Default";
            dt.Rows.Add(new object[] { defaultDnis, _defaultIvrScriptName, _defaultIvrMaxLines });

            return dt;
        }

        /// <summary>
        /// Builds the table as the default row followed by one row per stored multi-IVR mapping;
        /// the setter writes a table of the same shape back into the settings.
        /// </summary>
        public DataTable IvrScripts
        {
            get
            {
                // The default row comes from the IVRScriptName and MaxLines keys; uint.Parse
                // throws if the stored MaxLines is not a non-negative whole number within uint
                // range.
                DataTable dt = CreateIvrScriptsDataTable(
                    GetSettingValueString("IVRScriptName", ""), uint.Parse(GetSettingValueString("MaxLines", "999"))
                );

                int i = 0;
                string prefixMultiDnis = IVR_DNIS_KEY + "[{0}]";
                string multiDnisKey = string.Format(prefixMultiDnis, i);
                // Walks MultiIvrDnis[0], [1], ... until an index is missing, so entries after a
                // gap are not read.
                while (Settings.Contains(multiDnisKey))
                {
                    string scriptName = GetSettingValueString(IVR_SCRIPT_NAME_KEY + "[" + i + "]", "");
                    // An entry with an empty script name is left out of the table, but the index
                    // still advances past it.
                    if (scriptName != "")
                    {
                        // Add custom IVR scripts
                        dt.Rows.Add(new object[] { 
							GetSettingValueString(multiDnisKey, ""),
							scriptName,
							GetSettingValueString(IVR_MAX_LINES_KEY + "[" + i + "]", "999")
						});
                    }
                    multiDnisKey = string.Format(prefixMultiDnis, ++i);
                }

                return dt;
            }

            set
            {
                int i = 0;
                string prefixMultiDnis = IVR_DNIS_KEY + "[{0}]";
                string multiDnisKey = string.Format(prefixMultiDnis, i);
                // Removes the multi-IVR triples from index 0 up to the first missing DNIS key, so
                // old entries do not mix with the new rows.
                while (Settings.Contains(multiDnisKey))
                {
                    Settings.Remove(multiDnisKey);
                    Settings.Remove(IVR_SCRIPT_NAME_KEY + "[" + i + "]");
                    Settings.Remove(IVR_MAX_LINES_KEY + "[" + i + "]");
                    multiDnisKey = string.Format(prefixMultiDnis, ++i);
                }

                // Row 0 feeds the default keys: column 1 to IVRScriptName and column 2 to
                // MaxLines; its DNIS cell is not stored. A table with no rows throws here.
                SetSettingValueString("IVRScriptName", value.Rows[0][1].ToString());
                SetSettingValueString("MaxLines", value.Rows[0][2].ToString());

                // Each later row r is written as ColumnName[r-1]; a table with the default row and
                // two mappings yields MultiIvrDnis[0], MultiIvrScriptName[0], MultiIvrMaxLines[0]
                // and the same three keys at [1].
                for (int row = 1; row < value.Rows.Count; row++)
                {
                    DataRow dtRow = value.Rows[row];
                    foreach (DataColumn col in value.Columns)
                        SetSettingValueString(string.Format("{0}[{1}]", col.ColumnName, row - 1), dtRow[col].ToString());
                }
            }
        }

        /// <summary>
        /// Calls EraseSettings with the three multi-IVR key names for this page before the base
        /// save, so the save is the last step applied to the page.
        /// </summary>
        public override void SaveSettings(DirectoryServerClient _dirSrvC, uint _pageId, uint _pageKind)
        {
            string[] arrayIvrScript = new string[] { IVR_DNIS_KEY, IVR_MAX_LINES_KEY, IVR_SCRIPT_NAME_KEY };
            this.EraseSettings(_dirSrvC, _pageId, _pageKind, arrayIvrScript);
            base.SaveSettings(_dirSrvC, _pageId, _pageKind);
        }
    }

    [Serializable]
    public class IvrmmServerSettings : ProjectDeploymentSettings
    {
        public IvrmmServerSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public IvrmmServerSettings()
            : base()
        {
        }

        public int AssociateAcdProjectId
        {
            get { return this.GetSettingValueInt("AssociateAcdProjectId", 0); }
            set { this.SetSettingValueInt("AssociateAcdProjectId", value); }
        }

        public int InterviewerProjectId
        {
            get { return this.GetSettingValueInt("InterviewerProjectId", 0); }
            set { this.SetSettingValueInt("InterviewerProjectId", value); }
        }

        /// <summary>
        /// IvrmmServerNo is stored under the key IvrmmServerId.
        /// </summary>
        public int IvrmmServerNo
        {
            get { return this.GetSettingValueInt("IvrmmServerId", 0); }
            set { this.SetSettingValueInt("IvrmmServerId", value); }
        }

        public int QuestionnaireId
        {
            get { return this.GetSettingValueInt("QuestionnaireId", 0); }
            set { this.SetSettingValueInt("QuestionnaireId", value); }
        }
    }

    [Serializable]
    public class OutIvrmmDeploymentSettings : PredictiveDeploymentSettings
    {
        public OutIvrmmDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // base(_pageProperties) first builds the non-manual predictive line group; it is then
            // replaced through the LineGroup setter with one limited to Autodial lines.
            LineGroup.LineType[] lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Autodial };
            this.LineGroup = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        public OutIvrmmDeploymentSettings()
            : base()
        {
        }

        public int IvrMMProviderId
        {
            get { return this.GetSettingValueInt("IvrMMProviderId", 0); }
            set { this.SetSettingValueInt("IvrMMProviderId", value); }
        }

        /// <summary>
        /// Same key as CPADeploymentSettings.MakeCpa but defaulting to "1": with no MakeCpa key
        /// stored, this property reads true, while the same object read through a
        /// CPADeploymentSettings reference reads false.
        /// </summary>
        public bool MakeCpa
        {
            get { return this.GetSettingValueString("MakeCpa", "1") == "1"; }
            set { this.SetSettingValueString("MakeCpa", BoolToNumStr(value)); }
        }

        public string Language
	    {
            // Stored under LANGUAGE, defaulting to EN.
            get { return this.GetSettingValueString("LANGUAGE", "EN"); }
            set { this.SetSettingValueString("LANGUAGE", value); }
	    }
    }

    [Serializable]
    public class ListCleaningSettings : ProjectDeploymentSettings
    {
        public ListCleaningSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ListCleaningSettings()
            : base()
        {
        }

        public int InterviewerProjectId
        {
            get { return this.GetSettingValueInt("InterviewerProjectId", 0); }
            set { this.SetSettingValueInt("InterviewerProjectId", value); }
        }

        public int IvrmmServerNo
        {
            // IvrmmServerNo is stored under the key IvrmmServerId, as in IvrmmServerSettings.
            get { return this.GetSettingValueInt("IvrmmServerId", 0); }
            set { this.SetSettingValueInt("IvrmmServerId", value); }
        }
    }

    [Serializable]
    public class ListCleaningDeploymentSettings : PredictiveDeploymentSettings
    {
        public ListCleaningDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // As in the outbound IVRMM type, the predictive line group from the base constructor
            // is replaced by an Autodial-only one.
            LineGroup.LineType[] lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Autodial };
            this.LineGroup = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        public ListCleaningDeploymentSettings()
            : base()
        {
        }

        public int IvrMMProviderId
        {
            get { return this.GetSettingValueInt("IvrMMProviderId", 0); }
            set { this.SetSettingValueInt("IvrMMProviderId", value); }
        }

        public bool MakeCpa
        {
            // Defaults to true when the key is absent, unlike the CPADeploymentSettings property
            // with the same key.
            get { return this.GetSettingValueString("MakeCpa", "1") == "1"; }
            set { this.SetSettingValueString("MakeCpa", BoolToNumStr(value)); }
        }

        public string NisFilterConnectMsg
        {
            get { return this.GetSettingValueString("NisFilterConnectMsg", ""); }
            set { this.SetSettingValueString("NisFilterConnectMsg", value); }
        }

        public int NisFilterRingTime // milliseconds
        {
            get { return this.GetSettingValueInt("NisFilterRingTime", 0); }
            set { this.SetSettingValueInt("NisFilterRingTime", value); }
        }
    }

    [Serializable]
    public class InIvrmmDeploymentSettings : PDSWithPhoneTemplate
    {
        public InIvrmmDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // Inbound IVRMM deployments use only Inbound lines.
            LineGroup.LineType[] lineTypes = new LineGroup.LineType[] { DirectoryServer.ProjectManagement.LineGroup.LineType.Inbound };
            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineTypes).Clone();
        }

        public InIvrmmDeploymentSettings()
            : base()
        {
        }

        public int ProntoNo
        {
            get { return this.GetSettingValueInt("ProntoNo", 0); }
            set { this.SetSettingValueInt("ProntoNo", value); }
        }

        public int IvrMMProviderId
        {
            get { return this.GetSettingValueInt("IvrMMProviderId", 0); }
            set { this.SetSettingValueInt("IvrMMProviderId", value); }
        }

        public string Language
        {
            get { return this.GetSettingValueString("LANGUAGE", "EN"); }
            set { this.SetSettingValueString("LANGUAGE", value); }
        }

        LineGroupSettings m_lines;
        public LineGroupSettings LineGroup
        {
            get { return m_lines; }
            set { m_lines = value; }
        }
    }

    /// <summary>
    /// Reads and writes per-type groups of up to ten indexed line keys in the page settings; its
    /// LineType enum selects the key prefix.
    /// </summary>
    [Serializable]
    public class LineGroup : ProjectDeploymentSettings
    {
        public LineGroup(SortedListEx _settings) : base(_settings)
        { 
        }
        
        public LineGroup() : base()
        {
        }

        public enum LineType
        {
            Autodial,
            Advanced,
            PreviewCall,
            Inbound
        }

        /// <summary>
        /// Format is the line type name then the index; Autodial at index 2 gives
        /// AutodialLineGroup[2].
        /// </summary>
        public const string LINE_GROUP_KEY = "{0}LineGroup[{1}]";

        public SortedListEx GetLineGroup(LineType _type)
        {
            SortedListEx lines = new SortedListEx();
            SortedListEx Settings = this.Settings;
            // Stops at the first missing index, so with indices 0 and 2 stored only index 0 is
            // returned.
            for (int i = 0; i < 10; i++)
            {
                string key = string.Format(LINE_GROUP_KEY, _type.ToString(), i);
                if (!Settings.ContainsKey(key))
                    break;
                string value = this.GetSettingValueString(key, "0");
                lines.Add((object)key, (object)value);
            }

            // With no stored keys for the type, a single index-0 entry of "0" is returned.
            if (lines.Count == 0)
            {
                lines.Add((object)string.Format(LINE_GROUP_KEY, _type.ToString(), 0), "0");
            }

            return lines;
        }

        public void SetLineGroup(SortedListEx _list, LineType _type)
        {
            SortedListEx Settings = this.Settings;
            // Clears indices 0 to 9 for this type first, so entries missing from the new list are
            // dropped.
            for (int i = 0; i < 10; i++)
            {
                string key = string.Format(LINE_GROUP_KEY, _type.ToString(), i);
                Settings.Remove(key);
            }

            // Keys are written exactly as given; entries whose keys belong to another type or
            // another pattern are written too.
            for (int i = 0; i < _list.Count; i++)
            {
                object key = _list.GetKey(i);
                object value = _list.GetByIndex(i);
                this.SetSettingValueString(key.ToString(), value.ToString());
            }
        }
    }
}
