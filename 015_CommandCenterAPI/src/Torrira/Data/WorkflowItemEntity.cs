/*
 * A data-contract workflow item that links a workflow to a project and to two modules, with
 * priority, sample group, dates and a sample assignment mode. Map builds or refreshes one item
 * from a DataRow. IsSystemModule is set from the module type value.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Torrira.Data
{
    [DataContract]
    public class WorkflowItemEntity
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int WorkflowId { get; set; }
        [DataMember, DataTableSearchable]
        public string WorkflowName { get; set; }
        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember, DataTableSearchable]
        public string ProntoModuleName { get; set; }
        [DataMember]
        public int ProntoModuleId { get; set; }
        [DataMember]
        public int ProntoModuleType { get; set; }
        [DataMember]
        public int ProntoBlendProjectIdAssociated { get; set; }

        [DataMember, DataTableSearchable]
        public string CatiModuleName { get; set; }
        [DataMember]
        public int CatiModuleId { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public int SampleGroup { get; set; }
        [DataMember]
        public DateTime ModificationDate { get; set; }
        [DataMember]
        public DateTime CreationDate { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }
        [DataMember]
        public bool IsSystemModule { get; set; }

        /// <summary>
        /// Returns null for a null row, and otherwise fills dest, or a new instance when dest is
        /// null. Some columns are read without a Columns.Contains check: ProntoModuleId, Id,
        /// WorkflowId, CatiModuleId, ProntoModuleName, ProntoModuleType and SampleGroup.
        /// DataRow.IsNull throws ArgumentException when any of these is missing from the table, so
        /// the source must include them all. The remaining columns are optional, and when one is
        /// absent or DBNull the previous value of dest is kept.
        /// </summary>
        public static WorkflowItemEntity Map(DataRow Row, WorkflowItemEntity dest = null)
        {
            if (Row == null) { return null; }
            dest = dest ?? new WorkflowItemEntity();
            // Both module names are reset to empty strings first, so a null or absent name column
            // gives "" instead of null or a leftover value from a reused dest.
            dest.ProntoModuleName = "";
            dest.CatiModuleName = "";

            DataTable tbl = Row.Table;

            if (!Row.IsNull("ProntoModuleId")) { dest.ProntoModuleId = Convert.ToInt32(Row["ProntoModuleId"]); }
            if (!Row.IsNull("Id")) { dest.Id = Convert.ToInt32(Row["Id"]); }
            if (!Row.IsNull("WorkflowId")) { dest.WorkflowId = Convert.ToInt32(Row["WorkflowId"]); }
            if (!Row.IsNull("CatiModuleId")) { dest.CatiModuleId = Convert.ToInt32(Row["CatiModuleId"]); }
            if (tbl.Columns.Contains("Priority") && !Row.IsNull("Priority")) { dest.Priority = Convert.ToInt32(Row["Priority"]); }
            if (tbl.Columns.Contains("CreationDate") && !Row.IsNull("CreationDate")) { dest.CreationDate = Convert.ToDateTime(Row["CreationDate"]); }
            if (tbl.Columns.Contains("ModificationDate") && !Row.IsNull("ModificationDate")) { dest.ModificationDate = Convert.ToDateTime(Row["ModificationDate"]); }
            if (tbl.Columns.Contains("WorkflowName") && !Row.IsNull("WorkflowName")) { dest.WorkflowName = Convert.ToString(Row["WorkflowName"]); }
            if (tbl.Columns.Contains("CatiModuleName") && !Row.IsNull("CatiModuleName")) { dest.CatiModuleName = Convert.ToString(Row["CatiModuleName"]); }
            if (!Row.IsNull("ProntoModuleName")) { dest.ProntoModuleName = Convert.ToString(Row["ProntoModuleName"]); }
            if (!Row.IsNull("ProntoModuleType")) { dest.ProntoModuleType = Convert.ToInt32(Row["ProntoModuleType"]); }
            // An absent or null column explicitly writes 0 here, which clears any value a reused
            // dest already had.
            if (tbl.Columns.Contains("ProntoBlendProjectIdAssociated") && !Row.IsNull("ProntoBlendProjectIdAssociated")) { dest.ProntoBlendProjectIdAssociated = Convert.ToInt32(Row["ProntoBlendProjectIdAssociated"]); } else { dest.ProntoBlendProjectIdAssociated = 0; }
            if (!Row.IsNull("SampleGroup")) { dest.SampleGroup = Convert.ToInt32(Row["SampleGroup"]); }
            if (tbl.Columns.Contains("ProjectId") && !Row.IsNull("ProjectId")) { dest.ProjectId = Convert.ToInt32(Row["ProjectId"]); }
            if (tbl.Columns.Contains("ProjectName") && !Row.IsNull("ProjectName")) { dest.ProjectName = Convert.ToString(Row["ProjectName"]); }
            // The column is read under the spelling SampleAssigmentMode. Only the exact,
            // case-sensitive text "ROLE" gives Role. Any other text, DBNull or a missing column
            // gives Group, so "role" also becomes Group.
            if (tbl.Columns.Contains("SampleAssigmentMode") && !Row.IsNull("SampleAssigmentMode")) { dest.SampleAssignmentMode = Convert.ToString(Row["SampleAssigmentMode"]) == "ROLE" ? SampleAssignmentModeType.Role : SampleAssignmentModeType.Group; } else { dest.SampleAssignmentMode = SampleAssignmentModeType.Group; }

            // The flag is only ever set to true here and never reset. A reused dest that was
            // already marked stays marked even when the new row has a different type.
            if (dest.ProntoModuleType == 7) // IF MODULE TYPE IS SYSTEM, THEN MARK THE FLAG TO TRUE
            {
                dest.IsSystemModule = true;
            }
            return dest;
        }
    }
}
