/*
 * Builds the Monitoring system module from a SystemProjectGroup. The base loads the configuration
 * page and attaches agents. This constructor wraps the page in MonitoringDeploymentSettings and
 * keeps the Clone.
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
    /// Monitoring Module that manages users, agent settings of the Monitoring module. 
    /// </summary>
    [Serializable]
    public class Monitoring : SystemModuleUserContainer
    {
        protected MonitoringDeploymentSettings deploymentSettings;

        #region Constructor
        public Monitoring(SystemProjectGroup _systemContainer, uint _prontoProjectId)
            : base(_systemContainer, _prontoProjectId)
        {        
            SortedListEx deploymentSorted = pageProperties;
          
            deploymentSettings = (MonitoringDeploymentSettings)new MonitoringDeploymentSettings(deploymentSorted).Clone();
            // Owner is set on the kept Clone result after cloning, so it points back to this
            // Monitoring instance.
            deploymentSettings.Owner = this;
        }
        #endregion
        #region Properties

        public MonitoringDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        #endregion       

    }
}
