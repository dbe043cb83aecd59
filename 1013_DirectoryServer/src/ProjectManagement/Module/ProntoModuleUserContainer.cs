/*
 * Base class for project modules that have agents attached. After the ProntoModule base loads the
 * page of the given kind, the constructor creates a UserContainer tied to this module and to the
 * container's directory server client. UserContainer reads the AgentSettings page through the
 * module's Project, so it depends on the base constructor having run first, which C# guarantees.
 */
using System;
using System.Data.SqlClient;

using Vx_Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Collections;
using Torrira.Errors;
using Torrira.Errors.DirectoryServer;
using Torrira.Common.Logging;

namespace DirectoryServer.ProjectManagement.Module
{
    /// <summary>
    /// Pronto Module that Module that can have Users attached to
    /// </summary>
    [Serializable]
    public class ProntoModuleUserContainer : ProntoModule, IUserContainer
    {
        private UserContainer userContainer;

        #region Constructor
        public ProntoModuleUserContainer(ProjectContainer _projectContainer, uint _prontoProjectId, uint pageKind = (uint)Project_PageKind.ConfigurationPage)
            : base(_projectContainer, _prontoProjectId, pageKind)
        {
            // Passes this, so the UserContainer works on this module's project ID.
            userContainer = new UserContainer(_projectContainer.GetDirectoryServerClient(), this);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Users manager for this project 
        /// </summary>
        public UserContainer UserContainer
        {
            get
            {
                return userContainer;
            }
        }

        #endregion
    }
}
