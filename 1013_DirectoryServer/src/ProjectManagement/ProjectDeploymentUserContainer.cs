/*
 * Keeps directory-server agent assignments for a project and its related module deployments in
 * step with user changes. Both AddUsersFromAliases and UpdateUsers assign each user to the project
 * itself and to the container's interviewer project, and, when asked, also to the deployments
 * whose exact runtime type is listed in typesToUpdate. UpdateUsers adds users before removing any.
 * For deployments that carry a CatiProjectId page property, it touches only those tied to the
 * updated module id. Other deployments lose only users not shared across CATI deployments. Each
 * DSItemCreationException from an assignment is swallowed per call, so one failing assignment does
 * not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Net.Sockets;
using static DirectoryServer.DirSrvCDLL;
using DirectoryServer.ProjectManagement.Module.Pronto;
using Torrira.Common.Collections;
using Torrira.Errors.DirectoryServer;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// Summary description for ProjectDeploymentUserContainer.
    /// </summary>
    [Serializable]
    public abstract class ProjectDeploymentUserContainer : ProjectDeployment
    {
        public ProjectDeploymentUserContainer(ProjectContainer _projectContainer, uint _projectId, uint pageKind)
            : base(_projectContainer, _projectId, pageKind)
        {
            // Both filters in this class match deployments by exact runtime type through Type
            // equality, so a subclass of one of these seven types is not selected.
            typesToUpdate = new List<Type>
            {
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.Predictive),
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.NonPredictive),
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.Preview),
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.Manual),
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.Hybrid),
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.ACD),
                typeof(DirectoryServer.ProjectManagement.Module.Pronto.AcdManual)
            };
        }

        public List<uint> Aliases
        {
            get
            {
                // The list is fetched from the directory server on every read, so
                // GetDistinctUsersToRemove makes one server call per CATI deployment.
                return ProjectContainer.GetDirectoryServerClient().GetProjectAliasesReferences(Project.ID);
            }
        }

        /// <summary>
        /// Add new Users to project from aliases
        /// </summary>
        /// <param name="_aliases"></param>
        public void AddUsersFromAliases(List<uint> _aliases, bool _updateDeployments)
        {
            DirectoryServerClient directoryServer = ProjectContainer.GetDirectoryServerClient();

            // Only Pronto deployments are gathered here, whereas UpdateUsers also pulls in the
            // ACD, AcdManual and Manual collections.
            ProjectDeploymentCollection projectDeploymentCollection = ProjectContainer.ProntoProjects.GetDeploymentsCollection();

            List<ProjectDeployment> projectDeploymentsToUpdate = projectDeploymentCollection.FindAll(delegate (ProjectDeployment d)
            {
                return typesToUpdate.Contains(d.GetType());
            });

            foreach (uint key in _aliases)
            {
                // Each key is first resolved to an alias reference, and it is the reference ID,
                // not the key itself, that gets assigned below.
                DSC_ITEM_STRUCT dscItemStruct = directoryServer.GetAliasRefDesc(key);
                uint aliasref = dscItemStruct.ID;

                //- assign the alias to the project
                try
                {
                    // The exception is swallowed so that the interviewer-project and deployment
                    // assignments for this alias are still attempted.
                    directoryServer.AssignAgentToProject(Project.ID, aliasref);
                }
                catch (DSItemCreationException)
                {
                }
                try
                {
                    directoryServer.AssignAgentToProject(ProjectContainer.InterviewerProjectId, aliasref);
                }
                catch (DSItemCreationException)
                {
                }

                //- Add all others deployments
                if (_updateDeployments == true)
                {
                    foreach (ProjectDeployment projectDeployment in projectDeploymentsToUpdate)
                    {
                        try
                        {
                            directoryServer.AssignAgentToProject(projectDeployment.ID, aliasref);
                        }
                        catch (DSItemCreationException)
                        {
                        }
                    }
                }//- end foreach (ProjectDeployment projectDeployment in projectDeploymentsToUpdate)
            }//- end foreach(uint key in _aliases)      
        }

        /// <summary>
        /// Set once in the constructor and read by AddUsersFromAliases and GetDeploymentsToUpdate
        /// to choose which deployments receive user changes.
        /// </summary>
        private List<System.Type> typesToUpdate;

        /// <summary>
        /// Updates users of pronto project and of all deployments of the same type if _updateDeployments = true
        /// </summary>
        /// <param name="_moduleUserUpdate"></param>
        public void UpdateUsers(ModuleUserUpdate _moduleUserUpdate, bool _updateDeployments, DirectoryServerClient _dirSrvC, int updatedModuleId = 0)
        {
            // Deployments from four collections are merged before filtering, so any of them whose
            // type is in typesToUpdate can be updated. The project gains users first, then the
            // deployments are changed, and the project loses users last.
            ProjectDeploymentCollection deployments = ProjectContainer.ProntoProjects.GetDeploymentsCollection();
            deployments.AddRange(ProjectContainer.ACDProjects.GetDeploymentsCollection());
            deployments.AddRange(ProjectContainer.AcdManualProjects.GetDeploymentsCollection());
            deployments.AddRange(ProjectContainer.ManualProjects.GetDeploymentsCollection());

            IEnumerable<ProjectDeployment> deploymentsToUpdate = GetDeploymentsToUpdate(deployments);

            //- Add users associated to the modules
            AddUsersToProject(_dirSrvC, Project.ID, _moduleUserUpdate.AddedUser);

            //- Add all others deployments
            if (_updateDeployments == true)
            {
                foreach (ProjectDeployment projectDeployment in deploymentsToUpdate)
                {
                    //-Pronto projects related to a cati module must only add/remove related agents to the cati module
                    if (DeploymentHasCatiDestinationProperty(projectDeployment))
                    {
                        // Only the deployment whose CatiProjectId equals updatedModuleId is
                        // changed; with the default of 0 this matches only a property value of
                        // "0".
                        if (IsDeploymentAssociatedToCatiModule(projectDeployment, updatedModuleId))
                        {
                            // This branch removes the full requested list, not the filtered one
                            // used for unlinked deployments.
                            _dirSrvC.RemoveAgentsFromProject(projectDeployment.ID, _moduleUserUpdate.RemovedUser);
                            AddUsersToDeployment(_dirSrvC, Project.ID, projectDeployment.ID, _moduleUserUpdate.AddedUser);
                        }
                    }
                    else
                    {
                        // Users listed in more than one CATI deployment are kept here, so a
                        // removal does not strip an agent still in use elsewhere.
                        _dirSrvC.RemoveAgentsFromProject(projectDeployment.ID, GetDistinctUsersToRemove(_moduleUserUpdate.RemovedUser));
                        AddUsersToDeployment(_dirSrvC, Project.ID, projectDeployment.ID, _moduleUserUpdate.AddedUser);
                    }

                }//- end foreach (ProjectDeployment projectDeployment in deploymentsToUpdate)
            }//- end if (_updateDeployments == true)

            //- Remove users associated to the modules
            RemoveUsersFromProject(_dirSrvC, Project.ID, _moduleUserUpdate.RemovedUser);
        }

        /// <summary>
        /// Removal covers both the given project and the container's interviewer project, mirroring
        /// AddUsersToProject.
        /// </summary>
        private void RemoveUsersFromProject(DirectoryServerClient directoryServer, uint projectId, List<uint> removedUsers)
        {
            directoryServer.RemoveAgentsFromProject(projectId, removedUsers);
            directoryServer.RemoveAgentsFromProject(ProjectContainer.InterviewerProjectId, removedUsers);
        }

        /// <summary>
        /// Each user is assigned to the project and then to the interviewer project, and each
        /// call's exception is caught separately so a failure on one does not skip the other.
        /// </summary>
        private void AddUsersToProject(DirectoryServerClient server, uint projectId, List<uint> usersToAdd)
        {
            foreach (uint dscAliasId in usersToAdd)
            {
                //- Add only if not already added
                try
                {
                    server.AssignAgentToProject(projectId, dscAliasId);
                }
                catch (DSItemCreationException)
                {
                }
                try
                {
                    server.AssignAgentToProject(ProjectContainer.InterviewerProjectId, dscAliasId);
                }
                catch (DSItemCreationException)
                {
                }
            }
        }

        /// <summary>
        /// Only the deployment ID is used for assignment here; the user is not added to the
        /// interviewer project.
        /// </summary>
        private void AddUsersToDeployment(DirectoryServerClient server, uint projectId, uint deploymentId, List<uint> usersToAdd)
        {
            foreach (uint dscAliasId in usersToAdd)
            {
                //- Add only if not already added
                try
                {
                    server.AssignAgentToProject(deploymentId, dscAliasId);
                }
                catch (DSItemCreationException)
                {
                }
            }
        }

        /// <summary>
        /// The aliases of every CATI deployment are concatenated with duplicates kept, so the
        /// result counts how many deployments hold each user.
        /// </summary>
        private List<uint> GetDistinctUsersToRemove(List<uint> requestedUsersToRemove)
        {
            List<uint> allAvailableUsersInAllPronto = new List<uint>();
            List<uint> usersToRemoveInPronto = new List<uint>();

            foreach (ProjectDeploymentCATI projectDeploymentCati in ProjectContainer.CatiProjects.GetDeploymentsCollection())
            {
                allAvailableUsersInAllPronto.AddRange(projectDeploymentCati.Aliases);
            }

            foreach (uint toRemove in requestedUsersToRemove)
            {
                // A user is removed only if it appears at most once. For example, if user 7
                // appears in two CATI deployments the count is 2 and it is skipped, while a user
                // found in zero or one deployment is kept for removal.
                if (allAvailableUsersInAllPronto.FindAll(delegate (uint p) { return p.Equals(toRemove); }).Count <= 1)
                {
                    usersToRemoveInPronto.Add(toRemove);
                }
            }

            return usersToRemoveInPronto;
        }

        /// <summary>
        /// Returns a new list holding the same deployments that passed the exact-type filter.
        /// </summary>
        private IEnumerable<ProjectDeployment> GetDeploymentsToUpdate(ProjectDeploymentCollection deployments)
        {
            List<ProjectDeployment> deploymentsToUpdate = new List<ProjectDeployment>();
            List<ProjectDeployment> permissibleDeployments = deployments.FindAll(delegate (ProjectDeployment d)
            {
                return typesToUpdate.Contains(d.GetType());
            });
            foreach (ProjectDeployment projectDeployment in permissibleDeployments)
            {
                deploymentsToUpdate.Add(projectDeployment);

            }
            return deploymentsToUpdate;
        }

        /// <summary>
        /// A deployment is treated as CATI-linked purely by the presence of the CatiProjectId key
        /// on its module property page, whatever the key's value.
        /// </summary>
        private bool DeploymentHasCatiDestinationProperty(ProjectDeployment deployment)
        {
            uint propertyPageKind = GetProntoModulePropertyPage(deployment);

            string catiProjectIdProperty = "CatiProjectId";
            return deployment.Project.GetPageProperties(propertyPageKind).ContainsKey(catiProjectIdProperty);
        }

        private bool IsDeploymentAssociatedToCatiModule(ProjectDeployment deployment, int moduleId)
        {
            uint propertyPageKind = GetProntoModulePropertyPage(deployment);

            string catiProjectIdProperty = "CatiProjectId";
            // The value is compared as a string against moduleId.ToString(). The "propNotSet"
            // default cannot match a numeric id, and the ContainsKey check already rules out a
            // missing key.
            if (deployment.Project.GetPageProperties(propertyPageKind).ContainsKey(catiProjectIdProperty)
                && deployment.Project.GetPagePropertyValue(propertyPageKind, catiProjectIdProperty, "propNotSet").Equals(moduleId.ToString()))
                return true;

            return false;
        }

        /// <summary>
        /// ACD and AcdManual deployments keep their properties on their own page kinds; every other
        /// deployment type falls back to 1001.
        /// </summary>
        private uint GetProntoModulePropertyPage(ProjectDeployment deployment)
        {
            if (deployment is ACD)
                return 1003u;
            else if (deployment is AcdManual)
                return 1009u;
            else
                return 1001u;
        }

        /// <summary>
        /// This overload uses the container's own directory client and module id 0, so only
        /// CATI-linked deployments whose CatiProjectId is "0" get changed.
        /// </summary>
        public void UpdateUsers(ModuleUserUpdate _moduleUserUpdate, bool _updateDeployments)
        {
            UpdateUsers(_moduleUserUpdate, _updateDeployments, ProjectContainer.GetDirectoryServerClient(), 0);
        }
    }
}
