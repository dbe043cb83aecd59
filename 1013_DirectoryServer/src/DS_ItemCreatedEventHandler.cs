/*
 * Callback signature carrying the sending client and a created item's uint id.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemCreatedEventHandler(DirectoryServerClient oSender, uint id);
}
