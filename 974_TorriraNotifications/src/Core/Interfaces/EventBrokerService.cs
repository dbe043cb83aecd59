/*
 * Validates an incoming event against the known event types, drops it when the repository says it
 * must be throttled, stores it and passes the stored event to the publishers given at
 * construction.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Torrira.Notifications.Core.Interfaces.Services;

namespace Torrira.Notifications.Core.Interfaces
{
    public class EventBrokerService : IEventBroker
    {
        private IEventBrokerRepository repository;
        private IEnumerable<IPublishService> publishers;

        public EventBrokerService(IEventBrokerRepository repository, params IPublishService[] publishers)
        {
            this.repository = repository;
            this.publishers = publishers;
        }

        public IEnumerable<DTO.AlertDTO> GetEventTypes()
        {
            return repository.GetEventTypes();
        }

        public void CreateNotification(DTO.EventDTO dto)
        {
            if (!repository.DoesEventTypeExist(dto.TypeName, dto.GroupName))
                throw new Evsano.API.Exceptions.ItemNotFoundException(null, "EventType " + dto.TypeName + " - " + dto.GroupName);

            var eventTypeId = repository.GetEventTypeId(dto.TypeName, dto.GroupName);

            if (repository.MustThrottleNewEvent(eventTypeId, dto.Key))
                return;

            // The new Id is written onto the dto before distribution, because each publisher looks
            // up subscribers by evt.Id.
            dto.Id = repository.CreateEvent(dto, eventTypeId);

            // Publishers run concurrently on the same dto, and the call returns only when all of
            // them have finished.
            Parallel.ForEach(publishers, (publisher) =>
            {
                publisher.Distribute(dto);
            });
        }
    }
}
