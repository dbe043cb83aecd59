/*
 * Builds the preview dialing module from its configuration page, wrapping the page properties in
 * PreviewDeploymentSettings and keeping the Clone. Unlike the other dialing modules, it looks up
 * no case provider project, but it still carries a UserContainer through its base class.
 */
using System;
using Torrira.Common.Collections;
using Torrira.Common.Logging;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	/// <summary>
	/// Preview dialing module with its deployment settings.
	/// </summary>	
	[Serializable]
	public class Preview : ProntoModuleUserContainer
	{
        #region Constructors
        protected PreviewDeploymentSettings deploymentSettings;
        public Preview(ProjectContainer _projectContainer, uint _prontoProjectId)
            : base(_projectContainer, _prontoProjectId, (uint)Project_PageKind.ConfigurationPage)
        {
            // pageProperties is filled by the base constructor before this body runs.
            SortedListEx deploymentSorted = pageProperties;
            deploymentSettings = (PreviewDeploymentSettings)new PreviewDeploymentSettings(deploymentSorted).Clone();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the deployment settings for the Preview Module
        /// </summary>
        public PreviewDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }
        #endregion
	}
}
