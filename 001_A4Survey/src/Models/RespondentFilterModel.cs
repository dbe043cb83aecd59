/*
 * Carries a respondent filter string with flags for distribution use and for excluding respondents
 * without emails or phones; every constructor argument is optional.
 */
namespace A4Survey.Models
{
	public class RespondentFilterModel
	{
		public int SurveyId { get; set; }

		public RespondentFilterModel(string filter = "", bool forDistributions = false, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
		{
			this.RespondentFilter = filter;
			this.ForDistributions = forDistributions;
			this.ExcludeEmptyEmails = excludeEmptyEmails;
			this.ExcludeEmptyPhones = excludeEmptyPhones;
		}

		public string RespondentFilter { get; set; }
		public bool ForDistributions { get; set; }
		public bool ExcludeEmptyEmails { get; set; }
		public bool ExcludeEmptyPhones { get; set; }
	}
}
