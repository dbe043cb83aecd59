/*
 * Callback signature carrying the sending client and a deleted item's uint id.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemDeletedEventHandler(DirectoryServerClient oSender, uint id);
}
