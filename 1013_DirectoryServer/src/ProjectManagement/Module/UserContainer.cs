/*
 * Manages the agents assigned to one project deployment through the directory server client. The
 * constructor reads the project's AgentSettings page once and keeps the Clone. Users asks the
 * directory server on every read, and UpdateUsers applies a change set of removals and additions.
 */
using System;
using System.Collections.Generic;

using Vx_Common;
using Torrira.Errors;
using Torrira.Errors.DirectoryServer;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module
{
    /// <summary>
    /// Manages users of a project. 
    /// </summary>
    [Serializable]
    public class UserContainer
    {
        protected AgentSettings agentSettings;

        private ProjectDeployment project;
        private DirectoryServerClient dirSrv;
      
        public UserContainer(DirectoryServerClient _dirSrv, ProjectDeployment _project)
        {
            SortedListEx agentSettingSorted = (SortedListEx)_project.Project.GetPageProperties((uint)Project_PageKind.AgentSettings);
            agentSettings = (AgentSettings)new AgentSettings(agentSettingSorted).Clone();

            project = _project;
            dirSrv = _dirSrv;
        }      

        #region Properties

        /// <summary>
        /// Get the IVRAgent Settings
        /// </summary>
        public AgentSettings AgentSettings
        {
            get
            {
                return agentSettings;
            }
        }

        public List<uint> Users
        {
            get
            {
                // Nothing is cached: each access makes a new directory server call with the
                // project's ID.
                return dirSrv.GetProjectAliasesReferences(project.ID);
            }
        }

        public void UpdateUsers(ModuleUserUpdate _moduleUserUpdate)
        {
            // Removals go first, in one call, so a user listed as both removed and added ends up
            // assigned.
            dirSrv.RemoveAgentsFromProject(project.ID, _moduleUserUpdate.RemovedUser);

            foreach(uint userId in _moduleUserUpdate.AddedUser)
            {
                // DSItemCreationException is swallowed for each user, so one failing assignment
                // does not stop the rest. Any other exception ends the loop with the removals
                // already applied.
                try
                {
                    dirSrv.AssignAgentToProject(project.ID, userId);
                }
                catch (DSItemCreationException) 
                {
                    //Do nothing because agent is already in the project.
                }
            }
        }
        #endregion
    }
}
