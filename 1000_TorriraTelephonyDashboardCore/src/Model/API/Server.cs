/*
 * Server with id, name and a server number kept as text.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Server
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string SrvNo { get; set; }
    }
}
