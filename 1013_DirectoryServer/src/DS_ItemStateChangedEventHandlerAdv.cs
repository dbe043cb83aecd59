/*
 * Callback signature handing subscribers the sending client, an Event object and an ItemState
 * value.
 */
using static DirectoryServer.DirSrvCDLL;

namespace DirectoryServer
{
    public delegate void DS_ItemStateChangedEventHandlerAdv(DirectoryServerClient oSender, Event _event, ItemState _state);
}
