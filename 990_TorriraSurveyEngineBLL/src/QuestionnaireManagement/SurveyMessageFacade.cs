/*
 * Looks up survey message text by code, trying the requested language, then the project's
 * language, then "en". For each language it first checks the data source's default messages. When
 * the code is not there, it asks the project's client for the message in that language.
 */
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.DAL;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class SurveyMessageFacade
	{
		private IProject project;
		private Torrira.SurveyEngine.DAL.ISurveyDataSource surveyDataSource;
		public static readonly MessageCodeType[] SurveyTranslatableMessageCodeTypes = {
			MessageCodeType.AnswerASurveyQuestion
		};

		public SurveyMessageFacade(IProject project, Torrira.SurveyEngine.DAL.ISurveyDataSource surveyDataSource)
		{
			Logger.Debug("Initializing License Manager for ProjectID:{0}", project.Settings.Id);
			this.project = project;
			this.surveyDataSource = surveyDataSource;
		}

		public string GetMessage(string language, MessageCodeType code)
		{
			return this.GetMessage(language, (int)code);
		}

		/// <summary>
		/// The int is cast to MessageCodeType as it is, so both overloads resolve through the same
		/// chain.
		/// </summary>
		public string GetMessage(string language, int code)
		{
			var messageCode = (MessageCodeType)code;
			// The chain moves on only when a lookup yields null, and it returns null if all three
			// languages do.
			return this.GetMessageByLanguageOrDefault(language, messageCode) ??
				   this.GetMessageByLanguageOrDefault(this.project.Settings.Language, messageCode) ??
				   this.GetMessageByLanguageOrDefault("en", messageCode);
		}

		private string GetMessageByLanguageOrDefault(string language, MessageCodeType messageCode)
		{
			if (!surveyDataSource.GetDefaultErrorMessages(language).TryGetValue(messageCode, out string value))
			{
				value = this.project.Client.GetDefaultErrorMessage(messageCode, language);
			}

			return value;
		}
	}
}
