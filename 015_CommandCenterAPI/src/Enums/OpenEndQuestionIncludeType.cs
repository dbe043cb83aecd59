/*
 * Three include choices for open ends: Yes, No, and Only.
 */
namespace CommandCenter.API.Enums
{
    public enum OpenEndQuestionIncludeType
    {
        Yes = 0,
        No = 1,
        Only = 2
    }
}
