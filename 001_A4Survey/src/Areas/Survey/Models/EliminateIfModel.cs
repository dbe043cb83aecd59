/*
 * Carries the "eliminate if answered", "eliminate if not answered" and excluded-fields values for
 * an elimination editor, each paired with a display label and a data name.
 */
namespace A4Survey.Areas.Survey.Models
{
    public class EliminateIfModel
    {
        public EliminateIfModel()
        {
        }

        /// <summary>
        /// This three-argument form takes the labels from resource strings and uses fixed data
        /// names for eliminating choices, then forwards everything to the full constructor.
        /// </summary>
        public EliminateIfModel(string eliminateIf, string eliminateIfNot, string excludedFields) : this(eliminateIf, eliminateIfNot, excludedFields, Resources.Labels.EliminateChoicesIfVariablesAnswered, Resources.Labels.EliminateChoicesIfVariablesNotAnswered, Resources.Labels.EliminationExcludedFields, "EliminateChoicesIfVariablesAnswered", "EliminateChoicesIfVariablesNotAnswered", "EliminationExcludedFields")
        {
        }

        /// <summary>
        /// Values, labels and data names are stored as given, with no null checks; each group of
        /// arguments follows the same answered, not-answered, excluded order.
        /// </summary>
        public EliminateIfModel (string eliminateIf, string eliminateIfNot, string excludedFields, string eliminateIfLabel, string eliminateIfNotLabel, string excludedFieldsLabel, string eliminateIfDataName, string eliminateIfNotDataName, string excludedFieldsDataName)
        {
            EliminateIfAnswered = eliminateIf;
            EliminateIfNotAnswered = eliminateIfNot;
            ExcludedFields = excludedFields;
            EliminateIfLabel = eliminateIfLabel;
            EliminateIfNotLabel = eliminateIfNotLabel;
            ExcludedFieldsLabel = excludedFieldsLabel;
            EliminateIfDataName = eliminateIfDataName;
            EliminateIfNotDataName = eliminateIfNotDataName;
            ExcludedFieldsDataName = excludedFieldsDataName;
        }

        public string EliminateIfAnswered { get; set; }
        public string EliminateIfNotAnswered { get; set; }
        public string ExcludedFields { get; set; }
        public string EliminateIfLabel { get; set; }
        public string EliminateIfNotLabel { get; set; }
        public string ExcludedFieldsLabel { get; set; }
        public string EliminateIfDataName { get; set; }
        public string EliminateIfNotDataName { get; set; }
        public string ExcludedFieldsDataName { get; set; }
    }
}
