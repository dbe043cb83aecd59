/*
 * Holds a frequency id, a quantity and a display name.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class PriorityDTO
    {
        public int FrequencyId { get; set; }

        public int Quantity { get; set; }
        public string Name { get; set; }
    }
}
