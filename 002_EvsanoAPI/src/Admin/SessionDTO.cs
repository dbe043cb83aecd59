/*
 * Holds one session row with a string Id and created, expiry and lock times; the flag word and the
 * client and user ids are ints marked DataTableSearchable.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Admin
{
    public class SessionDTO
    {
        [DataTableSearchable]
        public string Id { get; set; }

        public DateTime Created { get; set; }

        public DateTime Expires { get; set; }

        public DateTime Locked { get; set; }

        [DataTableSearchable]
        public int Flags { get; set; }

        [DataTableSearchable]
        public int ClientId { get; set; }

        [DataTableSearchable]
        public int UserId { get; set; }
    }
}
