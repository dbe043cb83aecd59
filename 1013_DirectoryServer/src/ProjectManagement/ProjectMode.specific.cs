/*
 * Project mode for case-server deployments: it ties a project to its case-server settings page and
 * loads, copies and saves the case-server deployments under it through the DirectoryServerClient.
 * The constructor loads CaseServerSettings from the project's settings page. When that page does
 * not exist yet but the container has an interviewer project, it creates the page and saves that
 * id into it. Saving a deployment writes the shared case-server settings first, then the
 * deployment's own settings.
 */
namespace DirectoryServer.ProjectManagement
{
    using Torrira.Common.Collections;

    [System.Serializable]
    class ProjectModeServNo : ProjectMode
    {
        protected CaseServerSettings caseServerSettings = null;

        public ProjectModeServNo(ProjectContainer _projectContainer)
            : base(_projectContainer, (uint)ProjectInformation.ProjectPageKinds.CaseServer)
        {
            this.ProjectPageKind = (uint)ProjectInformation.ProjectPageKinds.CaseServer;
            this.ProjectSettingsPageKind = (uint)ProjectInformation.ProjectPageKinds.CaseServerSettings;

            DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();
            IDirectoryItem prjItem = dirSrvC.GetItem(_projectContainer.ID);
            
            // True when the project has no settings page of this kind yet; the page properties are
            // still read below either way.
            bool hideInterProjCBox = !prjItem.HasKind(this.ProjectSettingsPageKind);

            SortedListEx pageProperties = (SortedListEx)prjItem.GetPageProperties(this.ProjectSettingsPageKind);
            this.caseServerSettings = (CaseServerSettings)new CaseServerSettings(pageProperties).Clone();

            // Creates the settings page only when it is missing and an interviewer project is set,
            // then stores that id and saves.
            if (hideInterProjCBox && _projectContainer.InterviewerProjectId > 0)
            {
                uint id = dirSrvC.CreateItemPage(_projectContainer.ID, this.ProjectSettingsPageKind, (uint)ProjectInformation.Pages.NotPanelized);
                this.caseServerSettings.InterviewerProjectId = (int)_projectContainer.InterviewerProjectId;
                this.SaveProjectModeSettings();
            }
        }

        public void SaveProjectModeSettings()
        {
            DirectoryServerClient dirSrvC = projectContainer.GetDirectoryServerClient();
            caseServerSettings.SaveSettings(dirSrvC, projectContainer.ID, this.ProjectSettingsPageKind);
        }

        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            ProjectDeploymentCollection returnCollection = new ProjectDeploymentCollection();
            uint[] directories = new uint[] { (uint)DirectoryServer.ProjectManagement.ProjectInformation.UserSubKind.Directory };
            uint deploymentKind = (uint)ProjectInformation.ProjectPageKinds.CaseServer;
            uint[] deploymentPages = new uint[] { (uint)ProjectInformation.Pages.NotPanelized };
            DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();
            //Recherchons tous les serveurs de cas sous le projet en cours
            try
            {
                IVoxDataList deploymentList = dirSrvC.GetGroupListItemDescByAdvanced(_projectContainer.ID, directories, deploymentKind, deploymentPages, "", "", false);
                // A null list gives an empty collection; deployments the factory returns as null
                // are skipped.
                if (deploymentList != null)
                {
                    for (int i = 0; i < deploymentList.RowCount(); i++)
                    {
                        uint deploymentID = deploymentList.GetRowUIntValue(i, "ID");
                        ProjectDeployment deployment = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, deploymentKind, deploymentID);
                        if (deployment != null)
                        {
                            returnCollection.Add(deployment);
                        }
                    }
                }
                return returnCollection;
            }
            catch
            {
                // Any exception yields null rather than an empty collection, so callers must check
                // for null.
                return null;
            }
        }

        protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
        {
            // A source of another deployment type throws InvalidCastException; only a null source
            // returns null.
            ProjectDeploymentServNo sourceNo = (ProjectDeploymentServNo)_source;
            if (sourceNo == null)
                return sourceNo;

            DirectoryServerClient dirSrvC = projectContainer.GetDirectoryServerClient();
            // The copy is named COPY_ plus the source name, made unique under the project.
            string name = CreateUniqueProjectName(projectContainer.ID, dirSrvC, "COPY_" + sourceNo.Name);
            uint newServerId = dirSrvC.CopyItem(projectContainer.ID, sourceNo.ID, name);
            ProjectDeploymentServNo newServerNo = new ProjectDeploymentServNo(projectContainer, newServerId);

            return newServerNo;
        }

        public override void CopyTo(ProjectMode _destination, System.Collections.Generic.Dictionary<uint, uint> _projectCopiesIds)
        {
            //Project Mode Deployment copies
            foreach (ProjectDeploymentServNo deploymentFrom in this.GetDeploymentsCollection())
            {
                ProjectDeploymentServNo deploymentTo = (ProjectDeploymentServNo)_destination.AddProjectDeployment(deploymentFrom.PageType, deploymentFrom.Name + "_COPY");
                deploymentFrom.DeploymentSettings.CopyTo(deploymentTo.DeploymentSettings);
                // Maps each source deployment ID to its copy; Dictionary.Add throws if a source ID
                // is already in the map.
                _projectCopiesIds.Add(deploymentFrom.ID, deploymentTo.ID);
            }
        }

        /// <summary>
        /// Both saves target the deployment's own ID with the mode's page kind: the shared
        /// case-server settings first, then the deployment's settings.
        /// </summary>
        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            ProjectDeploymentServNo deployment = (ProjectDeploymentServNo)_projectDeployment;
            //Parameters
            if (caseServerSettings != null)
                caseServerSettings.SaveSettings(dirSrvC, deployment.ID, this.ProjectPageKind);
            //Settings
            if (deployment.DeploymentSettings != null)
                deployment.DeploymentSettings.SaveSettings(dirSrvC, deployment.ID, this.ProjectPageKind);
        }
    }
}
