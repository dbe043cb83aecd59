/*
 * Holds an id and a name, plus the name of the group it belongs to.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class EventTypeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string GroupName { get; set; }
    }
}
