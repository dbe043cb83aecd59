/*
 * Carries an item's id and name, its parent's id and name, and a selection flag.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class AlertDTO
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string ParentName { get; set; }

        public string Name { get; set; }

        public bool IsSelected { get; set; }
    }
}
