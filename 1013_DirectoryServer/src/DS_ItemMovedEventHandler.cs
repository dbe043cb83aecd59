/*
 * Callback signature carrying the sending client and a moved item's uint id.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemMovedEventHandler(DirectoryServerClient oSender, uint id);
}
