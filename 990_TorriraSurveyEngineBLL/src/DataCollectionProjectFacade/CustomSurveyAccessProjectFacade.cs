/*
 * Adapts an IProject to the custom survey access provider by forwarding each call. The id comes
 * from the project settings, respondent lookup goes to the project's respondent data manager, and
 * SAML initialization is handed to SAMLHelper together with this project.
 */
using Evsano.API.CustomSurveyAccessMode;
using Evsano.API.SurveyEngine;
using System;

namespace Torrira.SurveyEngine.BLL.DataCollectionProjectFacade
{
    public class CustomSurveyAccessProjectFacade : ISurveyEngineCustomAccessProjectProvider
    {
        private IProject project;
        public CustomSurveyAccessProjectFacade(IProject project)
        {
            this.project = project;
        }
        public int GetId()
        {
            return project.Settings.Id;
        }

        public ISurveyRespondent GetRespondent(string id)
        {
            return this.project.Respondents.DataManager.GetRespondent(id, false);
        }

        public ISurveyRespondent InitializeSAMLRespondent(Func<string, string> SAMLIdentifierValidator)
        {
            // If the user is not authenticated, SAMLHelper starts SAML authentication and returns
            // null. If the identifier claim or the matching PIN is missing, it throws
            // InvalidSurveyAccessException.
            return Helper.SAMLHelper.InitializeSAMLRespondent(this.project, SAMLIdentifierValidator);
        }
    }
}
