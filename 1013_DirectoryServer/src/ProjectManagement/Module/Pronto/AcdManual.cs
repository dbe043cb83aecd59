/*
 * Builds the manual ACD module. Like the ACD module, it reads the page type and properties for
 * this.Kind, which comes here from AcdManualConfigurationPage. It wraps the properties in the same
 * ACDDeploymentSettings type and keeps the Clone result.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	//---------------------------------------------------------------
	/// <summary>
	/// ACD manual Module that manages users, deployment settings of the ACD manual module. 
	/// </summary>	
	[Serializable]
	public class AcdManual : ProntoModuleUserContainer 
	{
        protected SortedListEx properties;
		#region Constructors
		public AcdManual(ProjectContainer _projectContainer, uint _prontoProjectId):base(_projectContainer,_prontoProjectId, (uint)Project_PageKind.AcdManualConfigurationPage)
        {
            this.PageType = Project.GetPageType(this.Kind);
            this.properties = (SortedListEx)Project.GetPageProperties(this.Kind);
            _deploymentSettings = (ACDDeploymentSettings)new ACDDeploymentSettings(properties).Clone();
 			
		}
		#endregion

        #region Methods
        /// <summary>
        /// Returns the same list reference the constructor stored, not the cloned settings object
        /// exposed by DeploymentSettings.
        /// </summary>
        public ISortedListEx GetSettings()
        {
            return properties;
        }

        #endregion
		#region Properties
        private ACDDeploymentSettings _deploymentSettings;
        public ACDDeploymentSettings DeploymentSettings
        {
            get { return _deploymentSettings; }
        }
		#endregion

	}
}
