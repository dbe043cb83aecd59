/*
 * Gives each DirSrvKind value a fixed code, from 1001 to 1006, with no gaps.
 */
namespace Torrira.Agent.UIHelper.DTO
{
    public enum DirSrvKind
    {
        ProjectPronto = 1001,
        ProjectWeb = 1002,
        ProjectAcd = 1003,
        ProjectNumberServer = 1004,
        ProjectCapi = 1005,
        ProjectIvrmm = 1006,
    }
}
