/*
 * A CATI project mode. The constructor reads the container item's CATI settings page into cloned
 * common and CATI settings. When that page is absent and the container has a positive interviewer
 * project id, it creates the page and saves the settings. Deployments come either from the
 * container's preloaded kind-and-type table or from a server query, and ProjectDeploymentFactory
 * builds each one. SaveProjectModeSettings writes settings to the container and every deployment,
 * and SaveProjectDeployment writes them, with the deployment's own settings, into one deployment.
 * CopyTo moves settings and deployments into another CATI mode and records old-to-new ids.
 */
using System;

namespace DirectoryServer.ProjectManagement
{
    [Serializable()]
    public class ProjectModeCATI : ProjectMode
    {
        private CProjectModeSettings _config;
        public CProjectModeSettings Settings
        {
            get { return _config; }
        }

        /// <summary>
        /// This field is separate from the inherited projectContainer; the constructor points both
        /// at the same container.
        /// </summary>
        ProjectContainer _projectContainer;
        public ProjectModeCATI(ProjectContainer _projectContainer) : base(_projectContainer, (uint)ePageType.Project)
        {
            ProjectPageKind = (uint)ePageType.Project;
            ProjectSettingsPageKind = (uint)ePageType.ProjectCATISettings;
            _config = new CProjectModeSettings();

            this._projectContainer = _projectContainer;
            var dirSrvC = _projectContainer.GetDirectoryServerClient();
            var item = dirSrvC.GetItem(_projectContainer.ID);
            //no project settings of this type exist create them
            bool firstTime = !item.HasKind(this.ProjectSettingsPageKind);

            var props = item.GetPageProperties(this.ProjectSettingsPageKind);
            _config.commonSettings = (CommonSettings)new CommonSettings((Torrira.Common.Collections.SortedListEx)props).Clone();
            _config.catiSettings = (CATISettings)new CATISettings((Torrira.Common.Collections.SortedListEx)props).Clone();

            // Nothing is created when the interviewer project id is zero, so the page stays absent
            // and this first-time check runs again on the next construction.
            if (firstTime && _projectContainer.InterviewerProjectId > 0)
            {
                uint kindId = dirSrvC.CreateItemPage(_projectContainer.ID, this.ProjectSettingsPageKind, 2);
                // The interviewer project id is stored in the common settings before the save, so
                // it is written both to the new page and to every loaded deployment.
                _config.commonSettings.InterviewerProjectId = (int)_projectContainer.InterviewerProjectId;
                SaveProjectModeSettings();
            }
        }

        /// <summary>
        /// Writes the same common and CATI settings to the container under the CATI settings page
        /// kind and to each deployment under the Project page kind. Every list entry must be a
        /// ProjectDeploymentCATI or the foreach cast throws.
        /// </summary>
        public void SaveProjectModeSettings()
        {
            var dirSrvC = projectContainer.GetDirectoryServerClient();
            _config.commonSettings.SaveSettings(dirSrvC, projectContainer.ID, this.ProjectSettingsPageKind);
            _config.catiSettings.SaveSettings(dirSrvC, projectContainer.ID, this.ProjectSettingsPageKind);

            foreach (ProjectDeploymentCATI pd in GetDeploymentsCollection())
            {
                _config.commonSettings.SaveSettings(dirSrvC, pd.ID, (uint)ePageType.Project);
                _config.catiSettings.SaveSettings(dirSrvC, pd.ID, (uint)ePageType.Project);
            }
        }

        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            var retVal = new ProjectDeploymentCollection();
            // grp is used only by the server query; both branches look for Deployment items of
            // type Officer.
            uint[] grp = new uint[] { (uint)ePageType.Officer };
            uint kind = (uint)ePageType.Deployment;
            uint[] retType = new uint[] { (uint)ePageType.Officer };
            try
            {
                // When the container carries a preloaded table, deployments are taken from its
                // rows and no server query is made; the k_Id column holds each deployment id.
                if (_projectContainer.DatasetKindAndTypes != null)
                {
                    System.Data.DataRow[] rows = _projectContainer.DatasetKindAndTypes.Tables[0].Select("[Kind]=" + kind.ToString() + " AND [Type]=" + retType[0].ToString());
                    if (rows.Length > 0)
                    {
                        for (int i = 0; i < rows.Length; ++i)
                        {
                            uint id = Convert.ToUInt32(rows[i]["k_Id"]);
                            ProjectDeployment pd = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind, id);
                            // Deployments that the factory cannot load are left out rather than
                            // failing the whole load.
                            if (pd != null)
                                retVal.Add(pd);
                        }
                    }
                }
                else
                {
                    DirectoryServerClient dirSrvC = _projectContainer.GetDirectoryServerClient();
                    Torrira.Common.Collections.IVoxDataList list = dirSrvC.GetGroupListItemDescByAdvanced(_projectContainer.ID, grp, kind, retType, "", "", false);
                    if (list != null)
                    {
                        for (int i = 0; i < list.RowCount(); ++i)
                        {
                            uint id = list.GetRowUIntValue(i, "ID");
                            ProjectDeployment pd = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind, id);
                            if (pd != null)
                                retVal.Add(pd);
                        }
                    }
                }
                return retVal;
            }
            catch
            {
                // Any exception discards the partial list and yields null, which becomes the
                // mode's deployment list.
                return null;
            }
        }

        /// <summary>
        /// A null source comes back as null, but a non-null source of another deployment type makes
        /// the cast throw. The copy is named COPY_ plus the source name, made unique among the
        /// container's children, and the id the server copy returns is wrapped in a new
        /// ProjectDeploymentCATI.
        /// </summary>
        protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
        {
            ProjectDeploymentCATI source = (ProjectDeploymentCATI)_source;
            if (source == null)
                return source;
            DirectoryServerClient dirSrvC = projectContainer.GetDirectoryServerClient();
            string name = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSrvC, "COPY_" + source.Name);
            uint deploymentId = dirSrvC.CopyItem(projectContainer.ID, source.ID, name);
            ProjectDeploymentCATI pc = new ProjectDeploymentCATI(projectContainer, deploymentId);
            return pc;
        }

        public override void CopyTo(ProjectMode _destination, System.Collections.Generic.Dictionary<uint, uint> _projectCopiesIds)
        {
            // With these defaults each copied deployment is named after its source with _COPY
            // appended.
            CopyTo(_destination, _projectCopiesIds, false, "", true, "");
        }
        public void CopyTo(ProjectMode _destination, System.Collections.Generic.Dictionary<uint, uint> _projectCopiesIds, bool _optCopyNameEnabled, string _projectName, bool _optDisableProjectNameReplacementOnCopy, string _sourceProjectName)
        {
            // Settings are copied before any deployment is added, so the destination's
            // SaveProjectDeployment, reached through AddProjectDeployment, writes the copied
            // common and CATI settings into each new deployment.
            ProjectModeCATI _projectModeCATIDestination = (ProjectModeCATI)_destination;
            this.Settings.CatiSettings.CopyTo(_projectModeCATIDestination.Settings.CatiSettings);
            this.Settings.CommonSettings.CopyTo(_projectModeCATIDestination.Settings.CommonSettings);
            int _surveyNameCopyCounter = 0;

            foreach (ProjectDeploymentCATI cati in this.GetDeploymentsCollection())
            {
                // With replacement disabled, a set copy-name option gives projectName_CATI, then
                // projectName_CATI_2 (the post-increment leaves the first name without a suffix);
                // otherwise the name is name_COPY. With replacement enabled, a name that contains
                // the source project name, ignoring case, has it replaced by the new project name.
                // A name without it becomes the generated name when the copy-name option is set,
                // and gets _COPY otherwise.
                var projCurrentSurveyName = _optDisableProjectNameReplacementOnCopy ? (_optCopyNameEnabled ? _projectName + "_CATI" + ((_surveyNameCopyCounter++ != 0) ? "_" + _surveyNameCopyCounter : "") : cati.Name + "_COPY") :
                                           ((_optCopyNameEnabled && cati.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) == -1) ? _projectName + "_CATI" + ((_surveyNameCopyCounter++ != 0) ? "_" + _surveyNameCopyCounter : "") :
                                           (cati.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) != -1 ? cati.Name.ReplaceInsensitive(_sourceProjectName, _projectName) :
                                           cati.Name + "_COPY"));
                ProjectDeploymentCATI cd = (ProjectDeploymentCATI)_destination.AddProjectDeployment(cati.PageType, projCurrentSurveyName);
                var aliases = cati.Aliases;
                ModuleUserUpdate moduleUserUpdate = new ModuleUserUpdate();
                moduleUserUpdate.AddedUser = aliases;
                cd.UpdateUsers(moduleUserUpdate, false);
                // Deployment settings are copied after AddProjectDeployment has already saved the
                // new deployment, so they stay in memory until a later save.
                cati.DeploymentSettings.CopyTo(cd.DeploymentSettings);
                cd.AddUsersFromAliases(cati.Aliases, false);
                // Dictionary.Add throws if a source id is already mapped, so the dictionary must
                // not already hold the ids of these deployments.
                _projectCopiesIds.Add(cati.ID, cd.ID);
            }
        }

        /// <summary>
        /// Each settings part is written only when present, and all of them go to the deployment's
        /// own id under the Project page kind.
        /// </summary>
        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            ProjectDeploymentCATI _projectDeploymentCATI = (ProjectDeploymentCATI)_projectDeployment;
            if (this._config.commonSettings != null)
                this._config.commonSettings.SaveSettings(dirSrvC, _projectDeploymentCATI.ID, this.ProjectPageKind);
            if (this._config.catiSettings != null)
                this._config.catiSettings.SaveSettings(dirSrvC, _projectDeploymentCATI.ID, this.ProjectPageKind);
            if (_projectDeploymentCATI.DeploymentSettings != null)
                _projectDeploymentCATI.DeploymentSettings.SaveSettings(dirSrvC, _projectDeploymentCATI.ID, this.ProjectPageKind);
            if (_projectDeploymentCATI.SearchQuestion != null)
                _projectDeploymentCATI.SearchQuestion.SaveSettings(dirSrvC, _projectDeploymentCATI.ID, this.ProjectPageKind);
        }

        /// <summary>
        /// Holds the two settings objects; the fields are internal so the enclosing mode can assign
        /// them, while outside callers get read-only properties.
        /// </summary>
        [Serializable()]
        public class CProjectModeSettings
        {
            internal CommonSettings commonSettings;
            internal CATISettings catiSettings;

            public CATISettings CatiSettings { get { return this.catiSettings; } }
            public CommonSettings CommonSettings { get { return this.commonSettings; } }

            public CProjectModeSettings()
            {
            }
        }
    }
}
