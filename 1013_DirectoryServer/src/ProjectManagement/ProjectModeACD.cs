/*
 * Manages the ACD deployments of a project, serving two page kinds with one class. When
 * ProjectPageKind is VPRONTO, deployments are handled as ACD objects; for any other kind they are
 * handled as AcdManual objects, and each method that touches deployments branches on that test.
 * LoadProjectDeployments gathers deployment IDs from the project's cached kind-and-type table or,
 * when there is none, from the directory server, and builds each one through
 * ProjectDeploymentFactory. CopyTo adds matching deployments to another mode, carries over agent
 * settings, users and deployment settings, and records each source-to-copy ID pair.
 * SaveProjectDeployment writes a deployment's settings back.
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
    public class ProjectModeACD : ProjectMode
    {
        #region "Constructors"

        /// <summary>
        /// The page kind defaults to VPRONTO and decides the deployment class used in every method
        /// below; the settings page kind is VPRONTO_SETTINGS whatever kind is passed.
        /// </summary>
        public ProjectModeACD(ProjectContainer _projectContainer, uint projectPagekind = (uint)eDirectoryItemPages.VPRONTO)
            : base(_projectContainer, projectPagekind)
        {
            ProjectPageKind = projectPagekind;
            ProjectSettingsPageKind = (uint)eDirectoryItemPages.VPRONTO_SETTINGS;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Returns the deployments found for ProjectPageKind with type VDEPLOYMENT, or null if any
        /// step throws, so callers never receive a partial list; deployments the factory returns as
        /// null are skipped.
        /// </summary>
        protected override ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer)
        {
            ProjectDeploymentCollection retVal = new ProjectDeploymentCollection();

            uint[] lookupKind = new uint[] { (uint)eDirectoryItemKind.VPROJECT };
            uint pageKind = ProjectPageKind;
            uint[] pageTypes = new uint[] { (uint)eProjectBaseDeploymentType.VDEPLOYMENT };

            ProjectDeployment deployment = null;

            try
            {
                if (_projectContainer.DatasetKindAndTypes != null)
                {
                    // Builds a DataTable.Select filter of the form [Kind]=K AND [Type]=T from the
                    // two uint values; the k_Id column of each matching row is taken as a
                    // deployment ID.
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
                    // Without a cached table, asks the directory server for the project's items
                    // matching the kind and type, passing empty filter strings; lookupKind is used
                    // only on this path.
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
        /// Copies a deployment inside the same project: the server copies the item under a unique
        /// name derived from COPY_ plus the source name, and a new ACD or AcdManual object is built
        /// from the returned ID. A null source returns null, and a source of the other class makes
        /// the cast throw.
        /// </summary>
        protected override ProjectDeployment CopyProjectDeployment(ProjectDeployment _source)
        {
            DirectoryServer.ProjectManagement.Module.Pronto.ACD orginalACDDeployment = null;
            DirectoryServer.ProjectManagement.Module.Pronto.AcdManual orginalAcdManualDeployment = null;

            if (ProjectPageKind == (uint)(eDirectoryItemPages.VPRONTO))
            {
                orginalACDDeployment = (DirectoryServer.ProjectManagement.Module.Pronto.ACD)_source;

                if (orginalACDDeployment == null)
                {
                    return orginalACDDeployment;
                }

                DirectoryServerClient dirSvrClient = projectContainer.GetDirectoryServerClient();

                string deploymentName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSvrClient, "COPY_" + orginalACDDeployment.Name);
                uint newDeploymentID = dirSvrClient.CopyItem(projectContainer.ID, orginalACDDeployment.ID, deploymentName);

                DirectoryServer.ProjectManagement.Module.Pronto.ACD newDeployment = new DirectoryServer.ProjectManagement.Module.Pronto.ACD(projectContainer, newDeploymentID);
                return newDeployment;
            }
            else
            {
                orginalAcdManualDeployment = (DirectoryServer.ProjectManagement.Module.Pronto.AcdManual)_source;

                if (orginalAcdManualDeployment == null)
                {
                    return null;
                }

                DirectoryServerClient dirSvrClient = projectContainer.GetDirectoryServerClient();

                string deploymentName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSvrClient, "COPY_" + orginalAcdManualDeployment.Name);
                uint newDeploymentID = dirSvrClient.CopyItem(projectContainer.ID, orginalAcdManualDeployment.ID, deploymentName);

                DirectoryServer.ProjectManagement.Module.Pronto.AcdManual newDeployment = new DirectoryServer.ProjectManagement.Module.Pronto.AcdManual(projectContainer, newDeploymentID);
                return newDeployment;
            }
        }

        /// <summary>
        /// With name replacement disabled and generated names off, every copy keeps its source name
        /// with _COPY appended, e.g. Main becomes Main_COPY.
        /// </summary>
        public override void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds)
        {
            CopyTo(_destination, _projectCopiesIds, false, "", true, "");
        }
        /// <summary>
        /// _projectCopiesIds gains one source-to-copy entry per deployment; Dictionary.Add throws
        /// if a source ID is already present, which stops the loop part way through.
        /// </summary>
        public void CopyTo(ProjectMode _destination, Dictionary<uint, uint> _projectCopiesIds, bool _optCopyNameEnabled, string _projectName, bool _optDisableProjectNameReplacementOnCopy, string _sourceProjectName)
        {
            int index = 0;
            if (ProjectPageKind == (uint)(eDirectoryItemPages.VPRONTO))
            {
                foreach (DirectoryServer.ProjectManagement.Module.Pronto.ACD acdDeployment in GetDeploymentsCollection())
                {
                    // With replacement disabled, the name is a generated _projectName + _ACD name
                    // if copy naming is on, otherwise Name_COPY. With replacement enabled, it is a
                    // generated name if copy naming is on and the name lacks _sourceProjectName;
                    // otherwise the source project name is replaced case-insensitively (Alpha_ACD
                    // with Alpha and Beta gives Beta_ACD), or Name_COPY if it is absent. The first
                    // generated name has no counter suffix, and an empty _sourceProjectName is
                    // found at index 0 of every name.
                    string acdDeploymentName =
                        _optDisableProjectNameReplacementOnCopy ? (_optCopyNameEnabled ? _projectName + "_ACD" + ((index++ != 0 ? "_" + (index).ToString() : "")) : acdDeployment.Name + "_COPY") :
                        (_optCopyNameEnabled && acdDeployment.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) == -1 ? _projectName + "_ACD" + ((index++ != 0 ? "_" + (index).ToString() : "")) :
                        (acdDeployment.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) != -1 ? acdDeployment.Name.ReplaceInsensitive(_sourceProjectName, _projectName) : acdDeployment.Name + "_COPY"));
                    // The destination creates the deployment with the same PageType; the cast
                    // assumes it returns the same class as the source.
                    DirectoryServer.ProjectManagement.Module.Pronto.ACD _newDeployment =
                        (DirectoryServer.ProjectManagement.Module.Pronto.ACD)_destination.AddProjectDeployment(acdDeployment.PageType, acdDeploymentName);

                    UserContainer copiedACDAgentContainer = acdDeployment.UserContainer;
                    UserContainer newACDAgentContainer = _newDeployment.UserContainer;

                    // Agent settings are copied before users are added, and every source user is
                    // passed as an added user to the new container.
                    copiedACDAgentContainer.AgentSettings.CopyTo(newACDAgentContainer.AgentSettings);
                    ModuleUserUpdate _newAddedUsers = new ModuleUserUpdate();
                    _newAddedUsers.AddedUser = copiedACDAgentContainer.Users;
                    newACDAgentContainer.UpdateUsers(_newAddedUsers);

                    acdDeployment.DeploymentSettings.CopyTo(_newDeployment.DeploymentSettings);

                    _projectCopiesIds.Add(acdDeployment.ID, _newDeployment.ID);
                    index++;
                }
            }
            else
            {
                // Same steps as the VPRONTO branch, applied to AcdManual deployments.
                foreach (DirectoryServer.ProjectManagement.Module.Pronto.AcdManual acdDeployment in GetDeploymentsCollection())
                {
                    string acdDeploymentName =
                        _optDisableProjectNameReplacementOnCopy ? (_optCopyNameEnabled ? _projectName + "_ACD" + ((index++ != 0 ? "_" + (index).ToString() : "")) : acdDeployment.Name + "_COPY") :
                        (_optCopyNameEnabled && acdDeployment.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) == -1 ? _projectName + "_ACD" + ((index++ != 0 ? "_" + (index).ToString() : "")) :
                        (acdDeployment.Name.IndexOf(_sourceProjectName, StringComparison.CurrentCultureIgnoreCase) != -1 ? acdDeployment.Name.ReplaceInsensitive(_sourceProjectName, _projectName) : acdDeployment.Name + "_COPY"));
                    DirectoryServer.ProjectManagement.Module.Pronto.AcdManual _newDeployment =
                        (DirectoryServer.ProjectManagement.Module.Pronto.AcdManual)_destination.AddProjectDeployment(acdDeployment.PageType, acdDeploymentName);

                    UserContainer copiedACDAgentContainer = acdDeployment.UserContainer;
                    UserContainer newACDAgentContainer = _newDeployment.UserContainer;

                    copiedACDAgentContainer.AgentSettings.CopyTo(newACDAgentContainer.AgentSettings);
                    ModuleUserUpdate _newAddedUsers = new ModuleUserUpdate();
                    _newAddedUsers.AddedUser = copiedACDAgentContainer.Users;
                    newACDAgentContainer.UpdateUsers(_newAddedUsers);

                    acdDeployment.DeploymentSettings.CopyTo(_newDeployment.DeploymentSettings);

                    _projectCopiesIds.Add(acdDeployment.ID, _newDeployment.ID);
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes only the deployment's own settings, under the deployment ID and ProjectPageKind;
        /// a deployment whose settings are null saves nothing here.
        /// </summary>
        protected override void SaveProjectDeployment(DirectoryServerClient dirSrvC, ProjectDeployment _projectDeployment)
        {
            if (ProjectPageKind == (uint)(eDirectoryItemPages.VPRONTO))
            {
                DirectoryServer.ProjectManagement.Module.Pronto.ACD acdDeployment = (DirectoryServer.ProjectManagement.Module.Pronto.ACD)_projectDeployment;

                if (acdDeployment.DeploymentSettings != null)
                {
                    acdDeployment.DeploymentSettings.SaveSettings(dirSrvC, acdDeployment.ID, ProjectPageKind);
                }
            }
            else
            {
                DirectoryServer.ProjectManagement.Module.Pronto.AcdManual acdManualDeployment = (DirectoryServer.ProjectManagement.Module.Pronto.AcdManual)_projectDeployment;
                if (acdManualDeployment.DeploymentSettings != null)
                {
                    acdManualDeployment.DeploymentSettings.SaveSettings(dirSrvC, acdManualDeployment.ID, ProjectPageKind);
                }
            }
        }

        #endregion

    }
}
