/*
 * Builds the Blend system module. The SystemModuleUserContainer base loads the configuration page
 * and sets up the agents. This constructor wraps the page properties in BlendDeploymentSettings
 * and keeps the Clone result, which DeploymentSettings returns.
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
    /// Blend Module that manages users, agent settings of the Blend module. 
    /// </summary>
    [Serializable]
    public class Blend : SystemModuleUserContainer
    {
        protected BlendDeploymentSettings deploymentSettings;

        #region Constructor
        public Blend(ProjectContainer _projectContainer, uint _prontoProjectId):base(_projectContainer, _prontoProjectId)
        {
            // pageProperties is filled by the base constructor, which runs before this body.
            SortedListEx deploymentSorted = pageProperties;

            deploymentSettings = (BlendDeploymentSettings)new BlendDeploymentSettings(deploymentSorted).Clone();
        }
        #endregion

        #region Properties

        public BlendDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }
        #endregion       
    }
}
