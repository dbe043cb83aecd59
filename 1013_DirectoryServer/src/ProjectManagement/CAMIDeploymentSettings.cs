using System;
using System.Xml.Serialization;
using Torrira.Common.Collections;


namespace DirectoryServer.ProjectManagement
{
	[Serializable]
	public class CAMIDeploymentSettings : ProjectDeploymentSettings
	{
		#region ********** Constructors ****************
		/// <summary>
		/// Adds nothing of its own; all setup is left to the base constructor.
		/// </summary>
		public CAMIDeploymentSettings() : base()
		{
		}
        /// <summary>
        /// Chains with a null deployment, so settings can be built from page properties alone.
        /// </summary>
        public CAMIDeploymentSettings(SortedListEx _pageProperties) : this(_pageProperties, null)
        {
        }
        public CAMIDeploymentSettings(SortedListEx _pageProperties, ProjectDeployment _deployment) : base(_pageProperties, _deployment)
		{
		}		
		#endregion***********************

        #region********Public Properties ***************
        public int QuestionnaireId
        {
            // The key string matches the property name, so renaming the property does not move the
            // stored entry.
            get { return GetSettingValueInt("QuestionnaireId", -1); } 
            set { SetSettingValueInt("QuestionnaireId", value); }
        }
        public bool UseRespondent
        {
            // The key is "CAMI_Use_Respondent", not the property name; changing this string would
            // stop reading values already saved under it.
            get { return GetSettingValueBool("CAMI_Use_Respondent", false); }
            set { SetSettingValueBool("CAMI_Use_Respondent", value); }
        }
        public string RespondentTelephoneNumber
        {
            // The respondent properties each store a plain string under a key equal to their
            // property name.
            get { return GetSettingValueString("RespondentTelephoneNumber", ""); }
            set { SetSettingValueString("RespondentTelephoneNumber", value); }
        }
        public string RespondentCountryId
        {
            get { return GetSettingValueString("RespondentCountryId", ""); }
            set { SetSettingValueString("RespondentCountryId", value); }
        }
        public string RespondentFullName
        {
            get { return GetSettingValueString("RespondentFullName", ""); }
            set { SetSettingValueString("RespondentFullName", value); }
        }
        public string RespondentLanguage
        {
            get { return GetSettingValueString("RespondentLanguage", ""); }
            set { SetSettingValueString("RespondentLanguage", value); }
        }
        public string RespondentUsername
        {
            get { return GetSettingValueString("RespondentUsername", ""); }
            set { SetSettingValueString("RespondentUsername", value); }
        }
        public string RespondentPassword
        {
            get { return GetSettingValueString("RespondentPassword", ""); }
            set { SetSettingValueString("RespondentPassword", value); }
        }
        #endregion********Public Properties ***************

    }
}
