/*
 * Loads one CAMI deployment (page kind 1002) from its container. The constructor reads the page
 * type and property list of the base class's Project and keeps a cloned CAMIDeploymentSettings
 * built over that list and this deployment; GetSettings returns the list itself.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectDeploymentCAMI : ProjectDeploymentUserContainer
    {
        private SortedListEx properties;
        protected CAMIDeploymentSettings deploymentSettings;
        public ProjectDeploymentCAMI(ProjectContainer _projectContainer, uint _projectId) : base(_projectContainer, _projectId, 1002)
        {
            DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();
            PageType = Project.GetPageType(Kind);
            properties = (SortedListEx)Project.GetPageProperties(Kind);
            deploymentSettings = (CAMIDeploymentSettings)new CAMIDeploymentSettings(properties, this).Clone();
        }
        public CAMIDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }


        public SortedListEx GetSettings()
        {
            return properties;
        }
    }
}
