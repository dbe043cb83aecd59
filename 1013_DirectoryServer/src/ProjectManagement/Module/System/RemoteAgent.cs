/*
 * Builds the RemoteAgent system module from a SystemProjectGroup. It derives from SystemModule
 * rather than the user container variant, so it carries no UserContainer. Its configuration page
 * is wrapped in RemoteAgentDeploymentSettings, and the Clone result is what DeploymentSettings
 * returns.
 */
using System;
using System.Data.SqlClient;

using Vx_Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Collections;
using Torrira.Errors;
using Torrira.Errors.DirectoryServer;
using Torrira.Common.Logging;


namespace DirectoryServer.ProjectManagement.Module.System
{
    /// <summary>
    /// RemoteAgent Module that manages the deployment settings of the RemoteAgent module. 
    /// </summary>
    [Serializable]
    public class RemoteAgent : SystemModule
    {
        protected RemoteAgentDeploymentSettings deploymentSettings;

        #region Constructor
        public RemoteAgent(SystemProjectGroup _systemContainer, uint _prontoProjectId)
            : base(_systemContainer, _prontoProjectId)
        {        
            // pageProperties is loaded by the base constructor before this body runs.
            SortedListEx deploymentSorted = pageProperties;
          
            deploymentSettings = (RemoteAgentDeploymentSettings)new RemoteAgentDeploymentSettings(deploymentSorted).Clone();
        }
        #endregion
        #region Properties

        public RemoteAgentDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        #endregion       

    }
}
