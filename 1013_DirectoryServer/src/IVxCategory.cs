/*
 * Directory item for a category, adding only a read-only IsAll flag.
 */
using System.Runtime.InteropServices;

namespace DirectoryServer
{
    [Guid("2D60B173-5587-4a09-A9D1-886875ED2F30")]
    public interface IVxCategory : IDirectoryItem
    {
        bool IsAll { get; }
    }
}
