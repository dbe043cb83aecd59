/*
 * Loads one A4S deployment (page kind 1007) from the directory server. The constructors fetch the
 * project, copy its name, ID and page type, keep its page property list and build a cloned A4S
 * settings object over that list. DeploymentSettings exposes the clone, GetSettings returns the
 * original list, and Save saves the project.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectDeploymentA4S : ProjectDeployment
    {
        private IVxProject project;
        private SortedListEx properties;

        protected A4SDeploymentSettings deploymentSettings;

        /// <summary>
        /// Passes no container to the base class, so this form needs only a client and the module
        /// id.
        /// </summary>
        public ProjectDeploymentA4S(IDirectoryServerClient client, uint moduleId) : base(null, moduleId, 1007)
        {
            project = client.GetProject(moduleId);
            PageType = project.GetPageType(Kind);
            Name = project.Name;
            ID = project.ID;
            properties = (SortedListEx)project.GetPageProperties(Kind);
            deploymentSettings = (A4SDeploymentSettings)new A4SDeploymentSettings(properties).Clone();
        }

        public ProjectDeploymentA4S(ProjectContainer _projectContainer, uint _projectId) : base(_projectContainer, _projectId, 1007)
        {
            project = _projectContainer.GetDirectoryServerClient().GetProject(_projectId);
            PageType = project.GetPageType(Kind);
            Name = project.Name;
            ID = project.ID;
            properties = (SortedListEx)project.GetPageProperties(Kind);

            //for clone of deployment
            deploymentSettings = (A4SDeploymentSettings)new A4SDeploymentSettings(properties).Clone();
        }

        public A4SDeploymentSettings DeploymentSettings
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

        public void Save()
        {
            project.Save();
        }
    }
}
