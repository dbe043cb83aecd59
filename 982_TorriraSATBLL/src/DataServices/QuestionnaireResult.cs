/*
 * Holds the same import counters and message lists as QuestionnaireJsonResult. Both lists start
 * empty rather than null, and each Increment method adds one to its counter.
 */
using System.Collections.Generic;

namespace Torrira.SAT.BLL.DataServices
{
	public class QuestionnaireResult
	{
		public int ImportedBlocks { get; set; }
		public int ImportedQuestions { get; set; }
		public int ImportedLogics { get; set; }
		public int ImportedActions { get; set; }
		public IList<string> AppendedQuestions { get; set; }
		public IList<string> OutOfLicenseItems { get; set; }

		public QuestionnaireResult()
		{
			this.AppendedQuestions = new List<string>();
			this.OutOfLicenseItems = new List<string>();
		}

		public void IncrementBlocks()
		{
			this.ImportedBlocks++;
		}

		public void IncrementQuestions()
		{
			this.ImportedQuestions++;
		}

		public void IncrementLogics()
		{
			this.ImportedLogics++;
		}

		public void IncrementActions()
		{
			this.ImportedActions++;
		}

		public void AddOutOfLicenseItem(string message)
		{
			this.OutOfLicenseItems.Add(message);
		}

		/// <summary>
		/// Translates the resource key for the given language and formats it with the parameters
		/// before storing it as an out-of-license message.
		/// </summary>
		public void AddOutOfLicenseItem(string resourceKey, string language, params object[] parameters)
		{
			this.OutOfLicenseItems.Add(string.Format(Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate(resourceKey, language), parameters));
		}
	}
}
