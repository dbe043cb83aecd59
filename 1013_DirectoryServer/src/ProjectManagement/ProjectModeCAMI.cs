/*
 * Manages the CAMI mode of a project: one mode-level CAMISettings object plus deployments of type
 * VCAMI_DEPLOYMENT. The constructor loads the project's VCAMI_SETTINGS page into a cloned
 * CAMISettings and, when the project lacks that page, creates it and saves the settings. Edits
 * made through Settings stay in memory until SaveProjectModeSettings or SaveProjectDeployment
 * writes them. CopyTo copies the mode settings into another CAMI mode, then copies each deployment
 * with its aliases and settings.
 */
using System;
using System.Collections.Generic;
using Torrira.Common.Collections;
using DirectoryServer.ProjectManagement.Module.Pronto;
using Torrira.Common.Logging;
using System.Data;
using DirectoryServer.ProjectManagement.Module;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectModeCAMI : ProjectMode
    {
        #region "Private Members"

        ProjectContainer _projectContainer;
        /// <summary>
        /// Mode-level settings, assigned in the constructor and written both to the project item
        /// and to each saved deployment.
        /// </summary>
        CAMISettings camiSettings;

        #endregion

        #region "Constructors"

        public ProjectModeCAMI(ProjectContainer _projectContainer)
            : base(_projectContainer, (uint)eDirectoryItemPages.VCAMI)
        {
            ProjectPageKind = (uint)eDirectoryItemPages.VCAMI;
            ProjectSettingsPageKind = (uint)eDirectoryItemPages.VCAMI_SETTINGS;

            // this. is needed because the parameter has the same name as the field.
            this._projectContainer = _projectContainer;

            DirectoryServerClient dirSvrClient = _projectContainer.GetDirectoryServerClient();
            IDirectoryItem project = dirSvrClient.GetItem(_projectContainer.ID);

            // Checked before the properties are read, because the page is created further down
            // only when this is true.
            bool createSettingsIfNotFound = !project.HasKind((uint)this.ProjectSettingsPageKind);

            SortedListEx pageProps = (SortedListEx)project.GetPageProperties(ProjectSettingsPageKind);
            // Works on the result of Clone rather than on the wrapper built over pageProps.
            camiSettings = (CAMISettings)new CAMISettings(pageProps).Clone();

            if (createSettingsIfNotFound)
            {
                // Creates the settings page as a DYNAMIC page first, so that
                // SaveProjectModeSettings has a page to write the default values into.
                uint res = dirSvrClient.CreateItemPage(_projectContainer.ID, (uint)ProjectSettingsPageKind, (uint)ePageType.DYNAMIC);
                SaveProjectModeSettings();
            }
        }

        #endregion

        #region "Properties"

        public CAMISettings Settings
        {
            get { return camiSettings; }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Writes the mode settings to the project item under ProjectSettingsPageKind;
        /// SaveProjectDeployment also writes the same object to each deployment.
        /// </summary>
        public void SaveProjectModeSettings()
        {
            DirectoryServerClient dirSvrC = projectContainer.GetDirectoryServerClient();
            camiSettings.SaveSettings(dirSvrC, projectContainer.ID, ProjectSettingsPageKind);
        }

        /// <summary>
        /// Same lookup as the other modes, but with a fixed VCAMI kind and VCAMI_DEPLOYMENT type;
        /// returns null if any step throws.
        /// </summary>
        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            ProjectDeploymentCollection retVal = new ProjectDeploymentCollection();

            uint[] lookupKind = new uint[] { (uint)eDirectoryItemKind.VPROJECT };
            uint pageKind = (uint)(eDirectoryItemPages.VCAMI);
            uint[] pageTypes = new uint[] { (uint)eProjectBaseDeploymentType.VCAMI_DEPLOYMENT };

            ProjectDeployment deployment = null;

            try
            {
                if (_projectContainer.DatasetKindAndTypes != null)
                {
                    DataRow[] dr = _projectContainer.DatasetKindAndTypes.Tables[0].Select("[Kind]=" + pageKind.ToString() + " AND [Type]=" + pageTypes[0].ToString());

                    if (dr.Length > 0)
                    {
                        for (int i = 0; i < dr.Length; i++)
                        {
                            uint id = Convert.ToUInt32(dr[i]["k_Id"]);

                            deployment = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, pageKind, id);

                            if (deployment != null)
                            {
                                retVal.Add(deployment);
                            }
                        }
                    }
                }
                else
                {
                    DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();

                    IVoxDataList ids = dirSrvC.GetGroupListItemDescByAdvanced(_projectContainer.ID, lookupKind, pageKind, pageTypes, "", "", false);

                    if (ids != null)
                    {
                        for (int i = 0; i < ids.RowCount(); i++)
                        {
                            uint id = ids.GetRowUIntValue(i, "ID");

                            deployment = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, pageKind, id);
                            if (deployment != null)
                            {
                                retVal.Add(deployment);
                            }
                        }
                    }
                }

                return retVal;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Server-side copy under a unique name built from COPY_ plus the source name; a null
        /// source returns null, and a source of another class makes the cast throw.
        /// </summary>
        protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
        {
            ProjectDeploymentCAMI orginalCAMIDeployment = (ProjectDeploymentCAMI)_source;

            if (orginalCAMIDeployment == null)
            {
                return orginalCAMIDeployment;
            }

            DirectoryServerClient dirSvrClient = projectContainer.GetDirectoryServerClient();

            string deploymentName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSvrClient, "COPY_" + orginalCAMIDeployment.Name);
            uint newDeploymentID = dirSvrClient.CopyItem(projectContainer.ID, orginalCAMIDeployment.ID, deploymentName);

            ProjectDeploymentCAMI newDeployment = new ProjectDeploymentCAMI(projectContainer, newDeploymentID);
            return newDeployment;
        }

        public override void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds)
        {
            CopyTo(_destination, _projectCopiesIds, false, "");
        }
        /// <summary>
        /// The destination must be a ProjectModeCAMI or the cast throws before anything is copied;
        /// mode settings are copied first, then each deployment in turn.
        /// </summary>
        public void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds, bool _optCopyNameEnabled, string _projectName)
        {
            ProjectModeCAMI camiProjMode = (ProjectModeCAMI)_destination;
            camiSettings.CopyTo(camiProjMode.Settings);

            int index = 0;
            foreach (ProjectDeploymentCAMI camiDeployment in GetDeploymentsCollection())
            {
                string camiDeploymentName = "";
                if (_optCopyNameEnabled)
                {
                    // index rises once per deployment, so for project P the generated names are
                    // P_CAMI, P_CAMI_1, P_CAMI_2.
                    camiDeploymentName = _projectName + "_CAMI" + ((index != 0 ? "_" + (index).ToString() : ""));
                }
                else
                {
                    camiDeploymentName = camiDeployment.Name + "_COPY";
                }

                ProjectDeploymentCAMI _newDeployment =
                    (ProjectDeploymentCAMI)_destination.AddProjectDeployment(camiDeployment.PageType, camiDeploymentName);

                // The source aliases are passed as added users, then the settings are copied, then
                // users are also added from the same alias list.
                List<uint> aliases = camiDeployment.Aliases;
                ModuleUserUpdate _newAddedUsers = new ModuleUserUpdate();
                _newAddedUsers.AddedUser = aliases;
                _newDeployment.UpdateUsers(_newAddedUsers, false);
                camiDeployment.DeploymentSettings.CopyTo(_newDeployment.DeploymentSettings);
                _newDeployment.AddUsersFromAliases(camiDeployment.Aliases, false);     //copy of agent aliases: the "agents" that a user can picked up in the the "agents" tree

                // Dictionary.Add throws if this source ID is already present.
                _projectCopiesIds.Add(camiDeployment.ID, _newDeployment.ID);
                index++;
            }
        }

        /// <summary>
        /// Writes the mode-level settings to the deployment item first, then writes the
        /// deployment's own settings to the same ID and ProjectPageKind, so the deployment settings
        /// are always written second.
        /// </summary>
        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            ProjectDeploymentCAMI camiDeployment = (ProjectDeploymentCAMI)_projectDeployment;
            camiSettings.SaveSettings(dirSrvC, camiDeployment.ID, ProjectPageKind);

            if (camiDeployment.DeploymentSettings != null)
            {
                camiDeployment.DeploymentSettings.SaveSettings(dirSrvC, camiDeployment.ID, ProjectPageKind);
            }
        }

        #endregion

    }
}
