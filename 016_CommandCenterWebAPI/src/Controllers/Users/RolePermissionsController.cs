/*
 * Builds and saves a USM role's permission grid for one node of the product hierarchy, identified
 * by a type name and a key value. Get walks the object types visible under that node and emits one
 * NodePermission per type and action, each with a nesting Level. It then follows the node's
 * ancestor chains up to their ends and fills each entry's Permission from the role's explicit
 * actions: 0 for none, 1 for allowed, -1 for denied, doubled when seniority exceeds 1. Put turns
 * the submitted grid into a DataTable of rows marked Added, Modified or Deleted and hands it to
 * UpdateRolePermissions in one call.
 */
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common.Logging;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RolePermissionsController : BaseApiController
    {
        [HttpResponseContentType(typeof(List<NodePermission>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_USE_USM)]
        public System.Net.Http.HttpResponseMessage Get(int roleId, string name = null, string value = "")
        {
            VxLogger.Instance.DebugLogger.Debug<int, string, string>("RolePermissionsController.Get roleId: {0}, name: {1}, value: {2}", roleId, name, value);

            // Get all existing object types and actions.
            var typesAndActions = Torrira.USM.Business.USMRole.GetTypesAndActions(productName);

            // Get valid children node based on the parent node
            var visibleObjectTypes = Torrira.USM.Business.USMHierarchy.GetChildrenObjectTypes(productName, name);

            // Level 1 is the top of the grid, and each recursion step below it adds one.
            var permissions = new List<NodePermission>();
            GetNodePermissions(permissions, typesAndActions, visibleObjectTypes, 1);

            // Get the parent hierarchy of a given project id.
            var parents = Torrira.USM.Business.USMHierarchy.GetUpperHierarchy(productName, name, value);

            // The key starts as 'name;value', and CheckHasPermission appends ';type;key' for each
            // ancestor. For name N, value 5 and one parent of type T with key 2, it becomes
            // 'N;5;T;2'.
            var hierarchy = string.Format("{0};{1}", name, value);
            // Check if the role has the underlying parent hierarchy permissions
            CheckHasPermission(roleId, hierarchy, parents, permissions);

            return Request.CreateResponse(HttpStatusCode.OK, permissions);
        }

        /// <summary>
        /// Recursive. For each visible type that matches exactly one row of table 0 by TypeName, it
        /// adds a fixed $UNLOCK entry at the current level and one entry at level + 1 for each
        /// other action of that type from table 1. It then descends into the type's children at
        /// level + 1. Types with no match or with several matches are skipped, together with their
        /// children.
        /// </summary>
        private void GetNodePermissions(List<NodePermission> permissions, DataSet dsActionTypes, Torrira.USM.ApplicationHierarchy.USM_TreeNode[] visibleObjectTypes, int level)
        {
            if (visibleObjectTypes != null)
            {
                for (var i = 0; i < visibleObjectTypes.Length; i++)
                {
                    // The type name is placed inside single quotes in the DataTable filter
                    // expression.
                    var objTypeRow = dsActionTypes.Tables[0].Select("[TypeName]='" + visibleObjectTypes[i].ObjectType + "'");
                    VxLogger.Instance.DebugLogger.Debug<int, string>("RolePermissionsController.GetNodePermissions level: {0}, visible object type: {1}", level, visibleObjectTypes[i].ObjectType);
                    if (objTypeRow != null && objTypeRow.Length == 1)
                    {
                        var objectTypeId = (int)objTypeRow[0].SafeRead<long>("ObjectTypeId");
                        var objectTypeLabel = objTypeRow[0].SafeRead<string>("TypeName");
                        // No action control for $Unlock
                        permissions.Add(new NodePermission { ActionId = 1, Action = "$UNLOCK", ActionTypeId = objectTypeId, ActionType = objectTypeLabel, Level = level });
                        VxLogger.Instance.DebugLogger.Debug<string, int>("RolePermissionsController.GetNodePermissions Explicitely adding $UNLOCK permission for type {0} at level {1}", objectTypeLabel, level);

                        var actions = dsActionTypes.Tables[1].Select("[ObjectTypeId]=" + objectTypeId);
                        if (actions != null && actions.Length > 0)
                        {
                            for (var k = 0; k < actions.Length; k++)
                            {
                                string actionCode = Convert.ToString(actions[k]["ActionCode"]);
                                // $UNLOCK was already added above with ActionId 1, so the table's
                                // own $UNLOCK row is not added a second time.
                                if (actionCode == "$UNLOCK")
                                {
                                    continue;
                                }

                                // CREATE is left out only for top-level types that have no
                                // children. At deeper levels it is always kept.
                                if (actionCode == "CREATE")
                                {
                                    if (level == 1)
                                    {
                                        if (visibleObjectTypes[i].Children == null)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                var actionId = (int)actions[k].SafeRead<long>("ActionId");
                                string actionLabel = actions[k].SafeRead<string>("ActionCode");
                                string actionCodeBis = Convert.ToString(actions[k]["ActionLabel"]);
                                // Action entries sit one level below their type's $UNLOCK entry.
                                permissions.Add(new NodePermission { ActionId = actionId, Action = actionLabel, ActionTypeId = objectTypeId, ActionType = objectTypeLabel, Level = level + 1 });
                            }
                        }

                        // Children are visited after the type's own entries, so the list ends up
                        // in depth-first order.
                        GetNodePermissions(permissions, dsActionTypes, visibleObjectTypes[i].Children, level + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Recurses up every ancestor chain, extending the hierarchy key at each step. The role's
        /// actions are queried only where a node has no parents, so a node with two parents causes
        /// two queries with different keys.
        /// </summary>
        private void CheckHasPermission(int roleId, string hierarchy, Torrira.USM.ApplicationHierarchy.USM_TreeNode[] parents, List<NodePermission> permissions)
        {
            if (parents != null && parents.Length > 0)
            {
                for (var i = 0; i < parents.Length; i++)
                {
                    CheckHasPermission(roleId, hierarchy + string.Format(";{0};{1}", parents[i].ObjectType, parents[i].ObjectKey), parents[i].Parents, permissions);
                }
            }
            else
            {
                var explicitActions = Torrira.USM.Business.USMRole.GetRoleActions((ulong)roleId, hierarchy, ";").Tables[0];
                foreach (DataRow drExplicit in explicitActions.Rows)
                {
                    var Denied = Convert.ToBoolean(drExplicit["Denied"]);
                    var seniority = Convert.ToInt32(drExplicit["seniority"]);

                    // Entries are matched by object type id and action id. If the same pair occurs
                    // more than once in the grid, for example the same type at two levels, only
                    // the first entry is updated.
                    var currentPermission = permissions.FirstOrDefault(x => x.ActionTypeId == Convert.ToInt32(drExplicit["ActionObjectTypeId"]) && x.ActionId == Convert.ToInt32(drExplicit["ActionId"]));

                    if (currentPermission != null)
                    {
                        // Only unset entries are written, so the first query result that reports
                        // an action wins. Example: Denied with seniority 2 gives -1 * 2 = -2, and
                        // allowed with seniority 1 gives 1.
                        if (currentPermission.Permission == 0)
                        {
                            currentPermission.Permission = Denied ? -1 : 1;
                            if (seniority > 1)
                            {
                                currentPermission.Permission *= 2;
                            }
                        }
                    }
                }
            }
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_USE_USM)]
        public System.Net.Http.HttpResponseMessage Put(int roleId, string name, string value, [FromBody()] List<NodePermission> permissions)
        {
            // Set when any submitted entry is non-zero; it causes the extra feature rows after the
            // loop to be considered.
            var explicitPermissions = false;

            // Holds the existing explicit actions for this node and for the CCW_FEATURES node.
            // Entries with ActionTypeId 25 are matched against the second list.
            var rolePermissionsActionsList = Torrira.USM.Business.USMRole.GetRoleExplicitActions((ulong)roleId, name, value);
            var changeFeaturesActionsList = Torrira.USM.Business.USMRole.GetRoleExplicitActions((ulong)roleId, "CCW_FEATURES", string.Empty);
            var ds = new DataSet("ds");
            var dt = new DataTable("perms");
            dt.Columns.AddRange(new[] { new DataColumn("RoleId"), new DataColumn("OwnerObjectTypeId"), new DataColumn("OwnerObjectKey"), new DataColumn("ActionId"), new DataColumn("ActionObjectTypeId"), new DataColumn("Denied"), new DataColumn("Id") });

            foreach (var perm in permissions)
            {
                // Finds the stored row for the same action and type. A match supplies the Id used
                // to update or delete that row.
                var vxActionId = perm.ActionTypeId == 25 ?
                    changeFeaturesActionsList.Tables[0].Select("ActionId = " + perm.ActionId + " AND ActionObjectTypeId = " + perm.ActionTypeId).FirstOrDefault() :
                    rolePermissionsActionsList.Tables[0].Select("ActionId = " + perm.ActionId + " AND ActionObjectTypeId = " + perm.ActionTypeId).FirstOrDefault();

                // Zero with a stored row clears the permission. Zero with no stored row adds
                // nothing.
                if (vxActionId != null && perm.Permission == 0)
                {
                    // To mark a delete, the row is added, accepted as Unchanged, set to Modified
                    // and then deleted, which leaves it in the Deleted state with only Id filled.
                    dt.Rows.Add(new object[] { null, null, null, null, null, null, vxActionId["Id"] });
                    dt.Rows[dt.Rows.Count - 1].AcceptChanges();
                    dt.Rows[dt.Rows.Count - 1].SetModified();

                    dt.Rows[dt.Rows.Count - 1].Delete();
                }
                else if (perm.Permission != 0)
                {
                    explicitPermissions = true;
                    var vxActionId2 = vxActionId != null ? Convert.ToString(vxActionId["Id"]) : string.Empty;
                    // Entries whose ParentId is 25 get an empty owner key; all others are bound to
                    // the node value.
                    var rCondition = perm.ParentId == 25 ? "" : value;
                    // Denied is stored as true only when Permission equals -1.
                    dt.Rows.Add(new object[] { roleId, perm.ParentId, rCondition, perm.ActionId, perm.ActionTypeId, perm.Permission == -1, vxActionId2 });
                    // A row that is already stored is marked Modified. A new row keeps the Added
                    // state from Rows.Add and has an empty Id.
                    if (!string.IsNullOrEmpty(vxActionId2))
                    {
                        dt.Rows[dt.Rows.Count - 1].AcceptChanges();
                        dt.Rows[dt.Rows.Count - 1].SetModified();
                    }
                }
            }
            // Ids for the feature rows that are inserted below whenever any explicit permission is
            // saved.
            int actionObjectTypeId = 25;
            int actiondId_CAN_ACCESS_REPORTING = 1;
            int actiondId_CAN_ACCESS_STUDIO = 52;
            int objectKey = 13;
            int workingCompanyId = (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId;

            if (explicitPermissions)
            {
                // The reporting action is inserted only when neither stored list has it, so saving
                // again does not add it twice. AcceptChanges followed by SetAdded leaves the row
                // Added.
                var featuresReportingAction = changeFeaturesActionsList.Tables[0].Select("ActionId = '" + actiondId_CAN_ACCESS_REPORTING.ToString() + "' AND ActionObjectTypeId = '" + actionObjectTypeId.ToString() + "'").FirstOrDefault();
                var roleReportingAction = rolePermissionsActionsList.Tables[0].Select("ActionId = '" + actiondId_CAN_ACCESS_REPORTING.ToString() + "' AND ActionObjectTypeId = '" + actionObjectTypeId.ToString() + "'").FirstOrDefault();

                if (featuresReportingAction == null && roleReportingAction == null)
                {
                    dt.Rows.Add(new object[] { roleId, actionObjectTypeId, "", actiondId_CAN_ACCESS_REPORTING, actionObjectTypeId, false, "0" });
                    dt.Rows[dt.Rows.Count - 1].AcceptChanges();
                    dt.Rows[dt.Rows.Count - 1].SetAdded();
                }

            }

            if (explicitPermissions)
            {
                // Same check and insert as above, for the studio action.
                var featuresStudioAction = changeFeaturesActionsList.Tables[0].Select("ActionId = '" + actiondId_CAN_ACCESS_STUDIO.ToString() + "' AND ActionObjectTypeId = '" + actionObjectTypeId.ToString() + "'").FirstOrDefault();
                var roleStudioAction = rolePermissionsActionsList.Tables[0].Select("ActionId = '" + actiondId_CAN_ACCESS_STUDIO.ToString() + "' AND ActionObjectTypeId = '" + actionObjectTypeId.ToString() + "'").FirstOrDefault();

                if (featuresStudioAction == null && roleStudioAction == null)
                {
                    dt.Rows.Add(new object[] { roleId, actionObjectTypeId, "", actiondId_CAN_ACCESS_STUDIO, actionObjectTypeId, false, "0" });
                    dt.Rows[dt.Rows.Count - 1].AcceptChanges();
                    dt.Rows[dt.Rows.Count - 1].SetAdded();
                }
            }

            // When the role has no CCW_FEATURES actions at all, one more reporting row is added.
            // It uses objectKey as both owner type and action type, and the working company id as
            // the owner key.
            if (explicitPermissions && changeFeaturesActionsList.Tables[0].Rows.Count == 0)
            {
                dt.Rows.Add(new object[] { roleId, objectKey, workingCompanyId, actiondId_CAN_ACCESS_REPORTING, objectKey, false, "0" });
                dt.Rows[dt.Rows.Count - 1].AcceptChanges();
                dt.Rows[dt.Rows.Count - 1].SetAdded();
            }

            ds.Tables.Add(dt);
            // All changes go in one call, and the row states set above are what separate inserts,
            // updates and deletes in the table passed.
            Torrira.USM.Business.USMRole.UpdateRolePermissions(ds, (ulong)roleId, true, CurrentIdentity.DirectoryServerClient);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
