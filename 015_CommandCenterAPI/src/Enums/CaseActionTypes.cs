/*
 * Two case action kinds: Import, the zero default, and CBAssignment.
 */
namespace CommandCenter.API.Enums
{
    public enum CaseActionTypes
    {
        Import = 0,
        CBAssignment = 1
    }
}
