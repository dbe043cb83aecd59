/*
 * Dated record tying a panelist to a survey and respondent; email and survey entries extend it.
 */
using System;

namespace Evsano.Model.Panel
{
    public class ActivityHistory
    {
        public int Id { get; set; }
        public DateTime DateTime { get; set; }
        public int SurveyId { get; set; }
        public int PanelistId { get; set; }
        public int RespondentId { get; set; }
        public virtual Panelist Panelist { get; set; }
    }
}
