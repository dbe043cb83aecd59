/*
 * Wraps a CAPI deployment page of a directory server project so its settings can be read and
 * changed through typed properties. The constructor loads the project through the container's
 * directory server client and copies its page type, name and ID. It then reads the page's property
 * list for Kind and builds a CAPIDeploymentSettings object over it. SaveSettings hands that
 * settings object back to the server for a given page. ProjectDeploymentCAPIBB adds no behavior of
 * its own and exists as a distinct type, which the factory uses for CAPI page type 2.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectDeploymentCAPI : ProjectDeploymentUserContainer, ICustomizableAppearance
    {
        #region private members

        private IVxProject project;
        private SortedListEx properties;

        protected CAPIDeploymentSettings deploymentSettings;
        protected AppearanceSettings appearanceSettings;

        #endregion

        #region constructors / destructor

        /// <summary>
        /// Passes 1005 to the base as the page kind. The project must be fetched first, because
        /// PageType, Name, ID and the property list are all read from it.
        /// </summary>
        public ProjectDeploymentCAPI(ProjectContainer _projectContainer, uint _projectId)
            : base(_projectContainer, _projectId, 1005)
        {
            project = _projectContainer.GetDirectoryServerClient().GetProject(_projectId);
            PageType = project.GetPageType(Kind);
            Name = project.Name;
            ID = project.ID;

            // The cast assumes GetPageProperties returns a SortedListEx; any other runtime type
            // makes it throw InvalidCastException.
            properties = (SortedListEx)project.GetPageProperties(Kind);

            // The field keeps the result of Clone, not the instance built over properties, while
            // GetSettings still returns the properties list itself.
            deploymentSettings = (CAPIDeploymentSettings)(new CAPIDeploymentSettings(properties)).Clone();
        }
        #endregion

        #region Properties

        public CAPIDeploymentSettings DeploymentSettings { get { return deploymentSettings; } }

        #endregion

        #region Interface ICustomizableAppearance

        /// <summary>
        /// Nothing in these constructors assigns appearanceSettings, so this property returns null
        /// until a caller sets it.
        /// </summary>
        public AppearanceSettings AppearanceSettings
        {
            get { return appearanceSettings; }
            set { appearanceSettings = value; }
        }
        #endregion

        public SortedListEx GetSettings()
        {
            return properties;
        }

        /// <summary>
        /// Uses the client of the container passed in, not the one used at construction; _pageId
        /// and _pageKind go through to the settings object unchanged.
        /// </summary>
        public void SaveSettings(ProjectContainer _container, uint _pageId, uint _pageKind)
        {
            this.DeploymentSettings.SaveSettings(_container.GetDirectoryServerClient(), _pageId, _pageKind);
        }
    }

    [Serializable]
    public class ProjectDeploymentCAPIBB : ProjectDeploymentCAPI
    {
        public ProjectDeploymentCAPIBB(ProjectContainer _projectContainer, uint _prontoProjectId)
            : base(_projectContainer, _prontoProjectId)
        {
        }
    }


    [Serializable]
    public class CAPIDeploymentSettings : ProjectDeploymentSettings
    {
        #region constructor
        public CAPIDeploymentSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }
        public CAPIDeploymentSettings()
        {
        }
        #endregion

        #region properties

        /// <summary>
        /// Reads 0 when the QuestionnaireId key is absent.
        /// </summary>
        public int QuestionnaireId
        {
            // an item in SortedListEx
            get { return this.GetSettingValueInt("QuestionnaireId", 0); }
            set
            {
                this.SetSettingValueInt("QuestionnaireId", value);
            }
        }

        public bool UseCatiScreenModel
        {
            // an item in SortedListEx
            get
            {
                return (this.GetSettingValueBool("UseCatiScreenModel", false));
            }
            set
            {
                this.SetSettingValueBool("UseCatiScreenModel", value);
            }
        }

        public bool AllowTestQuestionnaire
        {
            // an item in SortedListEx
            get
            {
                return (this.GetSettingValueBool("AllowTestQuestionnaire", false));
            }
            set
            {
                this.SetSettingValueBool("AllowTestQuestionnaire", value);
            }
        }

        /// <summary>
        /// Derived from the integer SampleMode entry rather than stored as a bool.
        /// </summary>
        public bool AllowSampleCreation
        {
            // an item in SortedListEx
            get
            {
                // A stored value of 1, or a missing key through the default of 1, means false; any
                // other value means true. For example, SampleMode 0 gives true and SampleMode 1
                // gives false.
                if (1 == this.GetSettingValueInt("SampleMode", 1))
                {
                    return (false);
                }
                else
                {
                    return (true);
                }
            }
            set
            {
                // The mapping is inverted: false stores 1 and true stores 0, so a set followed by
                // a get returns the value that was set.
                if (value == false)
                {
                    this.SetSettingValueInt("SampleMode", 1);
                }
                else
                {
                    this.SetSettingValueInt("SampleMode", 0);
                }
            }
        }


        /// <summary>
        /// Reads 0 when the DispatchedCases key is absent.
        /// </summary>
        public int DispatchedCases
        {
            get { return GetSettingValueInt("DispatchedCases", 0); }
            set { SetSettingValueInt("DispatchedCases", value); }
        }

        public int AppearanceVersion
        {
            get { return GetSettingValueInt("AppearanceVersion", 0); }
            set { SetSettingValueInt("AppearanceVersion", value); }
        }

        #endregion
    }
}
