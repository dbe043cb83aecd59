/*
 * Loads the module rows an agent may see from one or two Projects.GetModulesPerAgent queries. It
 * merges them into one project table and copies the rows that match cached assignments into a
 * separate assignment table. Callers run getModuleDataSet once or twice, then Merge, then Select
 * for each assignment, then createDatataleModuleDTO. Select needs the table that Merge builds. The
 * grid comes from the assignment table when it has rows, and from the merged project table
 * otherwise.
 */
namespace Torrira.Agent
{
    using System.Collections;
    using System.Data;
    using NLog;
    using Torrira.ReadOnly;
    using Torrira.Agent.UIHelper.DTO;
    using System.Collections.Generic;
    using System.Linq;
    using System;

	public class GridDataSet
    {
        private DataSet m_CatiOnlyDataSet = null;
        private DataSet m_ProntoMdouleDataSet = null;
        /// <summary>
        /// Merged rows of both query results, built by Merge; null until Merge runs with at least
        /// one result.
        /// </summary>
        private DataSet m_ProjectDataSet = null;
        /// <summary>
        /// Empty copy of the merged schema made by Merge, filled one row per matched assignment by
        /// ImportAssignmentDataRow.
        /// </summary>
        private DataSet m_AssignmentDataSet = null;
		private NLog.Logger m_Logger;

        private GridDataSet()
        {
        }

        public GridDataSet(NLog.Logger Logger)
        {
            m_Logger = Logger;
        }

        public void getModuleDataSet(SessionParameters param , bool bCatiOnly )
        {
            // By default the session's parent id (or -1 when absent) is the parent and the folder
            // id is the pronto folder.
            int iParentId = param.m_iParentId ?? -1;
            int iProntoFolderId = param.m_iFolderId;

            // For a project folder the roles swap: folder 40 with parent 7 queries parent 40 and
            // pronto folder 7, and with no parent the pronto folder becomes -1.
            if (param.m_FolderType == FolderTypes.Project )
            {
                iParentId = param.m_iFolderId;
                iProntoFolderId = param.m_iParentId ?? -1;
            }

            if ( bCatiOnly == true )
            {
                m_CatiOnlyDataSet = Projects.GetModulesPerAgent(param.m_szSQL, param.m_szLanguage, param.m_szContextName, param.m_szUserName, bCatiOnly, iParentId, iProntoFolderId);
            }
            else 
            {
                m_ProntoMdouleDataSet = Projects.GetModulesPerAgent(param.m_szSQL, param.m_szLanguage, param.m_szContextName, param.m_szUserName, bCatiOnly, iParentId, iProntoFolderId);
            }
        }

        /// <summary>
        /// Counts rows of the merged table only, so it gives 0 before Merge or when neither query
        /// produced data; used in the timing logs.
        /// </summary>
        private int getModulesCount()
        {
            int total = 0;
            if (m_ProjectDataSet != null)
            {
                total+= m_ProjectDataSet.Tables[0].Rows.Count;
            }
            return total;
        }

        public void Merge()
        {
            // DataSet.Clone copies schema without rows, so the merged set starts empty with the
            // pronto schema, or the cati-only schema when only that query ran.
            if ( m_ProntoMdouleDataSet != null )
            {
                m_ProjectDataSet = m_ProntoMdouleDataSet.Clone();
            }

            if ( m_ProjectDataSet == null && m_CatiOnlyDataSet != null )
            {
                m_ProjectDataSet = m_CatiOnlyDataSet.Clone();
            }

            if ( m_ProjectDataSet != null )
            {
                // Cati-only rows go in first, then the other query's rows; DataTable.Merge matches
                // rows by primary key when the table defines one.
                if (m_CatiOnlyDataSet != null)
                {
                    m_ProjectDataSet.Tables[0].Merge(m_CatiOnlyDataSet.Tables[0]);
                }

                if (m_ProntoMdouleDataSet != null)
                {
                    m_ProjectDataSet.Tables[0].Merge(m_ProntoMdouleDataSet.Tables[0]);
                }

                // Gives Select an empty table with the same columns to import matched rows into;
                // an existing assignment set is kept.
                if (m_AssignmentDataSet == null)
                {
                    m_AssignmentDataSet = m_ProjectDataSet.Clone();
                }
            }
        }

        public DataTableResult<ModuleDTO> createDatataleModuleDTO(DataTableParamsDTO tableParams, SessionParameters param,ElapseTime timing )
        {
            ModuleDTO m_convert = new ModuleDTO(param.m_szLogHeader);

            // Once Select has imported at least one row, only assigned modules are shown. They are
            // converted with pronto id 0 and no modified-group dictionary, and "Priority" is
            // passed where the project branch passes "ProntoId".
            if ( m_AssignmentDataSet != null && m_AssignmentDataSet.Tables[0].Rows.Count != 0 )
            {
                DataTableResult<ModuleDTO> m_result_as = UIHelper.DataGrid.DataGridHelper.GetDataTableResult(tableParams, m_AssignmentDataSet is null || m_AssignmentDataSet.Tables.Count != 1 ? new List<ModuleDTO>() : (IEnumerable<ModuleDTO>)m_convert.Convert(
                    m_AssignmentDataSet.Tables[0], param.m_szUserName,
                    param.m_iUserId, 0,
                    param.m_bCatiOnly,
                    param.m_FolderFilter,
                    param.m_szSQL, param.m_szLanguage, (Dictionary<string, string>)null), false, "Priority");

                timing.Add("D-Create data table");
                AgentDataStore.LogInfo(param.m_iUserId, "timing.projects> {0} -- module count {1}", timing.Serialize(), getModulesCount());

                return m_result_as;
            }

             // Without assignment rows, the whole merged table is converted using the session's
             // pronto id and modified-group values; a set with more than one table converts to an
             // empty list.
             if ( isDataSetEmpty (m_ProjectDataSet) == false )
			{
                DataTableResult<ModuleDTO> m_result = UIHelper.DataGrid.DataGridHelper.GetDataTableResult(
                    tableParams, 
                    m_ProjectDataSet is null || m_ProjectDataSet.Tables.Count != 1 ? new List<ModuleDTO>() : (IEnumerable<ModuleDTO>)m_convert.Convert(m_ProjectDataSet.Tables[0], param.m_szUserName,
                       param.m_iUserId,
                       param.m_iProntoId,
                       param.m_bCatiOnly,
                       param.m_FolderFilter,
                        param.m_szSQL, param.m_szLanguage,
                        param.m_ModuleModifiedGroupValue),
                         false,
                     "ProntoId");

                 timing.Add("D-Create data table");
                 AgentDataStore.LogInfo(param.m_iUserId, "timing.projects> {0} - module count {1}", timing.Serialize(), getModulesCount());
                 return m_result;
			}
			else
			{
                // No data from either query still yields a result built from an empty list, with
                // the same timing entry and log line.
                DataTableResult<ModuleDTO> result = UIHelper.DataGrid.DataGridHelper.GetDataTableResult(
                   tableParams,
                   new List<ModuleDTO>(),
                     false,
                   "ProntoId");
                 timing.Add("D-Create data table");
                 AgentDataStore.LogInfo(param.m_iUserId, "timing.projects> {0} - module count {1}", timing.Serialize(), getModulesCount());


                return result;
			}
        }

        /// <summary>
        /// A null set, or a first table with no rows, counts as empty.
        /// </summary>
        private bool isDataSetEmpty(DataSet dataSet)
        {
            bool bReturn = false;

            if (dataSet == null || dataSet.Tables[0].Rows.Count == 0)
            {
                bReturn = true;
            }

            return bReturn;

        }

        public bool Select(AgentAssignmentEntity AssignmentEntity, SessionParameters param)
        {
            string filter_expression;
            // The filter follows which ids are set. Cati 12 with Pronto 0 gives "CatiModuleId=12
            // and ProntoNo=0". Cati 0 with Pronto 5 gives "ProntoModuleId=5". Both set requires
            // both columns to match.
            if (AssignmentEntity.ProntoModuleId == 0)
            {
                filter_expression = string.Format("CatiModuleId={0} and ProntoNo=0", AssignmentEntity.CatiModuleId);
            }
            else if (AssignmentEntity.CatiModuleId == 0)
            {
                filter_expression = string.Format("ProntoModuleId={0}", AssignmentEntity.ProntoModuleId);
            }
            else
            {
                filter_expression = string.Format("CatiModuleId={0} and ProntoModuleId={1}", AssignmentEntity.CatiModuleId, AssignmentEntity.ProntoModuleId);
            }

            // Requires Merge to have built the project table; only the first matching row is
            // imported.
            DataRow[] rows = m_ProjectDataSet.Tables[0].Select(filter_expression);
            if ( rows.Length == 0 )
            {
                AgentDataStore.LogWarning(m_Logger, AssignmentEntity.AgentId, "Select> The agent does not have the right to work on that project - {0}", AssignmentEntity.GetAssignmentInfo());
                return false;
            }

            AgentDataStore.LogInfo(m_Logger, AssignmentEntity.AgentId, "Select> Found assignment -- {0}", AssignmentEntity.GetAssignmentInfo());
            ImportAssignmentDataRow(rows[0], AssignmentEntity);
            return true;

        }

        /// <summary>
        /// Returns silently when Merge never created the assignment set. Priority and group are
        /// written into the project row before ImportRow copies it, so both tables carry them.
        /// Project name and module type flow from the row into the entity.
        /// </summary>
        private void ImportAssignmentDataRow(DataRow row, AgentAssignmentEntity Entity)
        {

            if (row is null || m_AssignmentDataSet is null || m_AssignmentDataSet.Tables[0] is null)
            {
                return;
            }

            DataTable table = row.Table;
            if (table.Columns.Contains("ProntoPriority") && !row.IsNull("ProntoPriority"))
            {
                // Stored as a string, and only over an existing non-null priority.
                row["ProntoPriority"] = Entity.Priority.ToString();
            }

            if (table.Columns.Contains("ProjectName") && !row.IsNull("ProjectName"))
            {
                Entity.ProjectName = Convert.ToString(row["ProjectName"]);
            }

            if (table.Columns.Contains("ProntoModuleType") && !row.IsNull("ProntoModuleType"))
            {
                Entity.ProntoModuleType = Convert.ToInt32(row["ProntoModuleType"]);
            }

            // Unlike the other columns, the group is written even when the current value is null.
            if (table.Columns.Contains("ProntoIntGroup"))
            {
                row["ProntoIntGroup"] = Entity.SampleGroup;
            }

            m_AssignmentDataSet.Tables[0].ImportRow(row);
        }

    }
}
