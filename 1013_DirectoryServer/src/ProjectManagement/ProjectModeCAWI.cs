/*
 * A CAWI project mode, built like the CATI mode but with CAWI settings and deployments of type
 * Respondent. The constructor loads the CAWI settings page of the container item, and creates and
 * saves it when it is absent and an interviewer project id is set. SaveProjectModeSettings writes
 * common and CAWI settings to the container and to every deployment, then re-saves all non-ACD
 * deployments through the base class. CopyTo moves settings and deployments to another CAWI mode,
 * naming each copy and mapping old ids to new ones.
 */
using System;
namespace DirectoryServer.ProjectManagement
{
    [Serializable()]
    public class ProjectModeCAWI : ProjectMode
    {
        private CProjectModeSettings _config;
        public CProjectModeSettings Settings
        {
            get { return _config; }
        }

        public ProjectModeCAWI(ProjectContainer _projectContainer) : base(_projectContainer, (uint)ePageType.Project)
        {
            ProjectPageKind = (uint)ePageType.Project;
            ProjectSettingsPageKind = (uint)ePageType.ProjectCAWISettings;

            _config = new CProjectModeSettings();

            var dirSrvC = _projectContainer.GetDirectoryServerClient();
            var item = dirSrvC.GetItem(_projectContainer.ID);
            //no project settings of this type exist create them
            bool firstTime = !item.HasKind(this.ProjectSettingsPageKind);

            var props = item.GetPageProperties(this.ProjectSettingsPageKind);
            _config.commonSettings = (CommonSettings)new CommonSettings((Torrira.Common.Collections.SortedListEx)props).Clone();
            _config.cawiSettings = (CAWISettings)new CAWISettings((Torrira.Common.Collections.SortedListEx)props).Clone();

            // Nothing is created when the interviewer project id is zero, so the same check runs
            // again on the next construction.
            if (firstTime && _projectContainer.InterviewerProjectId > 0)
            {
                uint kindId = dirSrvC.CreateItemPage(_projectContainer.ID, this.ProjectSettingsPageKind, 1);
                // The interviewer project id goes into the common settings before the save, so the
                // new page and every loaded deployment receive it.
                _config.commonSettings.InterviewerProjectId = (int)_projectContainer.InterviewerProjectId;
                SaveProjectModeSettings();
            }
        }

        /// <summary>
        /// Each non-ACD deployment receives the settings twice: first under the Project page kind
        /// in the loop, then through SaveProjectDeployments, which also writes its deployment
        /// settings and resets the container's active mode cache. ACD deployments get only the
        /// first write.
        /// </summary>
        public void SaveProjectModeSettings()
        {
            var dirSrvC = projectContainer.GetDirectoryServerClient();
            _config.commonSettings.SaveSettings(dirSrvC, projectContainer.ID, this.ProjectSettingsPageKind);
            _config.cawiSettings.SaveSettings(dirSrvC, projectContainer.ID, this.ProjectSettingsPageKind);

            foreach (ProjectDeploymentCAWI pd in GetDeploymentsCollection())
            {
                _config.commonSettings.SaveSettings(dirSrvC, pd.ID, (uint)ePageType.Project);
                _config.cawiSettings.SaveSettings(dirSrvC, pd.ID, (uint)ePageType.Project);
            }

            SaveProjectDeployments();
        }

        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            var retVal = new ProjectDeploymentCollection();
            uint[] grp = new uint[] { (uint)ePageType.Officer };
            uint kind = (uint)ePageType.Deployment;
            // The server query still groups by Officer but returns only Respondent-type Deployment
            // items, which separates CAWI deployments from the CATI mode's Officer-type ones.
            uint[] retType = new uint[] { (uint)ePageType.Respondent };
            try
            {
                // A preloaded kind-and-type table on the container takes priority over the server
                // query.
                if (_projectContainer.DatasetKindAndTypes != null)
                {
                    System.Data.DataRow[] rows = _projectContainer.DatasetKindAndTypes.Tables[0].Select("[Kind]=" + kind.ToString() + " AND [Type]=" + retType[0].ToString());
                    if (rows.Length > 0)
                    {
                        for (int i = 0; i < rows.Length; ++i)
                        {
                            uint id = Convert.ToUInt32(rows[i]["k_Id"]);
                            ProjectDeployment pd = ProjectDeploymentFactory.LoadProjectDeployment(_projectContainer, kind, id);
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
                // Any exception yields null in place of a partial list.
                return null;
            }
        }

        /// <summary>
        /// A null source comes back as null, while a source of another deployment type makes the
        /// cast throw. The copy gets a unique COPY_ name under the container and is wrapped around
        /// the id the server returns.
        /// </summary>
        protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
        {
            ProjectDeploymentCAWI source = (ProjectDeploymentCAWI)_source;
            if (source == null)
                return source;
            DirectoryServerClient dirSrvC = projectContainer.GetDirectoryServerClient();
            string name = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSrvC, "COPY_" + source.Name);
            uint deploymentId = dirSrvC.CopyItem(projectContainer.ID, source.ID, name);
            ProjectDeploymentCAWI pc = new ProjectDeploymentCAWI(projectContainer, deploymentId);
            return pc;
        }

        public override void CopyTo(ProjectMode _destination, System.Collections.Generic.Dictionary<uint, uint> _projectCopiesIds)
        {
            // These defaults give each copy its source name plus _COPY.
            CopyTo(_destination, _projectCopiesIds, false, "", true, "");
        }
        public void CopyTo(ProjectMode _destination, System.Collections.Generic.Dictionary<uint, uint> _projectCopiesIds, bool _optCopyNameEnabled, string _projectName, bool _optDisableProjectNameReplacementOnCopy, string _sourceProjectName)
        {
            ProjectModeCAWI _projectModeCawiDestination = (ProjectModeCAWI)_destination;
            // Copying settings first means AddProjectDeployment saves the copied common and CAWI
            // settings into each new deployment.
            this.Settings.CawiSettings.CopyTo(_projectModeCawiDestination.Settings.CawiSettings);
            this.Settings.CommonSettings.CopyTo(_projectModeCawiDestination.Settings.CommonSettings);

            int _surveyNameCopyCounter = 0;

            foreach (ProjectDeploymentCAWI cawi in this.GetDeploymentsCollection())
            {
                // The naming rules match the CATI mode, with _CAWI in generated names. The counter
                // also rises at the end of every pass. So with the copy-name option set and
                // replacement disabled, project P gives P_CAWI and then P_CAWI_3: the first pass
                // tests 0 and leaves 2, and the second tests 2 and leaves 4.
                var projCurrentSurveyName = _optDisableProjectNameReplacementOnCopy ? (_optCopyNameEnabled ? _projectName + "_CAWI" + ((_surveyNameCopyCounter++ != 0) ? "_" + _surveyNameCopyCounter : "") : cawi.Name + "_COPY") :
                                           ((_optCopyNameEnabled && cawi.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) == -1) ? _projectName + "_CAWI" + ((_surveyNameCopyCounter++ != 0) ? "_" + _surveyNameCopyCounter : "") :
                                           (cawi.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) != -1 ? cawi.Name.ReplaceInsensitive(_sourceProjectName, _projectName) :
                                           cawi.Name + "_COPY"));
                ProjectDeploymentCAWI cd = (ProjectDeploymentCAWI)_destination.AddProjectDeployment(cawi.PageType, projCurrentSurveyName);
                // Deployment settings are copied after the new deployment was saved, so they
                // persist only when it is saved again; no users or aliases are copied here.
                cawi.DeploymentSettings.CopyTo(cd.DeploymentSettings);
                // Add throws if a source id is already in the dictionary.
                _projectCopiesIds.Add(cawi.ID, cd.ID);
                _surveyNameCopyCounter++;
            }
        }
        /// <summary>
        /// Writes whichever of the common, CAWI and deployment settings exist to the deployment's
        /// own id under the Project page kind.
        /// </summary>
        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            ProjectDeploymentCAWI _projectDeploymentCawi = (ProjectDeploymentCAWI)_projectDeployment;
            if (this._config.commonSettings != null)
                this._config.commonSettings.SaveSettings(dirSrvC, _projectDeploymentCawi.ID, ProjectPageKind);
            if (this._config.cawiSettings != null)
                this._config.cawiSettings.SaveSettings(dirSrvC, _projectDeploymentCawi.ID, ProjectPageKind);
            if (_projectDeploymentCawi.DeploymentSettings != null)
                _projectDeploymentCawi.DeploymentSettings.SaveSettings(dirSrvC, _projectDeploymentCawi.ID, ProjectPageKind);
        }

        /// <summary>
        /// The internal fields let the enclosing mode fill in the settings, while callers see them
        /// only through read-only properties.
        /// </summary>
        [Serializable()]
        public class CProjectModeSettings
        {
            internal CommonSettings commonSettings;
            internal CAWISettings cawiSettings;

            public CAWISettings CawiSettings { get { return this.cawiSettings; } }
            public CommonSettings CommonSettings { get { return this.commonSettings; } }
            public CProjectModeSettings()
            {
            }
        }
    }
}
