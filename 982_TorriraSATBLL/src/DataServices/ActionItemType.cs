/*
 * Byte-backed action item kinds; ResultMapping implicitly takes value 4.
 */
namespace Torrira.SAT.BLL.DataServices
{
    public enum ActionItemType : byte
    {
        Action = 0,
        Selection = 1,
        Variable = 2,
        PanelData = 3,
        ResultMapping
    }
}
