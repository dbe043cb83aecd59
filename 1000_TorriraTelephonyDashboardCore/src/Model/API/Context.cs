/*
 * Named context with a numeric id.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Context
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
