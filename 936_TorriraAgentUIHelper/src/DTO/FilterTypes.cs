/*
 * Defines four filter choices coded 0 to 3; All is zero, so an unset value reads as All.
 */
namespace Torrira.Agent.UIHelper.DTO
{
    public enum FilterTypes
    {
        All = 0,
        NoPriority = 1,
        Priority = 2,
        CatiOnly = 3
    }
}
