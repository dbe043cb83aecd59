/*
 * Builds the outbound IVRMM module by reading three sources in turn. Its own configuration page
 * gives OutIvrmmDeploymentSettings. The case provider's ListServerPage gives the case server
 * number, the interviewer group and the phone number field name. The IVRMM provider's
 * IvrMMServerPage gives IvrmmServerSettings. Both provider ids come from the deployment settings,
 * so those must be built first. The looked-up values land in plain fields whose setters write
 * nothing back.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	/// <summary>
	/// Outbound IVRMM module with its case server and IVRMM server settings.
	/// </summary>	
	[Serializable]
	public class IVRMMOutbound : ProntoModuleUserContainer, IAutoDialModule
	{
        #region Constructors
        protected OutIvrmmDeploymentSettings deploymentSettings;
        private IvrmmServerSettings _ivrmmServerSettings;
		public IVRMMOutbound(ProjectContainer _projectContainer, uint _prontoProjectId):
            base(_projectContainer,_prontoProjectId,(uint)Project_PageKind.ConfigurationPage)
        {
            // Get the IvrMM Properties
            SortedListEx deploymentSorted = pageProperties;
            // Built before any lookup, because CaseProviderId and IvrMMProviderId are both read
            // from it.
            deploymentSettings = (OutIvrmmDeploymentSettings)new OutIvrmmDeploymentSettings(deploymentSorted).Clone();

            caseServerId = (uint)deploymentSettings.CaseProviderId;
            // This is the first of two directory server lookups. An exception here ends
            // construction before the IVRMM server is read.
            IVxProject project = _projectContainer.GetDirectoryServerClient().GetProject(caseServerId);

            SortedListEx listServerSorted = (SortedListEx)project.GetPageProperties((uint)Project_PageKind.ListServerPage);

            this.caseServerNo = listServerSorted["NumberServerId", 0];
            this.interviewerGroup = listServerSorted["InterviewerGroup", 0];
            // "" is passed as the default when the list server page has no PhoneNumberFieldName.
            // The numeric keys above default to 0.
            this.phoneFieldName = listServerSorted["PhoneNumberFieldName", ""];

            uint ivrmmServerId = (uint)deploymentSettings.IvrMMProviderId;
            // The IVRMM provider is a separate project from the case provider, and each is chosen
            // by its own id in the deployment settings.
            IVxProject ivrmmServer = _projectContainer.GetDirectoryServerClient().GetProject(ivrmmServerId);

            SortedListEx ivrmmServerSorted = (SortedListEx)ivrmmServer.GetPageProperties((uint)Project_PageKind.IvrMMServerPage);
            // Wraps the IVRMM server page in IvrmmServerSettings and keeps the Clone result.
            _ivrmmServerSettings = (IvrmmServerSettings)new IvrmmServerSettings(ivrmmServerSorted).Clone();
		}
		#endregion

        #region Properties

        /// <summary>
        /// Gets the deployment settings for the OutIVRMM Module
        /// </summary>
        public OutIvrmmDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        public IvrmmServerSettings IvrmmServerSettings
        {
            get
            {
                return _ivrmmServerSettings;
            }
        }

        protected uint caseServerId;
        public uint CaseServerId
        {
            get { return caseServerId; }
            set { caseServerId = value; }
        }

        protected int caseServerNo;
        public int CaseServerNo
        {
            get { return caseServerNo; }
            set { caseServerNo = value; }
        }

        protected int interviewerGroup;
        public int InterviewerGroup
        {
            get { return interviewerGroup; }
            set { interviewerGroup = value; }
        }

        protected string phoneFieldName;
        public string PhoneFieldName
        {
            get { return phoneFieldName; }
            set { phoneFieldName = value; }
        }

        #endregion
	}
}
