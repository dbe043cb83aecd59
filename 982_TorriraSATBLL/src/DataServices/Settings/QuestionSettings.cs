namespace Torrira.SAT.BLL.DataServices.Settings
{
    /// <summary>
    /// A question setting named as it is stored (QuestionSettingDefinition.Name), as the
    /// questionnaire JSON export reads and leaves out the settings of the question extenders.
    /// </summary>
    public class QuestionSetting
    {
        public QuestionSetting(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Settings every question type has (the variable, or statement, randomization, the lookup
    /// table filter, answer required and active).
    /// </summary>
    public static class ExtenderSettings
    {
        public static readonly QuestionSetting Active = new QuestionSetting("Active");
        public static readonly QuestionSetting AnswerRequired = new QuestionSetting("AnswerRequired");
        public static readonly QuestionSetting Filter = new QuestionSetting("Filter");
        public static readonly QuestionSetting VariableRandomizationPattern = new QuestionSetting("VariableRandomizationPattern");
        public static readonly QuestionSetting VariableRandomizationGroupCount = new QuestionSetting("VariableRandomizationGroupCount");
        public static readonly QuestionSetting VariableRandomizationGroupPattern = new QuestionSetting("VariableRandomizationGroupPattern");
        public static readonly QuestionSetting VariableRandomizationSyncQuestionId = new QuestionSetting("VariableRandomizationSyncQuestionId");
    }

    /// <summary>
    /// The choice list randomization of the questions with a choice list (also the column
    /// randomization of the choice, image choice and net promoter grids).
    /// </summary>
    public static class CompositeSettings
    {
        public static readonly QuestionSetting RandomizationPattern = new QuestionSetting("RandomizationPattern");
        public static readonly QuestionSetting RandomizationGroupCount = new QuestionSetting("RandomizationGroupCount");
        public static readonly QuestionSetting RandomizationGroupPattern = new QuestionSetting("RandomizationGroupPattern");
        public static readonly QuestionSetting RandomizationSynchronizedQuestionId = new QuestionSetting("RandomizationSynchronizedQuestionId");
    }

    /// <summary>
    /// The row and column randomization of the grids.
    /// </summary>
    public static class GridSettings
    {
        public static readonly QuestionSetting VariableRandomizationPattern = ExtenderSettings.VariableRandomizationPattern;
        public static readonly QuestionSetting VariableRandomizationGroupCount = ExtenderSettings.VariableRandomizationGroupCount;
        public static readonly QuestionSetting VariableRandomizationGroupPattern = ExtenderSettings.VariableRandomizationGroupPattern;
        public static readonly QuestionSetting VariableRandomizationSyncQuestionId = ExtenderSettings.VariableRandomizationSyncQuestionId;
        public static readonly QuestionSetting RowRandomizationPattern = new QuestionSetting("RowRandomizationPattern");
        public static readonly QuestionSetting RowRandomizationGroupCount = new QuestionSetting("RowRandomizationGroupCount");
        public static readonly QuestionSetting RowRandomizationGroupPattern = new QuestionSetting("RowRandomizationGroupPattern");
        public static readonly QuestionSetting RowRandomizationSyncQuestionId = new QuestionSetting("RowRandomizationSyncQuestionId");
        public static readonly QuestionSetting ColumnRandomizationPattern = new QuestionSetting("ColumnRandomizationPattern");
        public static readonly QuestionSetting ColumnRandomizationGroupCount = new QuestionSetting("ColumnRandomizationGroupCount");
        public static readonly QuestionSetting ColumnRandomizationGroupPattern = new QuestionSetting("ColumnRandomizationGroupPattern");
        public static readonly QuestionSetting ColumnRandomizationSyncQuestionId = new QuestionSetting("ColumnRandomizationSyncQuestionId");
    }
}
