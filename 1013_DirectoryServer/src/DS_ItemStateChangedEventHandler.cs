/*
 * Callback signature giving the sending client, an item id and the ItemState reported for it.
 */
using static DirectoryServer.DirSrvCDLL;

namespace DirectoryServer
{
    public delegate void DS_ItemStateChangedEventHandler(DirectoryServerClient oSender, uint id, ItemState state);
}
