/*
 * Builds the ACD configuration module. The base is given the AcdConfigurationPage kind, and the
 * constructor then reads the page type and page properties for this.Kind from Project. GetSettings
 * returns that raw property list, while DeploymentSettings holds the Clone of an
 * ACDDeploymentSettings built over the same list.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	//---------------------------------------------------------------
	/// <summary>
	/// ACD Module that manages users, deployment settings of the ACD module. 
	/// </summary>	
	[Serializable]
	public class ACD : ProntoModuleUserContainer 
	{
        protected SortedListEx properties;
		#region Constructors
		public ACD(ProjectContainer _projectContainer, uint _prontoProjectId):base(_projectContainer,_prontoProjectId, (uint)Project_PageKind.AcdConfigurationPage)
        {
            this.PageType = Project.GetPageType(this.Kind);
            this.properties = (SortedListEx)Project.GetPageProperties(this.Kind);
            // properties must be assigned on the line above, because the settings object is built
            // from it.
            _deploymentSettings = (ACDDeploymentSettings)new ACDDeploymentSettings(properties).Clone();
 			
		}
		#endregion

        #region Methods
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
