namespace Evsano.API.Enums
{
    public enum VariableType : byte
    {
        /// <summary>
        /// Discrete is zero, so a default variable is discrete.
        /// </summary>
        Discrete = 0,
        Continuous = 1,
        Computed = 2,
        System = 3,
        Unspecified = 4,
        Single = 5,
        TrueFalse = 6,
        YesNo = 7,
        OpenEndLong = 8,
        MultiNumerical = 9,
        MultiList = 10,
        SingleList = 11,
        Variable = 12,
        Answer = 13,
        Carrier = 14,
        Categorical = 15,
        Char = 16,
        Character = 17,
        Choice = 18,
        Comment = 19,
        Copy = 20,
        Exit = 21,
        Meta = 22,
        MultiSelect = 23,
        Normal = 24,
        OpenEnd = 25,
        Ordinal = 26,
        Password = 27,
        Question = 28,
        Response = 29,
        Select = 30,
        Simple = 31,
        String = 32,
        Text = 33,
        CategoryCalculation = 34,
        Helper = 35,
        QuestionSatisfaction = 36,
        URL = 37,
        Data = 38,
        UniqueIdentifier = 39,
        Other = 40,
        FrequencyRead = 41,
        Program = 42,
        GridColumnHeader = 43,

        /// <summary>
        /// A question's timer variable, which the question type change of the questionnaire editor never converts
        /// (its morpher skips it); no other member of this version names it.
        /// </summary>
        Timer = 44
    }
}
