/*
 * Holds the questionnaire id, version, user id and language for a reporting transformation; the
 * parameterless constructor sets the id and version to 0.
 */
using Evsano.API.SAT;
using Evsano.Data;

namespace Torrira.Business.DataProcessing.Reporting
{
	public class QuestionnaireModelReportingTransformationConfig
	{
		public int QuestionnaireId { get; set; }

		public int QuestionnaireVersion { get; set; }

		public int UserId { get; set; }

		public QuestionnaireModelReportingTransformationConfig()
		{
			QuestionnaireId = 0;
			QuestionnaireVersion = 0;
		}

		/// <summary>
		/// Language is not set here and stays null until assigned.
		/// </summary>
		public QuestionnaireModelReportingTransformationConfig(int questionnaireId, int questionnaireVersion, int userid)
		{
			QuestionnaireId = questionnaireId;
			QuestionnaireVersion = questionnaireVersion;
			UserId = userid;
		}

		public string Language { get; set; }
	}
}
