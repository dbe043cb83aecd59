/*
 * Builds the outbound remote agent system module from a SystemProjectGroup. The configuration page
 * loaded by the SystemModule base is wrapped in RemoteAgentDeploymentSettings_OUTBOUND, which also
 * builds the line group settings. The Clone result is kept. This module has no UserContainer.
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
    /// RemoteAgentOutbound Module that manages the deployment settings of the RemoteAgentOutbound module. 
    /// </summary>
    [Serializable]
    public class RemoteAgentOutbound : SystemModule
    {
        protected RemoteAgentDeploymentSettings_OUTBOUND deploymentSettings;

        #region Constructor
        public RemoteAgentOutbound(SystemProjectGroup _systemContainer, uint _prontoProjectId)
            : base(_systemContainer, _prontoProjectId)
        {        
            SortedListEx deploymentSorted = pageProperties;
          
            // The settings constructor that takes page properties is the one that creates
            // LineGroup.
            deploymentSettings = (RemoteAgentDeploymentSettings_OUTBOUND)new RemoteAgentDeploymentSettings_OUTBOUND(deploymentSorted).Clone();
        }
        #endregion
        #region Properties

        public RemoteAgentDeploymentSettings_OUTBOUND DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        #endregion       

    }
}
