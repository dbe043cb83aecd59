/*
 * IDispatch source interface for COM event sinks, where every method receives the sending
 * DirectoryServerClient first. DispId 1 passes the raw DSC_CALL_BACK_EVENT structure; DispIds 2 to
 * 9 repeat the parameters of the id-based DS_Item delegates, and DispId 10 carries the server's
 * active flag.
 */
using static DirectoryServer.DirSrvCDLL;
using System.Runtime.InteropServices;

namespace DirectoryServer
{
    [Guid("B32D9954-3894-444A-AE4F-3E1DEABF718E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDirectoryServerClientEvents
    {
        /// <summary>
        /// DispId values identify members for late-bound callers, so renumbering or reusing one
        /// breaks sinks that are already built against these ids.
        /// </summary>
        [DispId(1)]
        void OnDirectoryServerEvent(
            DirectoryServerClient oSender,
            DSC_CALL_BACK_EVENT callBack);

        [DispId(2)]
        void OnItemStateChanged(
            DirectoryServerClient oSender,
            uint id,
            ItemState state);

        [DispId(3)]
        void OnItemPageModified(
            DirectoryServerClient oSender,
            uint id,
            uint pagekind);

        [DispId(4)]
        void OnItemPageCreated(
            DirectoryServerClient oSender,
            uint id,
            uint pagekind);

        [DispId(5)]
        void OnItemPageDeleted(
            DirectoryServerClient oSender,
            uint id,
            uint pagekind);

        [DispId(6)]
        void OnItemNameModified(
            DirectoryServerClient oSender,
            uint id);

        [DispId(7)]
        void OnItemDeleted(
            DirectoryServerClient oSender,
            uint id);

        [DispId(8)]
        void OnItemCreated(
            DirectoryServerClient oSender,
            uint id);

        [DispId(9)]
        void OnItemMoved(
            DirectoryServerClient oSender,
            uint id);

        /// <summary>
        /// Takes only a bool, unlike the item notifications, which all carry an item id.
        /// </summary>
        [DispId(10)]
        void OnServerStateChanged(
            DirectoryServerClient oSender,
            bool Active);
    }
}
