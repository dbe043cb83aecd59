/*
 * Defines three folder kinds coded 0 to 2; an unset value reads as Default.
 */
namespace Torrira.Agent.UIHelper.DTO
{
    public enum FolderTypes
    {
        Default = 0,
        Project = 1,
        ProntoDialer = 2,
    }
}
