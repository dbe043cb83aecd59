namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The survey variable picker (Survey/Shared VariableSelector), written from the survey shared controller: the
    /// survey, the variables already chosen, which system variables and filters it offers, how many rows it lists,
    /// whether it lists open ends only and whether personal (PII) variables may be chosen.
    /// </summary>
    public class VariableSelectorModel
    {
        public int SurveyId { get; set; }
        public string Variables { get; set; }
        public bool ShowSystemVariables { get; set; }
        public bool ShowEditableSystemVariables { get; set; }
        public int LimitCount { get; set; }
        public bool ShowFilters { get; set; }
        public bool OnlyOpenEnds { get; set; }
        public bool CanReadPII { get; set; }
    }
}
