/*
 * Holds just an id and a name for one group.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class EventGroupTypeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
