namespace Evsano.API.Enums
{
    /// <summary>
    /// Declared out of numeric order: No is zero, Yes is one.
    /// </summary>
    public enum AnswerRequired : byte
    {
        Yes = 1,
        No = 0,
        SoftPrompt = 2,
        UniquePrompt = 3,
        Mandatory = Yes,
        MandatoryExceptSoftChoice = 4
    }
}
