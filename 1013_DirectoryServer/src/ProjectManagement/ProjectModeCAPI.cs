/*
 * Manages the CAPI mode of a project: a CAPISettings object held inside a CProjectModeSettings
 * wrapper, plus deployments of type VDEPLOYMENT under kind VCAPI. The constructor loads the
 * project's VCAPI_SETTINGS page into a cloned CAPISettings, and creates and saves that page only
 * when it is missing and the container's InterviewerProjectId is above zero. CopyTo copies the
 * mode settings and then each deployment, with its aliases and settings, into another CAPI mode,
 * choosing names the same way the ACD mode does. SaveProjectDeployment writes the mode settings
 * and then the deployment's own settings.
 */
using System;
using System.Collections.Generic;
using Torrira.Common.Collections;
using DirectoryServer.ProjectManagement.Module.Pronto;
using System.Data;
using DirectoryServer.ProjectManagement.Module;
using Torrira.Common.Logging;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProjectModeCAPI : ProjectMode
    {
        #region "Private Members"

        /// <summary>
        /// Wraps the CAPISettings; the wrapper is created first in the constructor so that its
        /// internal field can be filled.
        /// </summary>
        CProjectModeSettings _config;
        /// <summary>
        /// Set in the constructor and passed to capiDeployment.SaveSettings in
        /// SaveProjectDeployment.
        /// </summary>
        ProjectContainer _projectContainer;
        #endregion

        #region "Properties"

        public CProjectModeSettings Settings
        {
            get { return _config; }
        }

        #endregion

        #region "Constructors"

        public ProjectModeCAPI(ProjectContainer _projectContainer)
            : base(_projectContainer, (uint)eDirectoryItemPages.VCAPI)
        {
            ProjectPageKind = (uint)eDirectoryItemPages.VCAPI;
            ProjectSettingsPageKind = (uint)eDirectoryItemPages.VCAPI_SETTINGS;

            _config = new CProjectModeSettings();
            this._projectContainer = _projectContainer;

            DirectoryServerClient dirSvrClient = _projectContainer.GetDirectoryServerClient();
            IDirectoryItem project = dirSvrClient.GetItem(_projectContainer.ID);

            bool createSettingsIfNotFound = !project.HasKind((uint)this.ProjectSettingsPageKind);

            SortedListEx pageProps = (SortedListEx)project.GetPageProperties(ProjectSettingsPageKind);
            // Works on the result of Clone rather than on the wrapper built over pageProps.
            _config.capiSettings = (CAPISettings)new CAPISettings(pageProps).Clone();

            // Both conditions must hold: without an interviewer project ID above zero no page is
            // created, and the settings stay in memory only.
            if (createSettingsIfNotFound && _projectContainer.InterviewerProjectId > 0)
            {
                // Unlike the CAMI mode, the page is created with page type VDEPLOYMENT, and the
                // interviewer ID is stored in the settings before they are saved into it.
                uint res = dirSvrClient.CreateItemPage(_projectContainer.ID, (uint)ProjectSettingsPageKind, (uint)eProjectBaseDeploymentType.VDEPLOYMENT);
                _config.capiSettings.InterviewerProjectId = (int)_projectContainer.InterviewerProjectId;
                SaveProjectModeSettings();
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Writes the mode settings to the project item under ProjectSettingsPageKind.
        /// </summary>
        public void SaveProjectModeSettings()
        {
            DirectoryServerClient dirSvrC = projectContainer.GetDirectoryServerClient();
            _config.capiSettings.SaveSettings(dirSvrC, projectContainer.ID, ProjectSettingsPageKind);
        }

        /// <summary>
        /// Same lookup as the ACD mode, with a fixed VCAPI kind and VDEPLOYMENT type; returns null
        /// if any step throws.
        /// </summary>
        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            ProjectDeploymentCollection retVal = new ProjectDeploymentCollection();

            uint[] lookupKind = new uint[] { (uint)eDirectoryItemKind.VPROJECT };
            uint pageKind = (uint)(eDirectoryItemPages.VCAPI);
            uint[] pageTypes = new uint[] { (uint)eProjectBaseDeploymentType.VDEPLOYMENT };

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
            ProjectDeploymentCAPI orginalCAPIDeployment = (ProjectDeploymentCAPI)_source;

            if (orginalCAPIDeployment == null)
            {
                return orginalCAPIDeployment;
            }

            DirectoryServerClient dirSvrClient = projectContainer.GetDirectoryServerClient();

            string deploymentName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSvrClient, "COPY_" + orginalCAPIDeployment.Name);
            uint newDeploymentID = dirSvrClient.CopyItem(projectContainer.ID, orginalCAPIDeployment.ID, deploymentName);

            ProjectDeploymentCAPI newDeployment = new ProjectDeploymentCAPI(projectContainer, newDeploymentID);
            return newDeployment;
        }

        public override void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds)
        {
            // With these defaults, each copy keeps its source name with _COPY appended.
            CopyTo(_destination, _projectCopiesIds, false, "", true, "");
        }
        /// <summary>
        /// The destination must be a ProjectModeCAPI or the cast throws; its CapiSettings receives
        /// this mode's settings before any deployment is added.
        /// </summary>
        public void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds, bool _optCopyNameEnabled, string _projectName, bool _optDisableProjectNameReplacementOnCopy, string _sourceProjectName)
        {
            ProjectModeCAPI otherCAPIProgMode = (ProjectModeCAPI)_destination;
            this.Settings.CapiSettings.CopyTo(otherCAPIProgMode.Settings.CapiSettings);

            int index = 0;
            foreach (ProjectDeploymentCAPI capiDeployment in GetDeploymentsCollection())
            {
                // Same choice as the ACD mode but with _CAPI. With replacement disabled, the name
                // is generated when copy naming is on, else Name_COPY. With replacement enabled,
                // it is generated when copy naming is on and the name lacks the source project
                // name; otherwise that name is replaced if present, else Name_COPY. An empty
                // _sourceProjectName matches every name.
                string deploymentName = 
                    _optDisableProjectNameReplacementOnCopy ? (_optCopyNameEnabled ? _projectName + "_CAPI" + ((index++ != 0 ? "_" + (index).ToString() : "")) : capiDeployment.Name + "_COPY") :
                    (_optCopyNameEnabled && capiDeployment.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) == -1 ? _projectName + "_CAPI" + ((index++ != 0 ? "_" + (index).ToString() : "")) : 
                    (capiDeployment.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) != -1 ? capiDeployment.Name.ReplaceInsensitive(_sourceProjectName, _projectName) : capiDeployment.Name + "_COPY"));
                ProjectDeploymentCAPI _newDeployment =
                    (ProjectDeploymentCAPI)_destination.AddProjectDeployment(capiDeployment.PageType, deploymentName);
                
                // The source aliases are passed as added users, then the settings are copied, then
                // users are also added from the same alias list.
                List<uint> aliases = capiDeployment.Aliases;
                ModuleUserUpdate _newAddedUsers = new ModuleUserUpdate();
                _newAddedUsers.AddedUser = aliases;
                _newDeployment.UpdateUsers(_newAddedUsers, false);
                capiDeployment.DeploymentSettings.CopyTo(_newDeployment.DeploymentSettings);
                _newDeployment.AddUsersFromAliases(capiDeployment.Aliases, false);     //copy of agent aliases: the "agents" that a user can picked up in the the "agents" tree

                // Dictionary.Add throws if this source ID is already present.
                _projectCopiesIds.Add(capiDeployment.ID, _newDeployment.ID);
                index++;
            }
        }

        /// <summary>
        /// Writes the mode settings to the deployment item when they are present. It then has the
        /// deployment save its own settings, using the container kept by this class, but only when
        /// DeploymentSettings is not null.
        /// </summary>
        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            ProjectDeploymentCAPI capiDeployment = (ProjectDeploymentCAPI)_projectDeployment;

            if (_config.capiSettings != null)
            {
                _config.capiSettings.SaveSettings(dirSrvC, capiDeployment.ID, ProjectPageKind);
            }

            if (capiDeployment.DeploymentSettings != null)
            {
                capiDeployment.SaveSettings(_projectContainer, capiDeployment.ID, ProjectPageKind);
            }
        }

        #endregion

        #region "Types"

        /// <summary>
        /// Holder whose internal field is filled inside this assembly, while code outside it sees
        /// only the read-only CapiSettings property.
        /// </summary>
        [Serializable]
        public class CProjectModeSettings
        {
            internal CAPISettings capiSettings;

            public CAPISettings CapiSettings
            {
                get { return capiSettings; }
            }
        }

        #endregion
    }
}
