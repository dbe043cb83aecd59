/*
 * Describes a file attached to a task history entry; the nullable Size may be absent.
 */
using System;

namespace Evsano.API.DTO.Tasks
{
    public class TaskHistoryFileDTO
    {
        public int Id { get; set; }
        public int TaskHistoryId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int? Size { get; set; }
    }
}
