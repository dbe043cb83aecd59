/*
 * Links a panelist to the respondent id used in one survey, with flags for whether that respondent
 * is active and online.
 */
namespace Evsano.Model.Panel
{
    public class PanelistRespondent
    {
        public int SurveyId { get; set; }
        public int PanelistId { get; set; }
        public int RespondentId { get; set; }
        public bool RespondentActive { get; set; }
        public bool RespondentOnline { get; set; }

        public virtual Panelist Panelist { get; set; }
    }
}
