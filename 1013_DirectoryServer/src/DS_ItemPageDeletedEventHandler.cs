/*
 * Callback signature giving the sending client, the item id and the deleted page's kind.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemPageDeletedEventHandler(DirectoryServerClient oSender, uint id, uint pagekind);
}
