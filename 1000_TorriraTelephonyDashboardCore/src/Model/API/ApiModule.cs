/*
 * Module as returned by the API: id, name, parent id and run state; Status defaults to 0, which
 * names no ProjectState.
 */
using System.Security.Cryptography;
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class ApiModule
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ParentId { get; set; }
 
        public ProjectState Status { get; set; }
    }
}
