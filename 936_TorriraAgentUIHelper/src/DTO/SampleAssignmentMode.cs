/*
 * Defines two sample assignment modes, by role or by group; zero, the unset value, selects role.
 */
namespace Torrira.Agent.UIHelper.DTO
{
    public enum SampleAssignmentMode
    {
        SampleAssignmentModeRole = 0,
        SampleAssignmentModeGroup = 1,
    }
}
