/*
 * Manages the A4S deployments (kind 1007, sub-type 5) of one project container. The constructor
 * records the container's interviewer project id; when the container lacks the 12008 settings page
 * and has an interviewer project, it creates that page and saves the deployments.
 * LoadProjectDeployments finds deployment ids in the container's cached active-mode rows or
 * through a directory query, then builds each through ProjectDeploymentFactory. CopyTo and
 * CopyProjectDeployment add copies under new names, and SaveProjectDeployment stamps each
 * deployment's settings with the interviewer project id before writing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectModeA4S : ProjectMode
    {
        //Vars for intv project settings
        private int interviewerProjectId;

        private CProjectModeSettings _config;

        public CProjectModeSettings Settings
        {
            get
            {
                return _config;
            }
        }

        public ProjectModeA4S(ProjectContainer _projectContainer) : base(_projectContainer, 1007)
        {
            ProjectPageKind = 1007;
            ProjectSettingsPageKind = 12008;

            _config = new CProjectModeSettings();

            //Multiple intv projects are per A4S module. A4S is simiar to CATI projects which were 1-1
            DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();
            IDirectoryItem a4sproject = dirSrvC.GetItem(_projectContainer.ID);
            bool bNotExists = !a4sproject.HasKind(ProjectSettingsPageKind);

            interviewerProjectId = (int)_projectContainer.InterviewerProjectId;

            // The page is created only on the first construction for a container: once
            // HasKind(12008) holds, later constructions skip both the creation and the save.
            if (bNotExists && _projectContainer.InterviewerProjectId > 0)
            {
                uint createSetting = dirSrvC.CreateItemPage(_projectContainer.ID, ProjectSettingsPageKind, 5);
                SaveProjectModeSettings();
            }
        }

        public void SaveProjectModeSettings()
        {
            DirectoryServerClient dirSrvC = projectContainer.GetDirectoryServerClient();
            SaveProjectDeployments();
        }

        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            ProjectDeploymentCollection ret = new ProjectDeploymentCollection();

            uint[] types = new uint[] { 2 };
            uint kind = 1007;
            uint[] subkind = new uint[] { 5 };

            try
            {
                // With cached rows, the filter becomes "[Kind]=1007 AND [Type]=5" and each row's
                // k_Id is a deployment id. Without them, the directory is queried for items of
                // type 2, kind 1007 and sub-kind 5 under the container.
                if (_projectContainer.DatasetKindAndTypes != null)
                {
                    // filter with active kind and subkind
                    DataRow[] activeRows = _projectContainer.DatasetKindAndTypes.Tables[0].Select("[Kind]=" + kind.ToString() + " AND [Type]=" + subkind[0].ToString());

                    if (activeRows.Length > 0)
                    {
                        for (int i = 0; i < activeRows.Length; i++)
                        {
                            uint projectId = Convert.ToUInt32(activeRows[i]["k_Id"]);
                            ProjectDeployment projectToAdd = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind, projectId);

                            // Ids the factory cannot load come back as null and are skipped.
                            if (projectToAdd != null)
                            {
                                ret.Add(projectToAdd);
                            }
                        }
                    }
                }
                else
                {
                    DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();
                    IVoxDataList list = dirSrvC.GetGroupListItemDescByAdvanced(_projectContainer.ID, types, kind, subkind, "", "", false);

                    if (list != null)
                    {
                        for (int i = 0; i < list.RowCount(); i++)
                        {
                            uint projectId = list.GetRowUIntValue(i, "ID");
                            ProjectDeployment projectToAdd = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind, projectId);

                            if (projectToAdd != null)
                            {
                                ret.Add(projectToAdd);
                            }
                        }
                    }
                }
                return ret;
            }
            catch
            {
                // Any exception turns the whole result into null rather than a partial collection,
                // so callers must handle null.
                return null;
            }
        }

        protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
        {
            // The direct cast throws for a deployment of another type, so the null check only
            // guards a null argument, which is returned unchanged.
            ProjectDeploymentA4S source = (ProjectDeploymentA4S)_source;

            if (source != null)
            {
                DirectoryServerClient dirSrvC = projectContainer.GetDirectoryServerClient();
                // The copy goes into this mode's container under a unique name derived from COPY_
                // plus the source name.
                string sUniqueName = CreateUniqueProjectName(projectContainer.ID, dirSrvC, "COPY_" + source.Name);

                uint deploymentId = dirSrvC.CopyItem(projectContainer.ID, source.ID, sUniqueName);
                return new ProjectDeploymentA4S(projectContainer, deploymentId);
            }

            return source;
        }

        public override void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds)
        {
            // Uses source-based naming, so each copy is the source name with _COPY appended.
            CopyTo(_destination, _projectCopiesIds, false, "");
        }

        public void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds, bool _optCopyNameEnabled, string _projectName)
        {
            ProjectModeA4S destinationMode = (ProjectModeA4S)_destination;
            int count = 0;
            foreach (ProjectDeploymentA4S sourcePoject in GetDeploymentsCollection())
            {
                string strTempName = "";
                if (_optCopyNameEnabled)
                {
                    // Example: with _projectName "Study" and three deployments, the copies are
                    // named Study_A4S, Study_A4S_1 and Study_A4S_2.
                    strTempName = _projectName + "_A4S" + (count == 0 ? "" : "_" + count.ToString());
                }
                else
                {
                    strTempName = sourcePoject.Name + "_COPY";
                }
                ProjectDeploymentA4S destinationProject = (ProjectDeploymentA4S)_destination.AddProjectDeployment(sourcePoject.PageType, strTempName);
                sourcePoject.DeploymentSettings.CopyTo(destinationProject.DeploymentSettings);
                // Dictionary.Add throws if the source id is already a key, so the map must not
                // already hold these deployments.
                _projectCopiesIds.Add(sourcePoject.ID, destinationProject.ID);
                count++;
            }
        }

        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            ProjectDeploymentA4S deployment = (ProjectDeploymentA4S)_projectDeployment;
            // Each saved deployment gets the interviewer project id captured in the constructor;
            // its settings are then written to its own item under page kind 1007.
            deployment.DeploymentSettings.InterviewerProjectId = interviewerProjectId;

            if (deployment.DeploymentSettings != null)
            {
                deployment.DeploymentSettings.SaveSettings(dirSrvC, deployment.ID, ProjectPageKind);
            }
        }

        /// <summary>
        /// Holds no state; Settings returns the instance made in the constructor.
        /// </summary>
        [Serializable]
        public class CProjectModeSettings
        { }
    }
}
