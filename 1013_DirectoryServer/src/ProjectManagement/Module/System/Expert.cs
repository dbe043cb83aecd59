/*
 * Builds the Expert system module. The SystemModuleUserContainer base loads the configuration page
 * and attaches a UserContainer, and this constructor wraps the page properties in
 * ExpertDeploymentSettings. The Clone result is kept and exposed unchanged by DeploymentSettings.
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
    /// Expert Module that manages users, agent settings of the Expert module. 
    /// </summary>
    [Serializable]
    public class Expert : SystemModuleUserContainer
    {
        protected ExpertDeploymentSettings deploymentSettings;

        #region Constructor
        public Expert(ProjectContainer _projectContainer, uint _prontoProjectId)
            : base(_projectContainer, _prontoProjectId)
        {
            // Available here because the base constructor has already loaded pageProperties.
            SortedListEx deploymentSorted = pageProperties;

            deploymentSettings = (ExpertDeploymentSettings)new ExpertDeploymentSettings(deploymentSorted).Clone();
            
        }

        #endregion      

        #region Properties

        public ExpertDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        #endregion
    }
}
