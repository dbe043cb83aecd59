/*
 * Pairs a sequence question with its data question and caches whether it is skipped. The first
 * read of IsSkipped runs the project's skip logic, and later reads reuse that answer until it is
 * set or evaluated again.
 */
using System;
using Evsano.API.Entities;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class PageQuestion
	{
		private Nullable<Boolean> isSkipped = null;

		public SequenceQuestion Question { get; set; }

		public IQuestion DataQuestion { get; set; }

		public Boolean IsSkipped
		{
			get
			{
				if (!this.isSkipped.HasValue)
				{
					this.EvaluateSkipLogic();
				}

				return this.isSkipped.Value;
			}
			set
			{
				this.isSkipped = value;
			}
		}

		public Boolean EvaluateSkipLogic()
		{
			this.isSkipped = RespondentContext.Current.Project.QuestionnaireLogic.IsSkipped(this.Question);
			return this.isSkipped.Value;
		}
	}
}
