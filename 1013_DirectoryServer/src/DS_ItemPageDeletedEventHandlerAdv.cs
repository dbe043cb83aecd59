/*
 * Callback signature handing subscribers the sending client and an Event object.
 */
namespace DirectoryServer
{
    public delegate void DS_ItemPageDeletedEventHandlerAdv(DirectoryServerClient oSender, Event _event);
}
