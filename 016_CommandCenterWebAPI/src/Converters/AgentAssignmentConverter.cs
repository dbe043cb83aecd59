/*
 * Turns ADO.NET rows into API objects for agent assignments and workflow modules.
 * AgentAssignmentConverter maps each row of an assignment query one-to-one onto an
 * AgentAssignment. ModuleAssignmentConverter builds CATI module lists straight from rows. It
 * builds Pronto module lists by combining rows with directory server lookups: each module's item
 * page type is fetched, and for Blend modules the parent of the associated project is resolved.
 * Preview rows, when given, are appended after the main modules together with their CATI module
 * link.
 */
using CommandCenter.API.Definition.AgentAssignments;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Enums;

namespace CommandCenter.WebAPI.Converters
{
    public class AgentAssignmentConverter
    {
        /// <summary>
        /// The Select is deferred, so rows are read only when the caller enumerates the result. The
        /// table must stay populated and unchanged until then, and each enumeration converts the
        /// rows again.
        /// </summary>
        public static IEnumerable<AgentAssignment> Convert(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(row => Convert(row));
        }

        /// <summary>
        /// Columns read with Field&lt;T&gt; for non-nullable types, such as the association, agent
        /// and workflow ids, must not hold DBNull, because Field&lt;int&gt; then throws. The login
        /// time is read as DateTime?, so a null value stays null.
        /// </summary>
        public static AgentAssignment Convert(DataRow row)
        {
            var assignment = new AgentAssignment
            {
                AgentAssignmentAssociationId = row.Field<int>("AgentAssignmentAssociationId"),
                AgentId = row.Field<int>("AgentId"),
                AgentName = row.Field<string>("AgentName"),
                WorkflowId = row.Field<int>("WorkflowId"),
                WorkflowName = row.Field<string>("WorkflowName"),
                CATIModuleId = row.SafeRead<int>("CATIModuleId"),
                CATIModuleName = row.SafeRead<string>("CATIModuleName"),
                ProntoModuleId = row.SafeRead<int>("ProntoModuleId"),
                ProntoModuleName = row.SafeRead<string>("ProntoModuleName"),
                AgentLoginDateTime = row.Field<DateTime?>("AgentLoginDateTime"),
                AgentActivityStatus = row.SafeRead<int>("AgentActivityStatus"),
            };

            return assignment;
        }
    }
    public class ModuleAssignmentConverter
    {
        /// <summary>
        /// An iterator, so nothing runs until enumeration. Each row gives one module with only Id
        /// and Name set, and the Id column is held as uint and cast to int.
        /// </summary>
        public static IEnumerable<WorkflowCatiModules> Convert(DataTable dtModule, DirectoryServer.DirectoryServerClient dsc)
        {
            foreach (DataRow row in dtModule.Rows)
            {
                WorkflowCatiModules module = new WorkflowCatiModules
                {
                    Id = (int)(row.Field<uint>("Id")),
                    Name = row.Field<string>("Name")
                };
                yield return module;
            }
        }

        /// <summary>
        /// Unlike the CATI overload, this one fills a list eagerly and makes several directory
        /// server calls for each main row.
        /// </summary>
        public static IEnumerable<WorkflowProntoModules> Convert(DataTable dtModule, DataTable dtModulePreview, DirectoryServer.DirectoryServerClient dsc)
        {
            List<WorkflowProntoModules> lstModules = new List<WorkflowProntoModules>();
            foreach (DataRow row in dtModule.Rows)
            {
                WorkflowProntoModules module = new WorkflowProntoModules();
                uint blendProjectId = 0;
                module.Id = (int)(row.Field<uint>("Id"));
                module.Name = row.Field<string>("Name");
                // A module without a type on page 1001 takes that of page 1008, so the Blend check
                // below sees the refined type.
                module.ProntoModuleType = (ProntoModuleType)dsc.GetItemPageType((uint)module.Id, 1001u);
                if (module.ProntoModuleType == ProntoModuleType.Unknown)
                {
                    module.ProntoModuleType = (ProntoModuleType)dsc.GetItemPageType((uint)module.Id, 1008u);
                }
                if (module.ProntoModuleType == ProntoModuleType.Blend)
                {
                    blendProjectId = dsc.GetLongItemPageField((uint)module.Id, 1001u, "AssociatedProjectId", 0);
                }
                // Only Blend modules can pass this test. For them, an AssociatedProjectId of 57
                // makes BlendProjectIdAssociated the parent id of item 57, while a missing field
                // falls back to 0 and leaves the link at 0.
                if (blendProjectId > 0)
                    module.BlendProjectIdAssociated = (int)dsc.GetItemParentId(blendProjectId);
                else
                    module.BlendProjectIdAssociated = 0;
                module.CatiModuleId = 0;
                lstModules.Add(module);
            }

            // A null preview table yields just the main modules. Preview modules get their type
            // from page 1001 only, take CatiModuleId from the row, and never get a Blend project
            // link.
            if (dtModulePreview != null)
            {
                foreach (DataRow row in dtModulePreview.Rows)
                {
                    WorkflowProntoModules module = new WorkflowProntoModules();
                    module.Id = (int)(row.Field<uint>("Id"));
                    module.Name = row.Field<string>("Name");
                    module.ProntoModuleType = (ProntoModuleType)dsc.GetItemPageType((uint)module.Id, 1001u);
                    module.CatiModuleId = (int)(row.Field<uint>("CatiModuleId"));                    
                    module.BlendProjectIdAssociated = 0;
                    lstModules.Add(module);
                }
            }
            return lstModules;
        }
    }
}
