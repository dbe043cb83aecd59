/*
 * Builds the inbound IVRMM module from two projects. Its own page, ConfigurationPage unless
 * another kind is passed, gives InIvrmmDeploymentSettings. The project named by IvrMMProviderId
 * supplies the IvrMMServerPage used for IvrmmServerSettings. Both settings objects are Clone
 * results that are kept for the life of the module.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	/// <summary>
	/// Inbound IVRMM module with its IVRMM server settings.
	/// </summary>	
	[Serializable]
	public class IVRMMInbound : ProntoModuleUserContainer
	{
        #region Constructors
        protected InIvrmmDeploymentSettings deploymentSettings;
        private IvrmmServerSettings _ivrmmServerSettings;
        public IVRMMInbound(ProjectContainer _projectContainer, uint _prontoProjectId, uint pageKind = (uint)Project_PageKind.ConfigurationPage)
            : base(_projectContainer, _prontoProjectId, pageKind)
        {
            // Get the IvrMM Properties
            SortedListEx deploymentSorted = pageProperties;
            deploymentSettings = (InIvrmmDeploymentSettings)new InIvrmmDeploymentSettings(deploymentSorted).Clone();

            // The provider id is read from the settings built just above, so these lines cannot be
            // reordered. The server project is fetched through the container's directory server
            // client.
            uint ivrmmServerId = (uint)deploymentSettings.IvrMMProviderId;
            IVxProject ivrmmServer = _projectContainer.GetDirectoryServerClient().GetProject(ivrmmServerId);

            SortedListEx ivrmmServerSorted = (SortedListEx)ivrmmServer.GetPageProperties((uint)Project_PageKind.IvrMMServerPage);
            _ivrmmServerSettings = (IvrmmServerSettings)new IvrmmServerSettings(ivrmmServerSorted).Clone();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the deployment settings for the InIVRMM Module
        /// </summary>
        public InIvrmmDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        public IvrmmServerSettings IvrmmServerSettings
        {
            get
            {
                return _ivrmmServerSettings;
            }
        }
        #endregion
	}
}
