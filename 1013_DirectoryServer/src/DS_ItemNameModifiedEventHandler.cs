/*
 * Callback signature carrying the sending client and the renamed item's uint id.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemNameModifiedEventHandler(DirectoryServerClient oSender, uint id);
}
