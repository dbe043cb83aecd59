using System;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;

namespace Evsano.Data.Factory
{
    /// <summary>
    /// Reads the survey token of a survey link ("st"): the text that Evsano.Utilities.Encrypter.GetEncryptedSurveyToken
    /// encrypts, its fields joined with ';' in the order client, survey, invitation, PIN, distribution, respondent and
    /// social media title (the title may be missing from older links).
    /// </summary>
    public class SurveyTokenFactory : ISurveyTokenFactory
    {
        public SurveyToken FromRequestParam(string requestParamToken)
        {
            string[] fields;

            try
            {
                fields = Torrira.Util.Encrypter.Decrypt(requestParamToken).Split(';');
            }
            catch (Exception)
            {
                throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }

            int clientId, surveyId, invitationId, distributionId, respondentId;

            if (fields.Length < 6
                || !int.TryParse(fields[0], out clientId)
                || !int.TryParse(fields[1], out surveyId)
                || !int.TryParse(fields[2], out invitationId)
                || !int.TryParse(fields[4], out distributionId)
                || !int.TryParse(fields[5], out respondentId))
            {
                throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }

            return new SurveyToken(clientId, surveyId, invitationId, distributionId, fields[3], respondentId, fields.Length > 6 ? fields[6] : string.Empty);
        }
    }
}
