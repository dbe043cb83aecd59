/*
 * Extends ProjectDeploymentSettings with one typed accessor that reads and writes the
 * InterviewerProjectId entry of the underlying page property list.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class CAPISettings : ProjectDeploymentSettings
    {
        #region "Constructors"

        public CAPISettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CAPISettings()
            : base()
        {
        }

        #endregion

        #region "Properties"

        public int InterviewerProjectId
        {
            // Reads 0 when the entry is absent; the key string is the same one
            // CommonSettings.InterviewerProjectId uses.
            get { return GetSettingValueInt("InterviewerProjectId", 0); }
            set { SetSettingValueInt("InterviewerProjectId", value); }
        }

        #endregion
    }
}
