/*
 * Wraps a CAWI deployment page and exposes its settings through CAWIDeploymentSettings. The
 * constructor loads the project from the container's directory server client and copies its page
 * type, name and ID. It then reads the page property list for Kind and builds the settings object
 * over it. The typed properties read and write named entries of that list, falling back to a
 * default when an entry is missing.
 */
using System;

using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// Derives from ProjectDeployment directly and passes kind 1002, the same kind as CATI; the
    /// factory tells them apart by page type, 1 for CAWI and 2 for CATI.
    /// </summary>
    [Serializable]
    public class ProjectDeploymentCAWI : ProjectDeployment
    {
        #region private members

        private IVxProject project;
        private SortedListEx properties;

        protected CAWIDeploymentSettings deploymentSettings;
        protected AppearanceSettings appearanceSettings;

        #endregion
        #region constructor / destructor

        public ProjectDeploymentCAWI(ProjectContainer _projectContainer, uint _projectId)
            : base(_projectContainer, _projectId, 1002)
        {
            // The project must be fetched before PageType, Name, ID and the property list can be
            // read from it.
            project = _projectContainer.GetDirectoryServerClient().GetProject(_projectId);
            PageType = project.GetPageType(Kind);
            Name = project.Name;
            ID = project.ID;

            properties = (SortedListEx)project.GetPageProperties(Kind);

            // The field keeps the result of Clone, while GetSettings returns the original
            // properties list.
            deploymentSettings = (CAWIDeploymentSettings)(new CAWIDeploymentSettings(properties).Clone());
        }
        #endregion;

        #region Properties

        public CAWIDeploymentSettings DeploymentSettings { get { return deploymentSettings; } }

        #endregion

        #region Appearance

        /// <summary>
        /// appearance settings object
        /// </summary>
        public AppearanceSettings AppearanceSettings
        {
            // No constructor here assigns appearanceSettings, so this returns null until it is
            // set.
            get { return appearanceSettings; }
            set { appearanceSettings = value; }
        }
        #endregion

        public SortedListEx GetSettings()
        {
            return properties;
        }
    }


    /// <summary>
    /// Summary description for CAWIDeploymentSettings
    /// </summary>
    [Serializable]
    public class CAWIDeploymentSettings : PanelCompatibleProjectDeploymentSettings
    {
        /// <summary>
        /// Adds RestrictedPinAccess (4) to the three modes shared with CATI, and is stored as an
        /// integer under SampleMode.
        /// </summary>
        public enum SampleMode { UseSample = 1, Test = 2, NewRecord = 3, RestrictedPinAccess = 4 }

        #region constructor
        public CAWIDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {

        }
        public CAWIDeploymentSettings()
        {
        }
        #endregion

        #region public properties


        /// <summary>
        /// Stored under USRNAME; the password below is stored under PASSWORD.
        /// </summary>
        public string Username
        {
            get { return this.GetSettingValueString("USRNAME", ""); }
            set { this.SetSettingValueString("USRNAME", value); }
        }
        public string Password
        {
            get { return this.GetSettingValueString("PASSWORD", ""); }
            set { this.SetSettingValueString("PASSWORD", value); }
        }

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
            get { return this.GetSettingValueInt("QuestionnaireId", 0); }
            set
            {
                this.SetSettingValueInt("QuestionnaireId", value);
            }
        }

        public SampleMode InterviewSampleMode
        {
            // The stored integer is cast without a range check; a missing key reads as Test (2).
            get { return (SampleMode)(this.GetSettingValueInt("SampleMode", (int)(SampleMode.Test))); }
            set { this.SetSettingValueInt("SampleMode", (int)value); }
        }

        public string Language
        {
            get { return this.GetSettingValueString("LANGUAGE", "EN"); }
            set { this.SetSettingValueString("LANGUAGE", value); }
        }

        public string StartPageURL
        {
            // The start page is stored under STARTPAGE.
            get { return (this.GetSettingValueString("STARTPAGE", "")); }
            set { this.SetSettingValueString("STARTPAGE", value); }
        }

        public string ExitURL
        {
            get { return this.GetSettingValueString("EXITURL", ""); }
            set { this.SetSettingValueString("EXITURL", value); }
        }

        public bool InheritExitURL
        {
            // Reads true when absent, and is stored under INH_EXITURL next to EXITURL.
            get { return (this.GetSettingValueBool("INH_EXITURL", true)); }
            set { this.SetSettingValueBool("INH_EXITURL", value); }
        }

        public int AppearanceVersion
        {
            get { return GetSettingValueInt("AppearanceVersion", 0); }
            set { SetSettingValueInt("AppearanceVersion", value); }
        }

        public bool SoftPrompting
        {
            // Reads true when the SOFTPROMPTENABLED key is absent.
            get { return this.GetSettingValueBool("SOFTPROMPTENABLED", true); }
            set { this.SetSettingValueBool("SOFTPROMPTENABLED", value); }
        }

        #endregion
    }
}
