/*
 * Wraps directory-server page properties, held as a SortedListEx keyed by setting name, for
 * project deployments. ProntoModule loads the page type and properties of one page kind when it is
 * built. It exposes monitoring project ids stored under indexed keys "MonitoringProjectId[n]", and
 * SaveMonitoringProjects pushes them to the server between StartModification and StopModification.
 * ProjectDeploymentSettings and its subclasses map typed properties onto string entries of one
 * shared list, adding a default entry the first time a missing key is read. The Save methods write
 * every entry as a string page field, the Erase methods delete indexed fields, and CopyTo and
 * Clone copy public properties by reflection.
 */
using System;
using System.Collections.Generic;
using Torrira.Common.Logging;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// Deployment whose settings are the page properties of one page kind of the project, 1001
    /// unless another kind is passed. Kind is assigned from pageKind before the page type and
    /// properties are fetched, so both lookups use the requested kind.
    /// </summary>
    [Serializable]
    public class ProntoModule : ProjectDeployment
    {
        /// <summary>
        /// The list returned by GetPageProperties for Kind. The cast throws InvalidCastException if
        /// that object is not a SortedListEx. MonitoringProjectIds reads and edits this list in
        /// place, and SaveMonitoringProjects sends its entries to the server.
        /// </summary>
        protected SortedListEx pageProperties;

        public ProntoModule(ProjectContainer _projectContainer, uint _prontoProjectId, uint pageKind = 1001u)
            : base(_projectContainer, _prontoProjectId, pageKind)
        {
            this.Kind = pageKind;
            this.PageType = this.Project.GetPageType(this.Kind);
            this.pageProperties = (SortedListEx)(object)this.Project.GetPageProperties(this.Kind);
        }

        /// <summary>
        /// Returns the same list instance the module works on, not a copy. Edits made through it
        /// show up in MonitoringProjectIds and are sent by SaveMonitoringProjects.
        /// </summary>
        public ISortedListEx GetSettings()
        {
            return this.pageProperties;
        }


        /// <summary>
        ///  0 => it's not a pronto
        /// </summary>
        public int GetProntoNo
        {
            // Tests the runtime type against ten module types in turn and returns the ProntoNo
            // from the matching type's DeploymentSettings. Any other type falls through to 0.
            get
            {
                if (this is Module.Pronto.Predictive)
                {
                    return ((Module.Pronto.Predictive)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.Hybrid)
                {
                    return ((Module.Pronto.Hybrid)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.NonPredictive)
                {
                    return ((Module.Pronto.NonPredictive)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.Preview)
                {
                    return ((Module.Pronto.Preview)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.System.Blend)
                {
                    return ((Module.System.Blend)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.IVR)
                {
                    return ((Module.Pronto.IVR)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.IVRMMInbound)
                {
                    return ((Module.Pronto.IVRMMInbound)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.System.Expert)
                {
                    return ((Module.System.Expert)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.IVRMMOutbound)
                {
                    return ((Module.Pronto.IVRMMOutbound)this).DeploymentSettings.ProntoNo;
                }
                else if (this is Module.Pronto.ACD)
                {
                    return ((Module.Pronto.ACD)this).DeploymentSettings.ProntoNo;
                }
                else { return 0; }
            }
        }

        /// <summary>
        /// The getter walks keys MonitoringProjectId[0], [1] and so on, and stops at the first
        /// index that is missing. Zero values are skipped. Example: [0]=5, [1]=0, [2]=7 gives {5,
        /// 7}, but if [1] is absent the walk stops and only {5} is returned.
        /// </summary>
        public List<uint> MonitoringProjectIds
        {
            get
            {
                List<uint> _return = new List<uint>();
                int i = 0;
                string a = string.Format("MonitoringProjectId[{0}]", i);
                while (pageProperties.Contains(a))
                {
                    // Convert.ToUInt32 turns a null value into 0, which is then skipped. Text that
                    // is not a valid unsigned number throws FormatException or OverflowException.
                    uint temp = Convert.ToUInt32(pageProperties[a, 0]);
                    if (temp != 0)
                    {
                        _return.Add(Convert.ToUInt32(pageProperties[a, 0]));
                    }
                    a = string.Format("MonitoringProjectId[{0}]", ++i);
                }
                return _return;
            }
            // The setter removes the unbroken run of keys that starts at index 0, then adds the
            // new ids at indexes 0 to Count-1, zeros included. Keys that lie past a gap in the old
            // run stay in the list. Only the local list changes; SaveMonitoringProjects must be
            // called to reach the server.
            set
            {
                int prevIndex = 0;
                string s = string.Format("MonitoringProjectId[{0}]", prevIndex);
                while (pageProperties.Contains(s))
                {
                    pageProperties.Remove(s);
                    s = string.Format("MonitoringProjectId[{0}]", ++prevIndex);
                }
                for (int i = 0; i < value.Count; i++)
                {
                    pageProperties.Add(string.Format("MonitoringProjectId[{0}]", i), value[i]);
                }
            }
        }

        /// <summary>
        /// Opens a modification on the project, clears the server fields MonitoringProjectId[0],
        /// [1] and so on, then writes the local run as strings. Failures are logged and not thrown.
        /// StopModification runs in finally, so it is also called when StartModification did not
        /// return S_OK.
        /// </summary>
        public void SaveMonitoringProjects()
        {
            DirectoryServerClient myDirSrvC = this.projectContainer.GetDirectoryServerClient();
            try
            {
                uint retCode = myDirSrvC.StartModification(this.ID);
                if (retCode != DirSrvCDLLWrapper.S_OK)
                {
                    VxLogger.Instance.LogError("Unable to SaveMonitoringProjects. ProjectID:" + this.ID + "  \r\n" + DirSrvCDLL.GetErrorDescription(this.ID));
                }
                else
                {
                    try
                    {
                        int index = 0;
                        string FieldName = string.Format("MonitoringProjectId[{0}]", index);
                        // Deletion stops at the first index whose delete does not return S_OK.
                        // Server fields past that index are left in place.
                        while (myDirSrvC.DeleteItemPageField(this.ID, this.Kind, FieldName) == DirSrvCDLLWrapper.S_OK)
                        {
                            FieldName = string.Format("MonitoringProjectId[{0}]", ++index);
                        }

                        index = 0;
                        FieldName = string.Format("MonitoringProjectId[{0}]", index);
                        // Walks the raw local keys rather than MonitoringProjectIds, so entries
                        // holding 0 are written as "0". The return code of each write is not
                        // checked.
                        while (this.pageProperties.Contains(FieldName))
                        {
                            myDirSrvC.SetStringItemPageField(this.ID, this.Kind, FieldName, Convert.ToString(this.pageProperties[FieldName, 0]));
                            FieldName = string.Format("MonitoringProjectId[{0}]", ++index);
                        }
                    }
                    catch (Exception exc)
                    {
                        VxLogger.Instance.LogError(exc);
                    }
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError("Could not update Monitoring Projects for the project with ID : " + this.ID, e);
            }
            finally
            {
                myDirSrvC.StopModification(this.ID);
            }
        }
    }

    /// <summary>
    /// Typed view over a case server page's settings. Each property reads or writes one named
    /// string entry, and reading a missing key stores its default in the list.
    /// </summary>
    [Serializable]
    public class CaseServerSettings : ProjectDeploymentSettings
    {
        public CaseServerSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CaseServerSettings()
        {
        }

        public int InterviewerProjectId
        {
            get { return GetSettingValueInt("InterviewerProjectId", 0); }
            set { SetSettingValueInt("InterviewerProjectId", value); }
        }

        public bool NoDropOnPriority9
        {
            // Only the exact text "1" reads as true; "TRUE" or any other text reads as false. The
            // setter stores "1" or "0" through the string setter.
            get { return (GetSettingValueString("NoDropOnPriority9", "0") == "1") ? true : false; }
            set { SetSettingValueString("NoDropOnPriority9", BoolToNumStr(value)); }
        }

        /// <summary>
        /// The setter writes the same number to both BufferSize and ReadAhead, while the getter
        /// reads only ReadAhead, default 1. Example: setting 5 stores BufferSize "5" and ReadAhead
        /// "5".
        /// </summary>
        public int ReadAhead
        {
            set
            {
                SetSettingValueInt("BufferSize", value);
                SetSettingValueInt("ReadAhead", value);
            }
            get { return GetSettingValueInt("ReadAhead", 1); }
        }
        /// <summary>
        /// Defaults to 40 here; ServNoDeploymentSettings uses 1 for the same key.
        /// </summary>
        public int Threshold
        {
            set { SetSettingValueInt("Threshold", value); }
            get { return GetSettingValueInt("Threshold", 40); }
        }
    }

    /// <summary>
    /// Typed view over a service-number page's settings, with the same default-on-read storage as
    /// CaseServerSettings plus interviewer group, number server, phone field name and caller id
    /// alias.
    /// </summary>
    [Serializable]
    public class ServNoDeploymentSettings : ProjectDeploymentSettings
    {
        public ServNoDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ServNoDeploymentSettings()
        {
        }

        public int InterviewerProjectId
        {
            get { return GetSettingValueInt("InterviewerProjectId", 0); }
            set { SetSettingValueInt("InterviewerProjectId", value); }
        }
        public int InterviewerGroup
        {
            get { return GetSettingValueInt("InterviewerGroup", 0); }
            set { SetSettingValueInt("InterviewerGroup", value); }
        }
        public int NumberServerId
        {
            get { return GetSettingValueInt("NumberServerId", 0); }
            set { SetSettingValueInt("NumberServerId", value); }
        }

        public string PhoneNumberFieldName
        {
            // Read through the string getter, so the _BR_ and &#34 markers in the stored text are
            // turned back into line breaks and quotes.
            get { return GetSettingValueString("PhoneNumberFieldName", ""); }
            set { SetSettingValueString("PhoneNumberFieldName", value); }
        }

        public bool NoDropOnPriority9
        {
            get { return (GetSettingValueString("NoDropOnPriority9", "0") == "1") ? true : false; }
            set { SetSettingValueString("NoDropOnPriority9", BoolToNumStr(value)); }
        }

        public int ReadAhead
        {
            set { SetSettingValueInt("BufferSize", value); SetSettingValueInt("ReadAhead", value); }
            get { return GetSettingValueInt("ReadAhead", 1); }
        }
        public int Threshold
        {
            set { SetSettingValueInt("Threshold", value); }
            get { return GetSettingValueInt("Threshold", 1); }
        }
       
        /// <summary>
        /// The property name differs from the stored key, which is "OriginatingCallerIdAlias". The
        /// value is free text, not a flag.
        /// </summary>
        public string UseOriginatingCallerIdAlias
        {
            set { SetSettingValueString("OriginatingCallerIdAlias", value); }
            get { return GetSettingValueString("OriginatingCallerIdAlias", ""); }
        }
    }

    /// <summary>
    /// Deployment for page kind 1004. The constructor fetches the project through the container's
    /// directory server client and then overwrites PageType, Name and ID with that project's
    /// values.
    /// </summary>
    [Serializable]
    public class ProjectDeploymentServNo : ProjectDeployment
    {
        private IVxProject project;
        private SortedListEx properties;
        protected ServNoDeploymentSettings deploymentSettings;

        public ProjectDeploymentServNo(ProjectContainer _projectContainer, uint _servNoProjectId)
            : base(_projectContainer, _servNoProjectId, 1004u)
        {
            this.project = _projectContainer.GetDirectoryServerClient().GetProject(_servNoProjectId);
            this.PageType = project.GetPageType(this.Kind);
            this.Name = project.Name;
            this.ID = project.ID;
            this.properties = (SortedListEx)(object)project.GetPageProperties(this.Kind);
            // Clone builds a new ServNoDeploymentSettings with its own list and copies every
            // writable property into it, so deploymentSettings never shares storage with
            // properties. Reading the source properties during the copy adds default entries to
            // properties for keys that were missing. Because the ReadAhead setter runs on the
            // clone, the clone's BufferSize always equals its ReadAhead.
            this.deploymentSettings = (ServNoDeploymentSettings)new ServNoDeploymentSettings(this.properties).Clone();
        }

        public ServNoDeploymentSettings DeploymentSettings
        {
            get { return deploymentSettings; }
        }

        /// <summary>
        /// Returns the page property list, not the list behind DeploymentSettings, so edits made
        /// here do not show through DeploymentSettings.
        /// </summary>
        public ISortedListEx GetSettings()
        {
            return this.properties;
        }
    }

    /// <summary>
    /// Base for typed settings kept as strings in one SortedListEx. Subclasses declare properties
    /// that call the protected Get/Set helpers. A list passed to Load or to a constructor is used
    /// directly, so reads and writes change the caller's list.
    /// </summary>
    [Serializable]
    public class ProjectDeploymentSettings
    {
        /// <summary>
        /// The list every helper reads and writes. Owner supplies the project ID, Kind and
        /// directory server client that Save uses.
        /// </summary>
        private SortedListEx settings;
        private ProjectDeployment _owner;

        /// <summary>
        /// Starts from an empty list, then CopyTo(this) runs every public property's getter, each
        /// of which stores its default, and writes the value back through the setter. Example: new
        /// CaseServerSettings() ends up with Threshold "40", ReadAhead "1", BufferSize "1",
        /// InterviewerProjectId "0" and NoDropOnPriority9 "0".
        /// </summary>
        public ProjectDeploymentSettings()
        {
            this.settings = new SortedListEx();
            this.CopyTo(this);
        }

        /// <summary>
        /// Uses the given list as is. No defaults are added until a property is read.
        /// </summary>
        public ProjectDeploymentSettings(SortedListEx _pageProperties)
        {
            this.Load(_pageProperties);
        }

        public ProjectDeploymentSettings(SortedListEx _properties, ProjectDeployment _deployment)
        {
            this.Load(_properties);
            this._owner = _deployment;
        }

        public SortedListEx Settings
        {
            get { return settings; }
        }

        public ProjectDeployment Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Prepended to every key in GetSettingValue and SetSettingValue. The base returns an empty
        /// prefix, so keys are used exactly as given unless a subclass overrides this.
        /// </summary>
        protected virtual string SettingAccessorPrefix
        {
            get { return ""; }
        }

        public static string BoolToStr(bool _value)
        {
            return _value ? "TRUE" : "FALSE";
        }

        public static string BoolToNumStr(bool _value)
        {
            return _value ? "1" : "0";
        }

        /// <summary>
        /// Compares with "TRUE" ignoring case, so "1" reads as false and values written by
        /// BoolToNumStr do not read back through it. A null argument throws NullReferenceException.
        /// </summary>
        public static bool StrToBool(string _value)
        {
            return _value.ToUpper() == "TRUE";
        }

        /// <summary>
        /// Returns -1
        /// Applicable in cases in which we need the Ids of fields to be assigned automatically.
        /// This will usually be done by the Directory Server Client
        /// </summary>
        public static int AutoValue
        {
            get { return -1; }
        }

        /// <summary>
        /// A missing key is added with the default value, so a read changes the list and a later
        /// Save writes that default. A key whose stored value is null reads as an empty string. A
        /// null default stores a null entry and returns null.
        /// </summary>
        private string GetSettingValue(string _name, string _defaultValue)
        {
            string accessorName = SettingAccessorPrefix + _name;

            if (settings.ContainsKey(accessorName))
            {
                if (settings[accessorName] == null) return string.Empty;
                return settings[accessorName].ToString();
            }
            else
            {
                settings.Add(accessorName, _defaultValue);
                return _defaultValue;
            }
        }

        /// <summary>
        /// Overwrites the existing entry or adds a new one, so each key appears at most once.
        /// </summary>
        private void SetSettingValue(string _name, string _value)
        {
            string accessorName = SettingAccessorPrefix + _name;

            if (settings.ContainsKey(accessorName))
                settings[accessorName] = _value;
            else
                settings.Add(accessorName, _value);
        }

        protected string GetSettingValueString(string _name, string _defaultValue)
        {
            string _result = GetSettingValue(_name, _defaultValue);
            // Line breaks and double quotes are stored as the "_BR_" and "&#34" markers and turned
            // back here, so a stored value can hold neither raw; for example a\r\nb is stored as
            // a_BR_b.
            _result = _result.Replace("_BR_", "\r\n");
            _result = _result.Replace("&#34", "\"");
            return _result;
        }

        /// <summary>
        /// Text that already contains _BR_ or &amp;#34 is not escaped, so it reads back as a line
        /// break or a quote. A null value throws on Replace.
        /// </summary>
        protected void SetSettingValueString(string _name, string _value)
        {
            _value = _value.Replace("\r\n", "_BR_");
            _value = _value.Replace("\"", "&#34");
            SetSettingValue(_name, _value);
        }

        /// <summary>
        /// These helpers store "TRUE" or "FALSE", unlike the properties that use "1" or "0". A
        /// missing key gets the default written in that form.
        /// </summary>
        protected bool GetSettingValueBool(string _name, bool _defaultValue)
        {
            return ProjectDeploymentSettings.StrToBool(GetSettingValue(_name, ProjectDeploymentSettings.BoolToStr(_defaultValue)));
        }

        protected void SetSettingValueBool(string _name, bool _value)
        {
            this.SetSettingValue(_name, ProjectDeploymentSettings.BoolToStr(_value));
        }

        /// <summary>
        /// Text that does not parse yields the default but stays stored unchanged. Example: stored
        /// "abc" with default 40 reads as 40.
        /// </summary>
        protected int GetSettingValueInt(string _name, int _defaultValue)
        {
            int _resultInt;
            if (!int.TryParse(GetSettingValue(_name, _defaultValue.ToString()), out _resultInt))
                _resultInt = _defaultValue;
            return _resultInt;
        }

        /// <summary>
        /// Negative or non-numeric text such as "-1" fails uint.TryParse and yields the default.
        /// </summary>
        protected uint GetSettingValueUInt(string _name, uint _defaultValue)
        {
            uint _resultUInt;
            if (!uint.TryParse(GetSettingValue(_name, _defaultValue.ToString()), out _resultUInt))
                _resultUInt = _defaultValue;
            return _resultUInt;
        }

        protected void SetSettingValueInt(string _name, int _value)
        {
            SetSettingValue(_name, _value.ToString());
        }

        protected void SetSettingValueUInt(string _name, uint _value)
        {
            SetSettingValue(_name, _value.ToString());
        }

        /// <summary>
        /// A missing key stores a null entry, TryParse then fails, and the method returns null.
        /// Parsing uses the invariant culture.
        /// </summary>
        protected DateTime? GetSettingValueNullableDateTime(string _name)
        {
            bool resultOk;
            DateTime _resultDateTime;
            resultOk = DateTime.TryParse(GetSettingValue(_name, null), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _resultDateTime);
            return resultOk ? _resultDateTime : new Nullable<DateTime>();
        }

        /// <summary>
        /// Stores the invariant sortable pattern that the invariant-culture parse above reads back.
        /// A null value stores a null entry, so the next get returns null.
        /// </summary>
        protected void SetSettingValueNullableDateTime(string _name, DateTime? _value)
        {
            this.SetSettingValue(_name, _value == null ? null : _value.Value.ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern, System.Globalization.CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// returns 0 on failure.  handles variable . or , placement for 1000s and decimal places.
        /// </summary>
        protected double GetSettingValueDouble(string _name, double _defaultValue)
        {
            double _resultDouble;
            if (!double.TryParse(GetSettingValue(_name, _defaultValue.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat)), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _resultDouble))
                _resultDouble = 0;
            return _resultDouble;
        }

        protected void SetSettingValueDouble(string _name, double _value)
        {
            // Always written with "." as the decimal mark whatever the current culture is,
            // matching the invariant parse in GetSettingValueDouble.
            SetSettingValue(_name, _value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Loads settings from a remote directory server settings
        /// </summary>
        public void Load(SortedListEx _pageProperties)
        {
            this.settings = _pageProperties;
        }

        /// <summary>
        /// Copies settings to a Project Deployment settings object
        /// </summary>
        /// <param name="_destination"></param>
        public void CopyTo(ProjectDeploymentSettings _destination)
        {
            if (this.GetType() != _destination.GetType())
                throw new Exception("Cannot copy different objects");

            _destination._owner = _owner;

            foreach (System.Reflection.PropertyInfo prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                System.Reflection.PropertyInfo prop2 = _destination.GetType().GetProperty(prop.Name);
                object _propValue = prop.GetValue(this, null);

                if (prop.CanWrite)
                    prop2.SetValue(_destination, _propValue, null);
                else if (_propValue is ProjectDeploymentSettings)
                {
                    ProjectDeploymentSettings _propValueOriginal = (ProjectDeploymentSettings)prop2.GetValue(_destination, null);
                    ((ProjectDeploymentSettings)_propValue).CopyTo(_propValueOriginal);
                }
            }
        }

        /// <summary>
        /// Looks for a public property named WebStoreid, ignoring case. If one is found, its value,
        /// with null taken as 0, is parsed with int.Parse and the name is made unique in that web
        /// store. Without such a property the name is returned unchanged. Non-integer text makes
        /// int.Parse throw.
        /// </summary>
        public string GetModuleNameToCreate(DirectoryServerClient _dirClient, string _moduleName)
        {
            System.Reflection.PropertyInfo[] prop = this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            


            foreach(System.Reflection.PropertyInfo p in prop)
            {
                string webStoreId = "WebStoreid";
                if (p.Name.ToUpper().Equals(webStoreId.ToUpper()))
                {
                    object _webStoreId = (object)p.GetValue(this, null);
                    
                    if (_webStoreId == null)
                        _webStoreId = 0;

                    bool uniqueName = EnsureUniqueName(_dirClient, ref _moduleName, int.Parse(_webStoreId.ToString()));
                    return _moduleName;
                }
            }
            return _moduleName;
        }

        /// <summary>
        /// A null client returns false and leaves the name unchanged. Otherwise it tries the name,
        /// then name_COPY1, name_COPY2 and so on, each suffix added to the original name. Example:
        /// if "Survey" and "Survey_COPY1" exist, the name becomes "Survey_COPY2" and false is
        /// returned.
        /// </summary>
        private bool EnsureUniqueName(DirectoryServerClient _dirSrvC, ref string _deploymentName, int _webStoreId)
        {
            if (_dirSrvC == null)
                return false;

            bool isUnique = true;
            int i = 1;
            string dname = _deploymentName;

            // Ensure unique name
            while (_dirSrvC.WebProjectNameExist(dname, _webStoreId))
            {
                dname = _deploymentName + "_COPY" + i.ToString();
                isUnique = false;
                i++;
            }
            _deploymentName = dname;
            return isUnique;
        }

        /// <summary>
        /// Returns a clone of the current project deployment settings (object copy).
        /// </summary>
        public ProjectDeploymentSettings Clone()
        {
            // Needs a public parameterless constructor on the runtime type, otherwise
            // GetConstructor returns null and Invoke throws. That constructor fills the clone with
            // defaults, which CopyTo then overwrites with this object's values. The clone gets its
            // own list but shares the Owner.
            ProjectDeploymentSettings theClone = (ProjectDeploymentSettings)GetType().GetConstructor(Type.EmptyTypes).Invoke(null);
            this.CopyTo(theClone);
            return theClone;
        }

        /// <summary> 
        /// Save the deployment settings directly into the projects file. 
        /// This is an expensive operation, is not called automatically on Set/Get/Save, and must thus be called manually after setting or getting anything.
        /// </summary>
        public virtual void Save()
        {
            // Owner must be set, otherwise this line throws before the try. If StartModification
            // fails, the error is logged and the method returns, but finally still calls
            // StopModification. Every entry is written under Owner's ID and Kind, and per-field
            // return codes are not checked.
            DirectoryServerClient _dirSrvC = _owner.ProjectContainer.GetDirectoryServerClient();
            try
            {
                uint retCode = 0;
                retCode = _dirSrvC.StartModification(_owner.ID);
                if (retCode != DirSrvCDLLWrapper.S_OK)
                {
                    VxLogger.Instance.LogError("Unable to Save. project ID:" + _owner.ID + "  \r\n" + DirSrvCDLL.GetErrorDescription(_owner.ID));
                    return;
                }
                foreach (System.Collections.DictionaryEntry settingPair in settings)
                {
                    string key = settingPair.Key.ToString();
                    string val = settingPair.Value.ToString();
                    uint retCodeSetting = _dirSrvC.SetStringItemPageField(_owner.ID, _owner.Kind, key, val);
                }
            }
            finally
            {
                _dirSrvC.StopModification(_owner.ID);
            }
        }
        [Obsolete("This method have been marked obsolete in changeset 17567.  The alternative method have not been identified at that time.  This method is still used.  I leave it obsolete and hope that we get some times to further investigate.")]
        public virtual void SaveSettings(DirectoryServerClient _dirSrvC, uint _pageId, uint _pageKind)
        {
            // An empty list returns before the server is contacted at all.
            if (settings.Count == 0)
                return; // nothing to save

            IVxProject project = _dirSrvC.GetProject(_pageId);
            try
            {
                uint retCode = 0;
                retCode = _dirSrvC.StartModification(_pageId);
                if (retCode != DirSrvCDLLWrapper.S_OK)
                {
                    VxLogger.Instance.LogError("Unable to save settings of page ID:" + _pageId + "  \r\n" + DirSrvCDLL.GetErrorDescription(retCode));
                    return;
                }
                foreach (System.Collections.DictionaryEntry settingPair in settings)
                {
                    string key = settingPair.Key.ToString();
                    // A null value is passed to the server as null.
                    string val = settingPair.Value == null ? null : settingPair.Value.ToString();
                    // The key is compared ignoring case. An interviewer project id that is empty
                    // or "0" is never written, so it cannot overwrite a value already on the
                    // server.
                    if (key.ToLower() == "interviewerprojectid" && (val.Length == 0 || val.Trim() == "0"))
                        continue; // jump over and do not save
                    uint retCodeSetting = _dirSrvC.SetStringItemPageField(_pageId, _pageKind, key, val);
                }
            }
            catch (Exception)
            {
                // Exceptions are swallowed here; StopModification still runs in finally.
                return;
            }
            finally
            {
                _dirSrvC.StopModification(_pageId);
            }
        }
        /// <summary>
        /// Unlike SaveSettings, this won't open a transaction in case that you don't need one, in case you are doing a whole bunch of attribute manipulation all within one directoryserver transaction
        /// This allows us to be smarter on the server side, do more saving in once trip, and therefore be more efficient all around.
        /// </summary>
        /// <param name="_dirSrvC"></param>
        /// <param name="_pageId"></param>
        /// <param name="_pageKind"></param>
        public virtual void SaveSettingsWithinTrans(DirectoryServerClient _dirSrvC, uint _pageId, uint _pageKind)
        {
            // The caller must already have a modification open on _pageId. It applies the same
            // interviewer id skip as SaveSettings, and exceptions reach the caller.
            if (settings.Count == 0)
                return; // nothing to save

            try
            {
                foreach (System.Collections.DictionaryEntry settingPair in settings)
                {
                    string key = settingPair.Key.ToString();
                    string val = settingPair.Value.ToString();
                    if (key.ToLower() == "interviewerprojectid" && (val.Length == 0 || val.Trim() == "0"))
                        continue; // jump over and do not save
                    uint retCodeSetting = _dirSrvC.SetStringItemPageField(_pageId, _pageKind, key, val);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Erases settings from the pronto.ini based on settingsNames.  Leave settingsNames null in order to erase all of the values
        /// </summary>
        /// <param name="_dirSrvC"></param>
        /// <param name="_deploymentID"></param>
        /// <param name="_pageKind"></param>
        public virtual void EraseSettings(DirectoryServerClient _dirSrvC, uint _deploymentID, uint _pageKind, params string[] settingsNames)
        {
            // For each name, deletes name[0], name[1] and so on while that key exists in the page
            // properties fetched before the loop, stopping at the first missing index. Example:
            // with Msg[0], Msg[1] and Msg[3], only [0] and [1] are deleted. Keys without an index
            // are never touched, and an empty names array deletes nothing.
            try
            {
                IVxProject project = _dirSrvC.GetProject(_deploymentID);
                SortedListEx pageSettings = (SortedListEx)(object)project.GetPageProperties(_pageKind);

                uint retCode = 0;
                retCode = _dirSrvC.StartModification(_deploymentID);
                if (retCode != DirSrvCDLLWrapper.S_OK)
                {
                    VxLogger.Instance.LogError("Unable to erase settings. DeploymentID:" + _deploymentID + "  \r\n" + DirSrvCDLL.GetErrorDescription(retCode));
                    return;
                }

                foreach (string settingName in settingsNames)
                {
                    uint i = 0;
                    while (pageSettings.ContainsKey(settingName + "[" + i + "]"))
                    {
                        _dirSrvC.DeleteItemPageField(_deploymentID, _pageKind, settingName + "[" + i + "]");
                        i++;
                    }
                }
            }
            finally
            {
                // Runs even when GetProject or StartModification fails, because the finally covers
                // the whole body.
                _dirSrvC.StopModification(_deploymentID);
            }
        }
        /// <summary>
        /// Unlike EraseSettings, this won't open a transaction in case that you don't need one, in case you are doing a whole bunch of attribute manipulation all within one directoryserver transaction
        /// This allows us to be smarter on the server side, do more saving in once trip, and therefore be more efficient all around.
        /// </summary>
        /// <param name="_dirSrvC"></param>
        /// <param name="_deploymentID"></param>
        /// <param name="_pageKind"></param>
        public virtual void EraseSettingsWithinTrans(DirectoryServerClient _dirSrvC, uint _deploymentID, uint _pageKind, params string[] settingsNames)
        {
            // Same index walk as EraseSettings, but it opens no modification, so the caller must
            // hold one on _deploymentID.
            IVxProject project = _dirSrvC.GetProject(_deploymentID);
            SortedListEx pageSettings = (SortedListEx)(object)project.GetPageProperties(_pageKind);
            
            try
            {
                foreach (string settingName in settingsNames)
                {
                    uint i = 0;
                    while (pageSettings.ContainsKey(settingName + "[" + i + "]"))
                    {
                        _dirSrvC.DeleteItemPageField(_deploymentID, _pageKind, settingName + "[" + i + "]");
                        i++;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
           
        }
        /// <summary>
        /// This assumes that all of the items start at the same index and that they iterate sequentially.
        /// Because of this, we can save a LOT of comm server calls
        /// Since this menthod applies specially to error messages (because of the way that we store them),it's now here.
        /// </summary>
        public void EraseSettingsEx(DirectoryServerClient _dirSrvC, uint _deploymentID, uint _pageKind, uint _startIndex, params string[] settingsNames)
        {
            // Each name's walk starts at _startIndex instead of 0. Example: with _startIndex 2,
            // Err[2] and Err[3] are deleted while Err[0] is kept; if Err[2] is missing, nothing is
            // deleted for that name.
            IVxProject project = _dirSrvC.GetProject(_deploymentID);
            SortedListEx pageSettings = (SortedListEx)(object)project.GetPageProperties(_pageKind);
            
            try
            {
                uint retCode = 0;
                retCode = _dirSrvC.StartModification(_deploymentID);
                if (retCode != DirSrvCDLLWrapper.S_OK)
                {
                    VxLogger.Instance.LogError("Unable to eraseSettingsEx settings. DeploymentID:" + _deploymentID + "  \r\n" + DirSrvCDLL.GetErrorDescription(retCode));
                    return;
                }
                foreach (string settingName in settingsNames)
                {
                    uint i = _startIndex;
                    while (pageSettings.ContainsKey(settingName + "[" + i + "]"))
                    {
                        _dirSrvC.DeleteItemPageField(_deploymentID, _pageKind, settingName + "[" + i + "]");
                        i++;
                    }
                }
            }
            finally
            {
                _dirSrvC.StopModification(_deploymentID);
            }
        }
       
    }

    /// <summary>
    /// Panel settings stored under keys that carry "Panel." in the key text itself. Flags are
    /// stored as "1" or "0" and only "1" reads as true.
    /// </summary>
    [Serializable]
    public class PanelCompatibleProjectDeploymentSettings : ProjectDeploymentSettings
    {
        public PanelCompatibleProjectDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public PanelCompatibleProjectDeploymentSettings()
        {
        }

        public Boolean PanelEnabled
        {
            get { return (GetSettingValueString("Panel.IsPanelEnabled", "0") == "1") ? true : false; }
            set { SetSettingValueString("Panel.IsPanelEnabled", ProjectDeploymentSettings.BoolToNumStr(value)); }
        }

        public Boolean IsPanelRecruitmentSurvey
        {
            get { return (GetSettingValueString("Panel.IsRecruitmentSurvey", "0") == "1") ? true : false; }
            set { SetSettingValueString("Panel.IsRecruitmentSurvey", ProjectDeploymentSettings.BoolToNumStr(value)); }
        }

        /// <summary>
        /// Stored in invariant number form; unparseable text reads as 0.
        /// </summary>
        public Double PanelRewardValue
        {
            get { return GetSettingValueDouble("Panel.RewardValue", 0d); }
            set { SetSettingValueDouble("Panel.RewardValue", value); }
        }

        public Boolean IsPanelInvitationRequired
        {
            get { return (GetSettingValueString("Panel.IsInvitationRequired", "0") == "1") ? true : false; }
            set { SetSettingValueString("Panel.IsInvitationRequired", ProjectDeploymentSettings.BoolToNumStr(value)); }
        }

        /// <summary>
        /// The property name differs from the stored key, which is "Panel.RequiredPanelistCount".
        /// </summary>
        public int RequiredPanelListCount
        {
            get { return GetSettingValueInt("Panel.RequiredPanelistCount", 0); }
            set { SetSettingValueInt("Panel.RequiredPanelistCount", value); }
        }
        
        
        

        /// <summary>
        /// Stored as the number returned by Tools.ElapsedTime and turned back with
        /// Tools.GetDateTime. A missing key stores "0" and reads as GetDateTime(0).
        /// </summary>
        public DateTime StartingDate
        {
            get
            {
                double settingValue = GetSettingValueDouble("Panel.StartingDate", 0);
                return Torrira.Common.DateAndTime.Tools.GetDateTime(settingValue);
            }
            set
            {
               double settingValue = Torrira.Common.DateAndTime.Tools.ElapsedTime(value);
               SetSettingValueDouble("Panel.StartingDate", settingValue);
            }
        }
        
        /// <summary>
        /// Same numeric storage as StartingDate, under key "Panel.EndingDate".
        /// </summary>
        public DateTime EndingDate
        {
            get
            {
                double settingValue = GetSettingValueDouble("Panel.EndingDate", 0);
                return Torrira.Common.DateAndTime.Tools.GetDateTime(settingValue);
            }
            set
            {
                double settingValue = Torrira.Common.DateAndTime.Tools.ElapsedTime(value);
                SetSettingValueDouble("Panel.EndingDate", settingValue);
            }
        }
    }

    /// <summary>
    /// This class is useful so that the QueueClient can not modify the PidList if nothing has changed
    /// </summary>
    [Serializable]
    public class ModuleUserUpdate
    {
        /// <summary>
        /// Both lists start empty, so they are never null unless a caller assigns null through the
        /// setters.
        /// </summary>
        private List<uint> removedUser;
        private List<uint> addedUser;

        public ModuleUserUpdate()
        {
            this.removedUser = new List<uint>();
            this.addedUser = new List<uint>();
        }

        /// <summary>
        /// The setter replaces the list reference; it does not copy the given items.
        /// </summary>
        public List<uint> RemovedUser
        {
            get { return this.removedUser; }
            set { this.removedUser = value; }
        }

        /// <summary>
        /// The setter replaces the list reference; the caller's list is kept and later changes to
        /// it show up here.
        /// </summary>
        public List<uint> AddedUser
        {
            get { return this.addedUser; }
            set { this.addedUser = value; }
        }
    }
}
