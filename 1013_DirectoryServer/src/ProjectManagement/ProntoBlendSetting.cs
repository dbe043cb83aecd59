/*
 * Blend deployment settings with no members of their own. Both constructors only reach the
 * ProjectDeploymentSettings base, and one of them passes page properties.
 */
using System;


using Vx_Common;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// The Blend module settings.
    /// </summary>
    [Serializable]
    public class ProntoBlendSetting : ProjectDeploymentSettings
    {
        #region Constructor
        public ProntoBlendSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
		{
		}

        public ProntoBlendSetting()
        {

        }
        #endregion
    }

}
