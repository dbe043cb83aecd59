using System.Collections.Generic;

namespace Evsano.API.Survey
{
    /// <summary>
    /// A survey that an offline (mobile) interviewer takes: what the device needs to run it.
    /// </summary>
    public class OfflineSurveyDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int QuestionnaireVersion { get; set; }
        public string Description { get; set; }
        public IEnumerable<OfflineSurveyRespondentColumnDTO> RespondentColumnsDetails { get; set; }
        public bool AllowCaseCreation { get; set; }
        public int RespondentRetention { get; set; }
        public bool DisplayMyQuotasOnly { get; set; }
    }

    /// <summary>A respondent column shown on the device, with the labels of its codes.</summary>
    public class OfflineSurveyRespondentColumnDTO
    {
        public string VariableName { get; set; }
        public string Title { get; set; }
        public IEnumerable<ChoiceLabelsDTO> CodesLabels { get; set; }
    }

    /// <summary>A respondent column that an offline survey shows: its title, variable and position.</summary>
    public class OfflineRespondentColumnDTO
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Variable { get; set; }
        /// <summary>Null for a new column: it is then added after the last one.</summary>
        public int? Position { get; set; }
        public Enums.VariableType? VariableType { get; set; }
        public Enums.VariableDataType? DataType { get; set; }
    }

    /// <summary>The offline settings of a survey.</summary>
    public class OfflineSurveySettingsDTO
    {
        public bool AllowCaseCreation { get; set; }
    }

    /// <summary>A choice code with its label in each language.</summary>
    public class ChoiceLabelsDTO
    {
        public string Code { get; set; }
        public IEnumerable<LabelDTO> Labels { get; set; }
    }

    public class LabelDTO
    {
        public string Language { get; set; }
        public string Text { get; set; }
    }
}
