/*
 * Defines the row shapes used when listing and setting up sample imports. These are an import task
 * row with a derived status, schedule label and file flag, a variable name and label pair, and a
 * field mapping that gives a name, a target field, a start position and a length. The derived
 * properties are computed again on each read from the stored strings.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.Resources;
using System;
using System.Text;

namespace Evsano.API.Distribution
{
    public class ImportSampleDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public string Status { get; set; }
        /// <summary>
        /// Parses the stored Status text on every read, so Status must hold a TaskStatus member
        /// name or number; a null or unknown value throws from the getter.
        /// </summary>
        public TaskStatus StatusEnum { get { return (TaskStatus)Enum.Parse(typeof(TaskStatus), Status); } }
        [DataTableSearchable]
        public string Progression { get; set; }
        [DataTableSearchable]
        public string Description { get; set; }
        [DataTableSearchable]
        public string DataSourceType { get; set; }
        [DataTableSearchable]
        public string Message { get; set; }
        [DataTableSearchable]
        public string FileName { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? SendDate { get; set; }
        public string ScheduleType { get; set; }
        /// <summary>
        /// Looks up the resource key made of "ScheduleType_" followed by the stored ScheduleType; a
        /// key with no resource yields null rather than throwing.
        /// </summary>
        public string ScheduleTypeLabel { get { return Types.ResourceManager.GetString($"ScheduleType_{ScheduleType}"); } }
        public string LastExecutionResult { get; set; }
        public int CaseCount { get; set; }
        public int ScheduleTypeValue { get; set; }
        public DateTime? LastExecutionDate { get; set; }
        public DateTime? ScheduleDate { get; set; }
        public bool HasImportHistory { get; set; }
        public bool HasFileName { get { return string.IsNullOrEmpty(FileName) == false; } }
    }

    public class RespondentImportVariableDTO
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }

    public class FieldMappingDTO
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public string Field { get; set; }
        public int Length { get; set; }
    }
}
