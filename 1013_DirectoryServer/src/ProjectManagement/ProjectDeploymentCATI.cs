/*
 * Wraps a CATI deployment page together with its search question list. The constructor takes the
 * page type and the property list for Kind from the base class's Project. It then builds two
 * objects over that same property list: a CATIDeploymentSettings with typed accessors, and a
 * SearchQuestion. SearchQuestion keeps an ordered list of strings as indexed entries in which slot
 * 0 holds the count. It writes them in memory and persists them by erasing the search-question
 * entries and saving inside one StartModification/StopModification bracket on the server.
 */
using System;
using System.Windows;

using System.Collections.Generic;
using Torrira.Common.Collections;
using Torrira.Common.Logging;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectDeploymentCATI : ProjectDeploymentUserContainer, ICustomizableAppearance
    {

        #region private members

        private SortedListEx properties;

        protected CATIDeploymentSettings deploymentSettings;
        protected AppearanceSettings appearanceSettings;

        protected SearchQuestion _searchQuestion;

        #endregion

        #region constructors / destructor

        /// <summary>
        /// Passes 1002 as the page kind. Unlike the CAPI wrapper, it reads the project through the
        /// base class's Project property.
        /// </summary>
        public ProjectDeploymentCATI(ProjectContainer _projectContainer, uint _projectId)
            : base(_projectContainer, _projectId, 1002)
        {

            DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();

            PageType = this.Project.GetPageType(this.Kind);

            properties = (SortedListEx)this.Project.GetPageProperties(this.Kind);

            // Both the settings object and the SearchQuestion are built over the same properties
            // list, and the result of Clone is what gets stored.
            deploymentSettings = (CATIDeploymentSettings)new CATIDeploymentSettings(properties).Clone();

            _searchQuestion = (SearchQuestion)(new SearchQuestion(_projectContainer, this.Project, properties)).Clone();
        }




        #endregion;


        #region Properties

        public CATIDeploymentSettings DeploymentSettings { get { return deploymentSettings; } }

        public AppearanceSettings AppearanceSettings
        {
            get { return appearanceSettings; }
            set { appearanceSettings = value; }
        }

        /// <summary>
        /// Gives access to the object that reads, writes, erases and saves the indexed search
        /// question entries.
        /// </summary>
        public SearchQuestion SearchQuestion
        {
            get { return (this._searchQuestion); }
        }
        #endregion

        public SortedListEx GetSettings()
        {
            return properties;
        }
    }


    /// <summary>
    /// Keeps an ordered list of strings in the page settings under keys built from
    /// SearchQuestionKey. Entry 0 holds the count, and entries 1 to n hold the values.
    /// </summary>
    [Serializable]
    public class SearchQuestion : ProjectDeploymentSettings
    {
        /// <summary>
        /// The index is filled in with string.Format. For example, index 2 gives
        /// "SearchQuestion[2]".
        /// </summary>
        public const string SearchQuestionKey = "SearchQuestion[{0}]";
        /// <summary>
        /// This filter is passed to EraseSettingsWithinTrans so that the search question entries
        /// are the ones cleared.
        /// </summary>
        private const string _searchQuestionFilter = "SearchQuestion";

        public SortedListEx _localSettings { get; set; }
        public ProjectContainer ProjectContainer { get; set; }

        public IVxProject Project { get; set; }

        /// <summary>
        /// Fixed at 1002. GetSearchQuestions and EraseSettings use it to reload page properties,
        /// while SaveSettings uses the kind it is given.
        /// </summary>
        public uint Kind
        {
            get { return (1002); }
        }

        public SearchQuestion() : base()
        { }

        /// <summary>
        /// Stores the same property list twice: as the base settings and as _localSettings.
        /// </summary>
        public SearchQuestion(ProjectContainer _projectContainer, IVxProject _project, SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            this._localSettings = _pageProperties;
            this.Project = _project;
            this.ProjectContainer = _projectContainer;
        }

        public string CreateNewSettingEntryKey(int _index)
        {
            return (string.Format(SearchQuestionKey, _index));
        }

        // returns a list of EQIDs
        public string[] GetSearchQuestions()
        {
            List<string> _List = new List<string>();
            DirectoryServerClient dirSrvC = this.ProjectContainer.GetDirectoryServerClient();

            // Replaces _localSettings with a fresh read from the project on every call, so edits
            // made through SetSearchQuestions that are not yet saved are not seen here.
            _localSettings = (SortedListEx)this.Project.GetPageProperties(this.Kind);

            // The count comes from entry 0, defaulting to "0". For example, entries [0]="2",
            // [1]="A", [2]="B" give {"A","B"}. Convert.ToInt32 throws FormatException if the count
            // text is not numeric.
            int _totalCount = Convert.ToInt32(_localSettings.GetStringValue(CreateNewSettingEntryKey(0), "0"));
            for (int i = 1; i <= _totalCount; i++)
            {
                // An index missing between 1 and the count is skipped, so the result can be
                // shorter than the stored count.
                if (this._localSettings.ContainsKey(CreateNewSettingEntryKey(i)))
                {
                    _List.Add(_localSettings.GetStringValue(CreateNewSettingEntryKey(i), "0"));
                }
            }
            return (_List.ToArray());
        }


        // _list == null is valid
        public void SetSearchQuestions(string[] _list)
        {
            // Writes to the base Settings list rather than to _localSettings.
            SortedListEx _settings = this.Settings;

            // The total number of settings is read once, before any removal, and keys
            // SearchQuestion[0] through SearchQuestion[count-1] are removed. For example, with 10
            // settings the keys [0] to [9] are removed whether or not they exist.
            int _count = _settings.Count;
            for (int i = 0; i < _count; i++)
            {
                string key = string.Format(SearchQuestionKey, i);
                _settings.Remove(key);
            }

            if (_list == null)
            {
                // A null list is stored as a count of "0" with no value entries.
                this.SetSettingValueString(string.Format(SearchQuestionKey, 0), "0");
            }
            else
            {
                // total count
                this.SetSettingValueString(string.Format(SearchQuestionKey, 0), _list.Length.ToString());
                for (int i = 0; i < _list.Length; i++)
                {
                    // Values start at index 1 because slot 0 holds the count. For example,
                    // {"A","B"} writes [0]="2", [1]="A", [2]="B".
                    this.SetSettingValueString(string.Format(SearchQuestionKey, i + 1), _list[i]);
                }
            }
        }

        /// <summary>
        /// Erases the search question entries on the server for _pageId, then reloads
        /// _localSettings from the project.
        /// </summary>
        public void EraseSettings(DirectoryServerClient _dirSrvC, uint _pageId)
        {
            try
            {
                uint uiError = (uint)_dirSrvC.StartModification(_pageId);
                // Any nonzero code is logged and the method returns. The finally block still calls
                // StopModification on that early return.
                if (uiError != 0)
                {
                    VxLogger.Instance.LogError("Unable to erase Settings. PageID:" + _pageId.ToString() + "  \r\n" + DirSrvCDLL.GetErrorDescription(uiError));
                    return;
                }

                this.EraseSettingsWithinTrans(_dirSrvC, _pageId, this.Kind, new string[] { _searchQuestionFilter });

                // Retreive the modified properties
                _localSettings = (SortedListEx)this.Project.GetPageProperties(this.Kind);
            }
            finally
            {
                _dirSrvC.StopModification(_pageId);
            }
        }

        /// <summary>
        /// The erase and the save run inside the same modification bracket, so entries under the
        /// SearchQuestion filter are cleared before the current ones are written.
        /// </summary>
        public override void SaveSettings(DirectoryServerClient _dirSrvC, uint _pageId, uint _pageKind)
        {
            try
            {
                uint uiError = (uint)_dirSrvC.StartModification(_pageId);
                if (uiError != 0)
                {
                    VxLogger.Instance.LogError("Unable to save Settings. PageID:" + _pageId.ToString() + "  \r\n" + DirSrvCDLL.GetErrorDescription(uiError));
                    return;
                }
                this.EraseSettingsWithinTrans(_dirSrvC, _pageId, _pageKind, new string[] { _searchQuestionFilter });
                this.SaveSettingsWithinTrans(_dirSrvC, _pageId, _pageKind);
            }
            finally
            {
                _dirSrvC.StopModification(_pageId);
            }
        }
    }

    /// <summary>
    /// Summary description for CATIDeploymentSettings
    /// </summary>
    [Serializable]
    public class CATIDeploymentSettings : PanelCompatibleProjectDeploymentSettings
    {
        /// <summary>
        /// Stored as its integer value under CaseRetrievalOption; a missing key reads as Blocked
        /// (1).
        /// </summary>
        public enum CaseRetrievalOption
        {
            Blocked = 1, Unrestricted = 2, Restricted = 3
        }
        /// <summary>
        /// Stored as its integer value under SampleMode; a missing key reads as Test (2).
        /// </summary>
        public enum SampleMode
        {
            UseSample = 1, Test = 2, NewRecord = 3
        }

        #region constructor
        public CATIDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {

        }
        public CATIDeploymentSettings()
        {
        }
        #endregion

        #region public properties

        public int WebStoreId
        {
            get { return this.GetSettingValueInt("WebStoreId", 0); }
            set
            {
                this.SetSettingValueInt("WebStoreId", value);
            }
        }

        public int QuestionnaireId
        {
            // an item in SortedListEx
            get { return this.GetSettingValueInt("QuestionnaireId", 0); }
            set
            {
                this.SetSettingValueInt("QuestionnaireId", value);
            }
        }

        public CaseRetrievalOption CaseRetrieval
        {
            // The stored integer is cast without range checking, so a value such as 9 yields an
            // enum value that has no named member.
            get { return (CaseRetrievalOption)(this.GetSettingValueInt("CaseRetrievalOption", (int)(CaseRetrievalOption.Blocked))); }
            set { this.SetSettingValueInt("CaseRetrievalOption", (int)value); }
        }

        public SampleMode InterviewSampleMode
        {
            get { return (SampleMode)(this.GetSettingValueInt("SampleMode", (int)(SampleMode.Test))); }
            set { this.SetSettingValueInt("SampleMode", (int)value); }
        }

        /// <summary>
        /// The language code is stored under LANGUAGE and reads "EN" when absent.
        /// </summary>
        public string Language
        {
            get { return this.GetSettingValueString("LANGUAGE", "EN"); }
            set { this.SetSettingValueString("LANGUAGE", value); }
        }

        public bool DataEntryMode
        {
            get { return (this.GetSettingValueBool("DataEntryMode", false)); }
            set { this.SetSettingValueBool("DataEntryMode", value); }
        }

        public bool UseCATILayout
        {
            // This flag is stored under the key VCCMODEL and reads true when the key is absent.
            get { return (this.GetSettingValueBool("VCCMODEL", true)); }
            set { this.SetSettingValueBool("VCCMODEL", value); }
        }

        public int AssociateAcdProjectId
        {
            get { return (this.GetSettingValueInt("AssociatedAcdProjectId", 0)); }
            set { this.SetSettingValueInt("AssociatedAcdProjectId", value); }
        }

        public int AppearanceVersion
        {
            get { return GetSettingValueInt("AppearanceVersion", 0); }
            set { SetSettingValueInt("AppearanceVersion", value); }
        }

        public bool SoftPrompting
        {
            // Reads true when absent, and AutomaticNewCaseDelivery below reads false.
            get { return this.GetSettingValueBool("SOFTPROMPTENABLED", true); }
            set { this.SetSettingValueBool("SOFTPROMPTENABLED", value); }
        }

        public bool AutomaticNewCaseDelivery
        {
            get { return this.GetSettingValueBool("AUTOMATICNEWCASEDELIVERY", false); }
            set { this.SetSettingValueBool("AUTOMATICNEWCASEDELIVERY", value); }
        }

        /// <summary>
        /// Both pool sizes read 0 when their keys are absent.
        /// </summary>
        public int MinContextPoolSize
        {
            get { return this.GetSettingValueInt("MinContextPoolSize", 0); }
            set { this.SetSettingValueInt("MinContextPoolSize", value); }
        }

        public int MaxContextPoolSize
        {
            get { return this.GetSettingValueInt("MaxContextPoolSize", 0); }
            set { this.SetSettingValueInt("MaxContextPoolSize", value); }
        }

        #endregion
    }
}
