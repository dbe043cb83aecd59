/*
 * Callback signature giving the sending client, a deleted item's id and its uint item kind.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemDeletedExEventHandler(DirectoryServerClient oSender, uint id, uint itemkind);
}
