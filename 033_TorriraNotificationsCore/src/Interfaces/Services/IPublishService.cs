/*
 * Single-method contract that hands one EventDTO to Distribute and returns nothing.
 */
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces.Services
{
    public interface IPublishService
    {
        void Distribute(EventDTO evt);
    }
}
