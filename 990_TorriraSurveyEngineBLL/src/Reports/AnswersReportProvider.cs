/*
 * Holds the renderer that Initialize sets, shared across the process. Unlike the caches, Instance
 * returns null instead of throwing when Initialize has not run.
 */
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;

namespace Torrira.SurveyEngine.BLL.Reports
{
	public class AnswersReportProvider
	{
		private static IAnswersReportRenderer answersReportGeneratorInstance;

		public static void Initialize(IAnswersReportRenderer answersReportGenerator)
		{
			answersReportGeneratorInstance = answersReportGenerator;
		}

		public static IAnswersReportRenderer Instance
		{
			get { return answersReportGeneratorInstance; }
		}
	}
}
