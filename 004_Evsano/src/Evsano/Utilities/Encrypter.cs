/*
 * Builds URL-safe tokens: it joins ids with semicolons, encrypts the string with
 * Torrira.Util.Encrypter.Encrypt and URL-encodes the result with AntiXssEncoder. The shorter
 * overloads fill the fields they lack with 0 or an empty string and delegate to a fuller form.
 */
namespace Evsano.Utilities
{
	public class Encrypter
	{
		public static string GetEncryptedSurveyToken(int clientId, int surveyId)
		{
			return GetEncryptedSurveyToken(clientId, surveyId, 0, string.Empty, 0, 0);
		}

		public static string GetEncryptedSurveyToken(int clientId, int surveyId, string respondentPin)
		{
			return GetEncryptedSurveyToken(clientId, surveyId, 0, respondentPin, 0, 0);
		}

		public static string GetEncryptedSurveyToken(int clientId, int surveyId, int distributionId)
		{
			return GetEncryptedSurveyToken(clientId, surveyId, 0, string.Empty, distributionId, 0);
		}
		public static string GetEncryptedSurveyToken(int clientId, int surveyId, int distributionId, string socialMediaTitle)
		{
			return GetEncryptedSurveyToken(clientId, surveyId, 0, string.Empty, distributionId, 0, socialMediaTitle);
		}


		/// <summary>
		/// The field order is fixed: client, survey, invitation, PIN, distribution, respondent,
		/// title. For example, GetEncryptedSurveyToken(5, 9) encrypts the text "5;9;0;;0;0;".
		/// </summary>
		public static string GetEncryptedSurveyToken(int clientId, int surveyId, int invitationId, string respondentPin, int distributionId, int respondentId, string socialMediaTitle = "")
		{
			return System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(Torrira.Util.Encrypter.Encrypt(string.Format("{0};{1};{2};{3};{4};{5};{6}", clientId, surveyId, invitationId, respondentPin, distributionId, respondentId, socialMediaTitle)));
		}

		/// <summary>
		/// Five fields, in the order client, survey, respondent, variable, matrix.
		/// </summary>
		public static string GetEncryptedRespondentFileToken(int clientId, int surveyId, int respondentId, string variable, int matrix)
		{
			return System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(Torrira.Util.Encrypter.Encrypt(string.Format("{0};{1};{2};{3};{4}", clientId, surveyId, respondentId, variable, matrix)));
		}

		public static string GetEncryptedUnsubscribeToken(int clientId, int surveyId, int respondentId)
		{
			return GetEncryptedUnsubscribeToken(clientId, surveyId, respondentId, 0);
		}

		/// <summary>
		/// Without an invitation the fourth field is 0, giving plaintext such as "3;7;12;0".
		/// </summary>
		public static string GetEncryptedUnsubscribeToken(int clientId, int surveyId, int respondentId, int invitationId)
		{
			return System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(Torrira.Util.Encrypter.Encrypt(string.Format("{0};{1};{2};{3}", clientId, surveyId, respondentId, invitationId)));
		}
	}
}
