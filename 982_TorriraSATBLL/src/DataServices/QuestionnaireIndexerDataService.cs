/*
 * Builds indexed properties for every question in the given questionnaire context through a
 * QuestionIndexer, then saves the context. Any exception is logged and swallowed, so the caller
 * gets no sign that indexing failed.
 */
using System;
using Evsano.API.SAT;
using Torrira.Diagnostic;
using Evsano.API.Indexers;

namespace Torrira.SAT.BLL.DataServices
{
	public class QuestionnaireIndexerDataService
	{
		public QuestionnaireIndexerDataService()
		{
			// Just for creational purpose we need default constructor
		}

		public void Execute(IQuestionnaireContext context)
		{
			try
			{
				using (var _questionIndexer = new QuestionIndexer(context))
				{
					var questions = context.Questions.GetAllQuestions();

					foreach (var question in questions)
					{
						_questionIndexer.CreateIndexedQuestionProperties(question);
					}
				}
				context.SaveChanges();
			}
			catch (Exception ex)
			{
				Logger.Error(ex, null);
			}
		}
	}
}
