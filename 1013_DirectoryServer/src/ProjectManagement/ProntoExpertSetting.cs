using Vx_Common;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// The VxProntoExpertSetting: Stores the data of  Expert Module Deployment Settings
    /// </summary>
    [System.Serializable]
    public class ProntoExpertSetting : ProjectDeploymentSettings
    {
        #region Constructor
        /// <summary>
        /// Holds no properties of its own; every value comes through the base settings.
        /// </summary>
        public ProntoExpertSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public ProntoExpertSetting()
        {

        }
        #endregion
    }

}
