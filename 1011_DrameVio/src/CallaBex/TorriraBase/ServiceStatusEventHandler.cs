/*
 * Declares the callback signature that carries a service status message as a string.
 */
namespace CallaBex.TorriraBase
{
    public delegate void ServiceStatusEventHandler(string srvMsg);
}
