/*
 * Turns one DataRow of an agent's assignment into an entity holding the workflow, agent, telephony
 * and module ids, the module names and states, the priority and the creation date. Map reads the
 * required columns directly and reads the optional ones only when the column exists and is not
 * null. It then builds a readable summary from the mapped values. GetAssignmentInfo returns that
 * summary, so it is only filled once Map has run. The equality helpers compare module ids only.
 */
using System;
using System.Data;


namespace Torrira.Agent.UIHelper.DTO
{
    public class AgentAssignmentEntity
    {
        public uint WorkFlowId { get; set; }
        public uint AgentId { get; set; }
        public int TelephonyId { get; set; }
        public uint ProntoModuleId { get; set; }
        public uint CatiModuleId { get; set; }
        public int Priority { get; set; }
        public int ProntoModuleType { get; set; }
        public string CatiModuleName { get; set; }
        public string SampleGroup { get; set; }
        public string ProntoModuleName { get; set; }
        public int ObjectModuleCatiState { get; set; }
        public int ObjectModuleProntoState { get; set; }
        public string ErrorId { get; set; }
        public DateTime CreationDate { get; set; }
        public string AssignmentInfo { get; set; }
        public string ProjectName { get; set; }

        /// <summary>
        /// Returns null for a null row, otherwise fills dest (or a new instance). A missing
        /// required column throws ArgumentException from the DataRow indexer, and DBNull in a
        /// numeric or date column throws InvalidCastException from Convert.
        /// </summary>
        public static AgentAssignmentEntity Map(DataRow source, AgentAssignmentEntity dest = null)
        {
            if (source == null) return null;

            dest = dest ?? new AgentAssignmentEntity();

            DataTable table = source.Table;
            // WorkflowId is optional; when it is absent or null, dest keeps its existing value (0
            // for a new instance).
            if (table.Columns.Contains("WorkflowId") && !source.IsNull("WorkflowId"))
                dest.WorkFlowId = Convert.ToUInt32(source["WorkflowId"]);
            dest.AgentId = Convert.ToUInt32(source["AgentId"]);
            dest.ProntoModuleId = Convert.ToUInt32(source["ProntoModuleId"]);
            dest.CatiModuleId = Convert.ToUInt32(source["CatiModuleId"]);
            dest.Priority = Convert.ToInt32(source["Priority"]);
            dest.CreationDate = Convert.ToDateTime(source["CreationDate"]);
            dest.CreationDate = Convert.ToDateTime(source["CreationDate"]);
            dest.SampleGroup = Convert.ToString(source["SampleGroup"]);
            dest.TelephonyId = Convert.ToInt32(source["TelephonyId"]);
            // Names are reset to empty before the optional columns are read, so a reused dest
            // loses its old names when those columns are absent.
            dest.ProntoModuleName = "";
            dest.CatiModuleName = "";
            if (table.Columns.Contains("CatiModuleState") && !source.IsNull("CatiModuleState"))
                dest.ObjectModuleCatiState = Convert.ToInt32(source["CatiModuleState"].ToString());
            if (table.Columns.Contains("ProntoModuleState") && !source.IsNull("ProntoModuleState"))
                dest.ObjectModuleProntoState = Convert.ToInt32(source["ProntoModuleState"].ToString());

            // The extra length check skips empty strings, which Convert.ToInt32 would reject with
            // FormatException.
            if (table.Columns.Contains("ProntoModuleType") && !source.IsNull("ProntoModuleType") && source["ProntoModuleType"].ToString().Length > 0)
                dest.ProntoModuleType = Convert.ToInt32(source["ProntoModuleType"].ToString());

            if (table.Columns.Contains("CatiModuleName") && !source.IsNull("CatiModuleName"))
                dest.CatiModuleName = Convert.ToString(source["CatiModuleName"]);
            if (table.Columns.Contains("ProntoModuleName") && !source.IsNull("ProntoModuleName"))
                dest.ProntoModuleName = Convert.ToString(source["ProntoModuleName"]);

            // Built after every field is set, so it reflects the mapped values; the "ProntoNo"
            // slot shows TelephonyId.
            dest.AssignmentInfo = string.Format("Pronto Module \"{0}\".{1}  -- Cati Module \"{2}\".{3} -- workflow id {4} -- Pronto Module type {5}  ProntoNo {6} -- Priority {7} "
                                , dest.ProntoModuleName, dest.ProntoModuleId, dest.CatiModuleName, dest.CatiModuleId, dest.WorkFlowId, dest.ProntoModuleType, dest.TelephonyId, dest.Priority);
            dest.ErrorId = "";

            return dest;
        }

        public bool IsProntoEqual(uint iProntoModuleId)
        {
            return ProntoModuleId == iProntoModuleId;
        }

        public bool IsCatiEqual(uint iCatiModuleId)
        {
            return CatiModuleId == iCatiModuleId;
        }

        /// <summary>
        /// True only when both the Pronto and the Cati module ids match.
        /// </summary>
        public bool IsEqual(uint iProntoModuleId, uint iCatiModuleId)
        {
            bool bresult = false;
            if (iProntoModuleId == ProntoModuleId && iCatiModuleId == CatiModuleId)
                bresult = true;
            return bresult;
        }

        public string GetWorkflowInfo()
        {
            return string.Format("{0}", WorkFlowId);
        }

        /// <summary>
        /// Returns the summary built by Map; it is null on an instance that was never mapped.
        /// </summary>
        public string GetAssignmentInfo()
        {
            return AssignmentInfo;
        }
    }
}
