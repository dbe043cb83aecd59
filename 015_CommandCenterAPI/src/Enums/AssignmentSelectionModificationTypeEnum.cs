/*
 * Three scopes for a selection change: all cases, one case, or several.
 */
namespace CommandCenter.API.Enums
{
    public enum AssignmentSelectionModificationTypeEnum
    {
        All = 0,
        SingleCase = 1,
        MultipleCases = 2
    }
}
