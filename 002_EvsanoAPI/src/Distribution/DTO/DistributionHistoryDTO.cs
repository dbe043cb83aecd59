/*
 * Carries one distribution history row for a searchable data table, exposing the stored integer
 * status both raw and cast to the TaskStatus enum.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using System;

namespace Evsano.API.Distribution.DTO
{
    public class DistributionHistoryDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string FileName { get; set; }
        public int Status { get; set; } 
        public TaskStatus StatusEnum { get { return (TaskStatus)Status; } }
        public int? CaseCount { get; set; }
        public DateTime? ExecutionTime { get; set; } 
        public string Message { get; set; }
    }
}
