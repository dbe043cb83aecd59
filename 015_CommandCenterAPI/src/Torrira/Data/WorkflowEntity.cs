/*
 * A data-contract workflow summary with interviewer assignment counts, the linked projects as one
 * string, and the last modification date. Map fills it from a DataRow, and only the columns that
 * are present and non-null are copied.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace Torrira.Data
{
    [DataContract]
    public class WorkflowEntity
    {
        [DataMember, DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int NumberOfInterviewerAssignment { get; set; }
        [DataMember]
        public int NumberOfInterviewerAssigned { get; set; }
        [DataMember]
        public int NumberOfInterviewerConnected { get; set; }
        [DataMember, DataTableSearchable]
        public string Projects { get; set; }
        [DataMember]
        public DateTime ModifyDate { get; set; }
        /// <summary>
        /// Has no DataMember, so it is left out of data-contract serialization. Map never sets it
        /// either.
        /// </summary>
        public bool CanModify { get; set; }

        /// <summary>
        /// Returns null for a null row. Otherwise it updates dest in place, or a new instance when
        /// dest is null. A column that is absent or DBNull leaves the property's previous value, so
        /// a reused dest keeps old data and a new one keeps its defaults. For example, a table with
        /// only Name and Id sets those two fields, and the counts stay 0.
        /// </summary>
        public static WorkflowEntity Map(DataRow row, WorkflowEntity dest = null)
        {
            if (row == null) { return null; }
            dest = dest ?? new WorkflowEntity();
            DataTable tbl = row.Table;
            if (tbl.Columns.Contains("Name") && !row.IsNull("Name")) { dest.Name = Convert.ToString(row["Name"]); }
            // The source column is ModificationDate, but the target property is ModifyDate.
            if (tbl.Columns.Contains("ModificationDate") && !row.IsNull("ModificationDate")) { dest.ModifyDate = Convert.ToDateTime(row["ModificationDate"]); }
            if (tbl.Columns.Contains("Id") && !row.IsNull("Id")) { dest.Id = Convert.ToInt32(row["Id"]); }
            if (tbl.Columns.Contains("NumberOfInterviewerAssignment") && !row.IsNull("NumberOfInterviewerAssignment")) { dest.NumberOfInterviewerAssignment = Convert.ToInt32(row["NumberOfInterviewerAssignment"]); }
            if (tbl.Columns.Contains("NumberOfInterviewerAssigned") && !row.IsNull("NumberOfInterviewerAssigned")) { dest.NumberOfInterviewerAssigned = Convert.ToInt32(row["NumberOfInterviewerAssigned"]); }
            if (tbl.Columns.Contains("NumberOfInterviewerConnected") && !row.IsNull("NumberOfInterviewerConnected")) { dest.NumberOfInterviewerConnected = Convert.ToInt32(row["NumberOfInterviewerConnected"]); }
            if (tbl.Columns.Contains("Projects") && !row.IsNull("Projects")) { dest.Projects = Convert.ToString(row["Projects"]); }
            return dest;
        }
    }
}
