/*
 * Tree node kinds for Node.Type, with Unknown as 0.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum NodeType
    {
        Unknown = 0,
        Folder = 1,
        Project = 2,
        Module = 3
    }
}
