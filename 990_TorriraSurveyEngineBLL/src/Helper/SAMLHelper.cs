using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using System;
using System.Linq;
using System.Security.Claims;
using System.Web;

namespace Torrira.SurveyEngine.BLL.Helper
{
    /// <summary>
    /// Holds methods that help developpers dealing with SAML SSO
    /// </summary>
    public static class SAMLHelper
    {
        /// <summary>
        /// Initializes a respondent based on given project SAML setting
        /// </summary>
        /// <param name="project">The project</param>
        /// <param name="SAMLIdentifierValidator">Optional : If a function is given, the value that identify the respondent through SAML<br/>
        /// Will be passed through the given function weither it's valid or not. The function has to return a valid PIN.</param>
        /// <returns>A respondent to pass through StartRespondent</returns>
        public static ISurveyRespondent InitializeSAMLRespondent(IProject project, Func<string, string> SAMLIdentifierValidator = null)
        {
            ISurveyRespondent respondent = null;

            // If we're trying to access the survey without being authenticated, the respondent is sent to SAML authentication.
            if (!HttpContext.Current.User.Identity.IsAuthenticated)
            {
                // On this path the method returns null, so callers must handle a null respondent.
                project.Respondents.AuthenticateSAMLRespondent();
            }
            else
            {
                try
                {
                    // Claim lookup failures throw SamlClaimNotFound, which is not caught below and
                    // reaches the caller unchanged.
                    string SAMLIdentifier = GetSAMLRespondentIdentifier(project);

                    // Whatever the validator returns replaces the claim value and is used as the
                    // respondent PIN.
                    if (SAMLIdentifierValidator != null)
                    {
                        SAMLIdentifier = SAMLIdentifierValidator(SAMLIdentifier);
                    }

                    // We set the respondent. As the user is already authenticated, the SAML SSO access mode
                    // lets the user bypass the login screen.
                    respondent = project.Respondents.InitializeRespondent(SAMLIdentifier, string.Empty, 0, 0, false, Evsano.API.Settings.SurveyAccessModes.SAML);
                }
                catch (RespondentPinNotFoundException)
                {
                    // Only an unknown PIN is turned into SamlInvalidRespondent. Exceptions from
                    // the validator pass through unchanged.
                    throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.SAMLRespondentNotFound);
                }
            }

            return respondent;
        }

        /// <summary>
        /// Gets the value of the identifier claim defiend in the project. Throws an <seealso cref="InvalidSurveyAccessException"/> if not found.
        /// </summary>
        /// <param name="project">The project</param>
        /// <returns>The value of the identifier claim</returns>
        public static string GetSAMLRespondentIdentifier(IProject project)
        {
            // We try to get the Value of the claim defined in the Referenced Name.
            Claim claim = ClaimsPrincipal.Current.Claims.FirstOrDefault(x => x.Type.Equals(project.Settings.SAMLAttributeName));

            // If the given referenced name did not match any claim, we send the user to an error page
            if (claim == null)
            {
                throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.SAMLMissingClaimAttribute);
            }

            // When several claims share the type, the first one wins. The type comparison is
            // ordinal and case-sensitive.
            return claim.Value;
        }
    }
}
