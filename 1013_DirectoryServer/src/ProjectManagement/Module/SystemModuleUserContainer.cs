/*
 * Base class for system modules that have agents attached. After SystemModule loads the
 * configuration page, the constructor creates a UserContainer bound to this module and the
 * container's directory server client. The container reads the AgentSettings page through the
 * module's Project, so it relies on the base constructor having already run.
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
    /// System module that Module that can have Users attached to
    /// </summary>
    [Serializable]
    public class SystemModuleUserContainer : SystemModule, IUserContainer
    {        
        private UserContainer userContainer;

        #region Constructor
        //---------------------------------------------------------------
        public SystemModuleUserContainer(ProjectContainer _projectContainer, uint _prontoProjectId)
            : base(_projectContainer, _prontoProjectId)
        {
            // this is passed so that user queries and updates use this module's project ID.
            userContainer = new UserContainer(_projectContainer.GetDirectoryServerClient(),this);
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
