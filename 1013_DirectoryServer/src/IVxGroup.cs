/*
 * A group is a directory item with no members beyond IDirectoryItem, only its own GUID.
 */
using System.Runtime.InteropServices;

namespace DirectoryServer
{
    [Guid("06C1759D-1B37-4ca6-9113-B6480B214783")]
    public interface IVxGroup : IDirectoryItem
    {
    }
}
