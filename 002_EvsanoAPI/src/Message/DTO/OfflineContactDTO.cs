/*
 * Holds a contact's id and name, plus a read time that may be null.
 */
using System;

namespace Evsano.API.Message.DTO
{
    public class OfflineContactDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public DateTime? ReadOn { get; set; }
    }
}
