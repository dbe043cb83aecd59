/*
 * Describes a file attached to a task; the nullable Size may be unknown.
 */
using System;

namespace Evsano.API.DTO.Tasks
{
    public class TaskFileDTO
    {
        public int Id { get; set; }
        public int TaskId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int? Size { get; set; }
    }
}
