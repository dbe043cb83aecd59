/*
 * Callback signature giving the sending client, the item id and the modified page's kind.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemPageModifiedEventHandler(DirectoryServerClient oSender, uint id, uint pagekind);
}
