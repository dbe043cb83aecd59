/*
 * Builds the predictive dialing module from its configuration page. The page is wrapped in
 * PredictiveDeploymentSettings, and CaseProviderId from those settings names the case provider
 * project. That project's ListServerPage supplies the case server number and the interviewer
 * group. Both values are copied into fields once, and the setters change only those fields.
 */
using System;
using Torrira.Common.Collections;
using Torrira.Common.Logging;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	/// <summary>
	/// Predictive dialing module with its case server settings.
	/// </summary>	
	[Serializable]
	public class Predictive : ProntoModuleUserContainer, IAutoDialModule
	{
        #region Constructors
        protected PredictiveDeploymentSettings deploymentSettings;

        protected int caseServerNo;
        protected int interviewerGroup;
        protected uint caseServerId;

		public Predictive(ProjectContainer _projectContainer, uint _prontoProjectId):base(_projectContainer,_prontoProjectId,(uint)Project_PageKind.ConfigurationPage)
        {
            // Get the Predictive Properties
            SortedListEx deploymentSorted = pageProperties;
            // Unlike the other dialing modules here, this settings type is built with a second
            // argument, false. It must exist before CaseProviderId is read below.
            deploymentSettings = (PredictiveDeploymentSettings)new PredictiveDeploymentSettings( deploymentSorted, false ).Clone();

            caseServerId = (uint)deploymentSettings.CaseProviderId;
            // The id is cast to uint and the project is fetched through the container's directory
            // server client. An exception here ends construction.
            IVxProject project = _projectContainer.GetDirectoryServerClient().GetProject(caseServerId);

            SortedListEx listServerSorted = (SortedListEx)project.GetPageProperties((uint)Project_PageKind.ListServerPage);


            // 0 is passed as the default for each key that the list server page lacks.
            this.caseServerNo = listServerSorted["NumberServerId", 0];
            this.interviewerGroup = listServerSorted["InterviewerGroup", 0];
		}
		#endregion

        #region Properties

        /// <summary>
        /// Gets the deployment settings for the Predictive Module
        /// </summary>
        public PredictiveDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }
          

        public int CaseServerNo
        {
            get { return caseServerNo; }
            // Assigns only the field.
            set { caseServerNo = value; }
        }

        public uint CaseServerId
        {
            get { return caseServerId; }
            set { caseServerId = value; }
        }


        public int InterviewerGroup
        {
            get { return interviewerGroup; }
            set { interviewerGroup = value; }
        }

        #endregion

	}
}
