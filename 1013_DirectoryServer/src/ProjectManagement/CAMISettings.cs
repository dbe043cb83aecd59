/*
 * Declares the CAMI deployment settings type, which adds no properties of its own and is built
 * from a page property list or empty through ProjectDeploymentSettings.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class CAMISettings : ProjectDeploymentSettings
    {
        #region "Constructors"

        public CAMISettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CAMISettings()
            : base()
        {
        }

        #endregion
    }
}
