/*
 * Branching kinds numbered 1 to 10; the absolute and relative forward and backward moves take 1 to
 * 4.
 */
namespace Evsano.API.Enums
{
    public enum QuestionActionBranchingType
    {
        ForwardAbsolute = 1,
        ForwardRelative = 2,
        BackwardAbsolute = 3,
        BackwardRelative = 4,
        AskSurveyComplete = 5,
        SkipOnce = 6,
        Conditional = 7,
        Terminate = 8,
        QuestionPosition = 9,
        PreviousAnswerCode = 10
    }
}
