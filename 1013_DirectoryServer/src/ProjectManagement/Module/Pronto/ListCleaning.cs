/*
 * Builds the list cleaning module from its own configuration page and two provider projects. The
 * page gives ListCleaningDeploymentSettings. The case provider's ListServerPage gives the case
 * server number, the interviewer group and the phone field name. The IVRMM provider's
 * IvrMMServerPage is wrapped in ListCleaningSettings, which the IvrmmServerSettings property
 * returns. Both provider ids come from the deployment settings, so the steps must run in this
 * order.
 */
using System;
using System.Collections.Generic;
using Torrira.Common.Collections;


namespace DirectoryServer.ProjectManagement.Module.Pronto
{
	/// <summary>
	/// List cleaning module with its case server and IVRMM server settings.
	/// </summary>	
	[Serializable]
	public class ListCleaning : ProntoModuleUserContainer, IAutoDialModule
	{
        #region Constructors
        protected ListCleaningDeploymentSettings deploymentSettings;
        private ListCleaningSettings _ivrmmServerSettings;
		public ListCleaning(ProjectContainer _projectContainer, uint _prontoProjectId):
            base(_projectContainer, _prontoProjectId, (uint)Project_PageKind.ConfigurationPage)
        {
            // Get the ListCleaning Properties
            SortedListEx deploymentSorted = pageProperties;
            // Built first, because CaseProviderId and IvrMMProviderId are read from it.
            deploymentSettings = (ListCleaningDeploymentSettings)new ListCleaningDeploymentSettings(deploymentSorted).Clone();

            caseServerId = (uint)deploymentSettings.CaseProviderId;
            // The case provider project is fetched through the container's directory server
            // client, using the id cast to uint.
            IVxProject project = _projectContainer.GetDirectoryServerClient().GetProject(caseServerId);

            SortedListEx listServerSorted = (SortedListEx)project.GetPageProperties((uint)Project_PageKind.ListServerPage);

            // 0 is passed as the default for both numeric keys and "" for PhoneNumberFieldName, so
            // a list server page that lacks all three yields 0, 0 and "".
            this.caseServerNo = listServerSorted["NumberServerId", 0];
            this.interviewerGroup = listServerSorted["InterviewerGroup", 0];
            this.phoneFieldName = listServerSorted["PhoneNumberFieldName", ""];

            uint ivrmmServerId = (uint)deploymentSettings.IvrMMProviderId;
            IVxProject ivrmmServer = _projectContainer.GetDirectoryServerClient().GetProject(ivrmmServerId);

            SortedListEx ivrmmServerSorted = (SortedListEx)ivrmmServer.GetPageProperties((uint)Project_PageKind.IvrMMServerPage);
            // The IVRMM server page properties are wrapped in ListCleaningSettings rather than
            // IvrmmServerSettings, even though the field and the property carry the IVRMM server
            // name.
            _ivrmmServerSettings = (ListCleaningSettings)new ListCleaningSettings(ivrmmServerSorted).Clone();
		}
		#endregion

        #region Properties

        /// <summary>
        /// Gets the deployment settings for the ListCleaning Module
        /// </summary>
        public ListCleaningDeploymentSettings DeploymentSettings
        {
            get
            {
                return deploymentSettings;
            }
        }

        /// <summary>
        /// Returns the ListCleaningSettings built from the IVRMM provider's IvrMMServerPage.
        /// </summary>
        public ListCleaningSettings IvrmmServerSettings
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
            // Like the other setters here, this assigns only the field.
            set { phoneFieldName = value; }
        }

        #endregion
	}
}
