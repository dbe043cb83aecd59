/*
 * Named permission with an integer value.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Permission
    {
        public string Name { get; set; }

        public int Value { get; set; }
    }
}
