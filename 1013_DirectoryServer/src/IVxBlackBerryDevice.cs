/*
 * Directory item that is also a mobile device and a machine, adding a link to its synchronization
 * server by id and by object, the id of its user, current and last synchronization keys, its
 * installed projects, the projects of the associated user and a Pin string.
 */
using System.Runtime.InteropServices;
using Torrira.Common.Collections;

namespace DirectoryServer
{
    [Guid("DAF52128-1F44-4669-9C96-41C780BC339E")]
    public interface IVxBlackBerryDevice :
        IVxMobileDevice,
        IVxMachine,
        IDirectoryItem
    {
        uint SynchronizationServerId { get; }
        IVxSynchronizationServer SynchronizationServer { get; }
        uint UserId { get; }
        uint CurrentSynchronizationKey { get; }
        uint LastSynchronizationKey { get; }
        /// <summary>
        /// Only the current key has a setter here; LastSynchronizationKey is read-only through this
        /// interface.
        /// </summary>
        void SetCurrentSynchronizationKey(uint key);
        ISortedListEx GetInstalledProjects();
        IVoxDataList GetProjectsForAssociatedUser();
        string Pin { get; }
    }
}
