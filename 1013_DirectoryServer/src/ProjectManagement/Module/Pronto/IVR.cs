/*
 * Wraps an IVR project page as a module. The base constructor loads the page of the given kind,
 * ConfigurationPage by default, and this constructor wraps its properties in IvrDeploymentSettings
 * and keeps the Clone. It derives from ProntoModule directly, so it has no UserContainer.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	/// <summary>
	/// IVR module with its deployment settings.
	/// </summary>	
	[Serializable]
	public class IVR : ProntoModule
	{
        #region Constructors
        protected IvrDeploymentSettings deploymentSettings;
        public IVR(ProjectContainer _projectContainer, uint _prontoProjectId, uint pageKind = (uint)Project_PageKind.ConfigurationPage)
            : base(_projectContainer, _prontoProjectId, pageKind)
        {
            // pageProperties is filled by the base constructor, which runs before this body.
            SortedListEx deploymentSorted = pageProperties;
            deploymentSettings = (IvrDeploymentSettings)new IvrDeploymentSettings(deploymentSorted).Clone();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the deployment settings for the IVR Module
        /// </summary>
        public IvrDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }
        #endregion
	}
}
