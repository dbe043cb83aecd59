/*
 * Callback signature giving the sending client, the item id and the created page's kind.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemPageCreatedEventHandler(DirectoryServerClient oSender, uint id, uint pagekind);
}
