/*
 * Serves a navigation tree and a permission grid for one SQL object store whose rows live in
 * tblObjects, linked by ParentId and classified by an integer Type. GetChildren and
 * GetChildrenObjectTypes walk down the tree. GetUpperHierarchy walks up it, placing each parent
 * node in the Parents array of the node below. Report and portal branches go through a reflection
 * helper. ListUserPermissions flattens a whole context subtree with one recursive query, builds
 * one row per object and action, then writes explicit and inherited states onto those rows. All
 * database work uses the single client made in the constructor; if the connection test fails that
 * client stays null and every public tree method returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

using Torrira.USM.ApplicationHierarchy;
using Torrira.Common.Logging;
using Torrira.Common.DataAccessLayer;

namespace Torrira.USM
{
    /// <summary>
    /// Holds three connection strings. Only the first is used for direct queries; the reporting
    /// string is passed to the reporting hierarchy, and the reporting and VICConnectionString
    /// values also act as presence flags that switch folders on or off under a context.
    /// </summary>
    public class CCHierarchy : IHierarchyInterface
    {
        /// <summary>
        /// Shared by every query in the class. Null means the constructor's connection test failed,
        /// and the public tree methods check this before doing any work.
        /// </summary>
        private VxDbClient dbClient = null;

        private string USMConnectionString { get; set; }

        /// <summary>
        /// An empty or null value hides the REPORTS2 folder when a context's children are listed.
        /// </summary>
        private string ReportingConnectionString { get; set; }

        /// <summary>
        /// Defaults to null in the constructor; an empty or null value hides the PORTALS folder
        /// under a context.
        /// </summary>
        private string VICConnectionString { get; set; }

        public CCHierarchy(string usmConnectionString, string reportingConnectionString, string vicConnectionString = null)
        {
            this.USMConnectionString = usmConnectionString;
            this.ReportingConnectionString = reportingConnectionString;
            this.VICConnectionString = vicConnectionString;
            // The client is created before the test so that a failed test can be logged and the
            // client discarded; no exception is raised, so callers only notice through null
            // results later.
            this.dbClient = new VxDbClient(VxDbType.Sql, this.USMConnectionString);

            if (this.dbClient.TestConnection() == false)
            {
                VxLogger.Instance.LogError("CCHierarchy: Could not access application DB.");
                // Clearing the field is the only failure signal. The object is still constructed,
                // and the tree methods then return null instead of throwing.
                this.dbClient = null;
                return;
            }
        }

        /// <summary>
        /// The groups argument is not read. The result is a one-element array whose node carries a
        /// Parents array leading one level further up, and so on until a node with no Parents.
        /// </summary>
        public USM_TreeNode[] GetUpperHierarchy(string _childObjectTypeName, string _childObjectKey, DataTable groups = null)
        {
            if (this.dbClient == null)
            {
                return null;
            }

            return this.GetUpperHierarchyRecursive(_childObjectTypeName, _childObjectKey);
        }

        /// <summary>
        /// _depth counts levels to expand. 1 returns direct children with HasChildren probed, 2 or
        /// more expands that many levels, and a negative value expands the whole subtree because
        /// decrementing never brings it to 0 or 1. Internally 0 is a probe: database branches then
        /// return an array sized to the row count with null entries.
        /// </summary>
        public USM_TreeNode[] GetChildren(string _rootObjectTypeName, string _rootObjectKey, int _depth)
        {
            if (this.dbClient == null)
            {
                return null;
            }
            return this.GetChildrenRecursive(_rootObjectTypeName, _rootObjectKey, _depth);
        }

        /// <summary>
        /// Returns one synthetic node for the requested type whose Children describe, fully
        /// expanded, which node types may appear beneath it; the answer comes from fixed tables,
        /// not from database rows.
        /// </summary>
        public USM_TreeNode[] GetChildrenObjectTypes(string _rootObjectTypeName)
        {
            if (this.dbClient == null)
            {
                return null;
            }

            USM_TreeNode[] list = new USM_TreeNode[1];
            list[0] = new USM_TreeNode();
            list[0].ObjectType = _rootObjectTypeName;
            list[0].Children = this.GetChildrenObjectTypesInternal(_rootObjectTypeName);
            list[0].HasChildren = (list[0].Children != null) && (list[0].Children.Length > 0);

            return list;
        }

        /// <summary>
        /// REPORTS2 rows under a context are listed only when this returns true.
        /// </summary>
        private bool IsReportingHierarchyPresent()
        {
            return !string.IsNullOrEmpty(this.ReportingConnectionString);
        }

        private bool IsInformationCenterHierarchyPresent()
        {
            return !string.IsNullOrEmpty(this.VICConnectionString);
            
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted T-SQL literal, and turns null
        /// into an empty string; for example a'b becomes a''b.
        /// </summary>
        private static string EscapeSqlString(string _value)
        {
            return (_value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Normalises a numeric key before it is concatenated into SQL. NumberStyles.Integer allows
        /// surrounding white space and a leading sign, so " 42 " becomes 42. Text that is not a
        /// whole number throws FormatException, a value outside the long range throws
        /// OverflowException, and null throws ArgumentNullException; the callers' catch blocks turn
        /// each of these into a null result.
        /// </summary>
        private static string ToSqlInteger(string _value)
        {
            return long.Parse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Routes through the shared helper with the reporting flag set, so the call reaches the
        /// reporting hierarchy type built with ReportingConnectionString.
        /// </summary>
        private USM_TreeNode[] InvokeReportingHierarchyPlugInMethod(string _methodName, object[] _args)
        {
            return this.InvokeHierarchyPlugInMethod(_methodName, _args, true);
        }

        private USM_TreeNode[] InvokeInformationCenterHierarchyPlugInMethod(string _methodName, object[] _args)
        {
            return this.InvokeHierarchyPlugInMethod(_methodName, _args, false);
        }

        /// <summary>
        /// Creates an instance of the hierarchy type with the matching connection string and calls
        /// the named method on it by reflection. The result is returned only if it is a
        /// USM_TreeNode array; any other return type gives null through the as cast. Every
        /// exception, including one thrown inside the invoked method, is logged by message and also
        /// gives null.
        /// </summary>
        private USM_TreeNode[] InvokeHierarchyPlugInMethod(string _methodName, object[] _args, bool isReporting)
        {
            try
            {
                // The reporting type is taken from an instance constructed with the reporting
                // connection string; Activator below then builds the instance that actually
                // receives the call.
                Type hierarchyType = isReporting
                    ? new Torrira.USM.Hierarchy.Reporting.ReportHierarchy(this.ReportingConnectionString).GetType()
                    : null;

                if (hierarchyType == null)
                {
                    VxLogger.Instance.LogDebug((isReporting ? "ReportHierarchy" : "VICHierchy") + " class type not found");
                    return null;
                }


                // Activator needs a constructor on the target type that accepts one string; the
                // argument is the connection string that matches the flag.
                object classInstance = Activator.CreateInstance(hierarchyType, isReporting ? this.ReportingConnectionString : this.VICConnectionString);

                if (classInstance == null)
                {
                    VxLogger.Instance.LogDebug("Could not instanciate class " + hierarchyType.FullName);
                    return null;
                }


                // InvokeMember binds by name and argument types, so _args must fit the target's
                // parameter list, for example type name, key and depth for GetChildren.
                return hierarchyType.InvokeMember(_methodName,
                       BindingFlags.InvokeMethod,
                       null,
                       classInstance,
                       _args) as USM_TreeNode[];
            }
            catch (Exception exc)
            {
                // Only messages are logged, not stack traces. A failure inside the invoked method
                // arrives wrapped by reflection, which is why the inner message is logged as well.
                VxLogger.Instance.LogMessage(exc.Message);
                if (exc.InnerException != null)
                {
                    VxLogger.Instance.LogMessage(exc.InnerException.Message);
                }
                return null;
            }
        }

        #region Internal Method

        /// <summary>
        /// Builds child nodes for one node type and key by comparing the type name without regard
        /// to case. It returns fixed nodes for root and system, database rows for container types,
        /// and delegates reports and portals. Types with no branch, such as leaf types like PROJECT
        /// or USER, leave the list null, which callers read as no children. Every child recursion
        /// follows the same depth rule, and each recursive call has its own catch.
        /// </summary>
        private USM_TreeNode[] GetChildrenRecursive(string _rootObjectTypeName, string _rootObjectKey, int _depth)
        {
            USM_TreeNode[] list = null;
            DataSet ds = null;

            try
            {
                // The pair CONTEXT and System is rewritten to the System type with an empty key,
                // so it is served by the system branch below instead of the context query; the
                // case-insensitive compare lets System match system.
                if (string.Compare("CONTEXT", _rootObjectTypeName, true) == 0 && string.Compare("System", _rootObjectKey, true) == 0)
                {
                    _rootObjectTypeName = "System";
                    _rootObjectKey = string.Empty;
                }

                // Root yields two fixed nodes: system and the context container. The next test is
                // a separate if, not an else, so the type is checked again against system and the
                // other names; none of them equals root, so this list is kept.
                if (string.Compare("root", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[2];
                    list[0] = new USM_TreeNode();
                    list[0].DisplayName = "system";
                    list[0].ObjectKey = "";
                    list[0].ObjectType = "system";
                    list[0].HasChildren = true;

                    list[1] = new USM_TreeNode();
                    list[1].DisplayName = "##USM_CC_CONTEXT_CTNR##";
                    list[1].ObjectKey = "";
                    list[1].ObjectType = "CONTEXT_CTNR";
                    list[1].HasChildren = false;

                    // The starting HasChildren values are always replaced here. A depth below 0 or
                    // above 1 fills Children with depth minus 1, while depth 0 or 1 only probes
                    // with depth 0 and keeps Children null. For example depth 2 gives these two
                    // nodes real children, each expanded with depth 1 and therefore only probed.
                    for (int i = 0; i < list.Length; i++)
                    {
                        if ((_depth < 0) || (_depth > 1))
                        {
                            list[i].Children = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, _depth - 1);
                            list[i].HasChildren = (list[i].Children != null) && (list[i].Children.Length > 0);
                        }
                        else
                        {
                            // A depth-0 call returns early in the database branches, right after
                            // the row count is known, so a probe mostly costs one query per child;
                            // root and system still build their fixed nodes at depth 0.
                            USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, 0);
                            list[i].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                        }
                    }
                }

                // The system branch mirrors root with the server and configuration containers. As
                // the head of the else-if chain, a match here skips every database branch below.
                if (string.Compare("system", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[2];
                    list[0] = new USM_TreeNode();
                    list[0].DisplayName = "##USM_CC_SYSTEM_SERVER_CTNR##";
                    list[0].ObjectKey = "";
                    list[0].ObjectType = "SYSTEM_SERVER_CTNR";
                    list[0].HasChildren = true;

                    list[1] = new USM_TreeNode();
                    list[1].DisplayName = "##USM_CC_SYSTEM_CONFIG_CTNR##";
                    list[1].ObjectKey = "";
                    list[1].ObjectType = "SYSTEM_CONFIG_CTNR";
                    list[1].HasChildren = false;

                    for (int i = 0; i < list.Length; i++)
                    {
                        if ((_depth < 0) || (_depth > 1))
                        {
                            list[i].Children = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, _depth - 1);
                            list[i].HasChildren = (list[i].Children != null) && (list[i].Children.Length > 0);
                        }
                        else
                        {
                            USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, 0);
                            list[i].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                        }
                    }
                }
                else if (string.Compare("SYSTEM_SERVER_CTNR", _rootObjectTypeName, true) == 0)
                {
                    string sqlQuery = string.Empty;
                    try
                    {
                        // Nested subqueries go from the object with ParentId 1 named System, to
                        // its child named Servers, and return that folder's children. Because IN
                        // is used, children of every folder matching those names are returned.
                        sqlQuery = "SELECT [k_Id],[Name] FROM [tblObjects] WHERE [ParentId] IN (SELECT [k_Id] FROM [tblObjects] WHERE [Name]='Servers' AND [ParentId] IN (SELECT [k_Id] FROM [tblObjects] WHERE [ParentId]=1 AND [Name]='System'))";
                        ds = this.dbClient.ExecuteQuery(sqlQuery);
                        // At depth 0 the array is returned with the right length and null entries;
                        // callers only read its Length to set HasChildren.
                        list = new USM_TreeNode[ds.Tables[0].Rows.Count];
                        if (_depth == 0)
                        {
                            return list;
                        }
                        for (int i = 0; i < list.Length; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            list[i] = new USM_TreeNode();
                            list[i].ObjectKey = dr["k_Id"].ToString();
                            // A blank name is replaced by the key in brackets, so key 57 with an
                            // empty Name is shown as [57].
                            list[i].DisplayName = dr["Name"].ToString().Trim();
                            if (list[i].DisplayName.Length == 0)
                            {
                                list[i].DisplayName = string.Format("[{0}]", list[i].ObjectKey);
                            }
                            // SYSTEM_SERVER has no branch in this method, so probing these nodes
                            // returns null and HasChildren ends false whenever they are checked.
                            list[i].ObjectType = "SYSTEM_SERVER";
                            list[i].HasChildren = true;
                            if (_depth != 0)
                            {
                                if ((_depth < 0) || (_depth > 1))
                                {
                                    list[i].Children = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, _depth - 1);
                                    list[i].HasChildren = (list[i].Children != null) && (list[i].Children.Length > 0);
                                }
                                else
                                {
                                    USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, 0);
                                    list[i].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        // ds is set to null after cleanup so the outer finally does not clear it a
                        // second time.
                        if (ds != null)
                        {
                            ds.Clear();
                            ds.Dispose();
                            ds = null;
                        }
                    }
                }
                else if (string.Compare("SYSTEM_CONFIG_CTNR", _rootObjectTypeName, true) == 0)
                {
                    string sqlQuery = string.Empty;
                    try
                    {
                        // Same walk as the server query, but through the folder named System
                        // Config. The resulting SYSTEM_CONFIG nodes have no child branch here, so
                        // any probe of them returns null.
                        sqlQuery = "SELECT [k_Id],[Name] FROM [tblObjects] WHERE [ParentId] IN (SELECT [k_Id] FROM [tblObjects] WHERE [Name]='System Config' AND [ParentId] IN (SELECT [k_Id] FROM [tblObjects] WHERE [ParentId]=1 AND [Name]='System'))";
                        ds = this.dbClient.ExecuteQuery(sqlQuery);
                        list = new USM_TreeNode[ds.Tables[0].Rows.Count];
                        if (_depth == 0)
                        {
                            return list;
                        }
                        for (int i = 0; i < list.Length; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            list[i] = new USM_TreeNode();
                            list[i].ObjectKey = dr["k_Id"].ToString();
                            list[i].DisplayName = dr["Name"].ToString().Trim();
                            if (list[i].DisplayName.Length == 0)
                            {
                                list[i].DisplayName = string.Format("[{0}]", list[i].ObjectKey);
                            }
                            list[i].ObjectType = "SYSTEM_CONFIG";
                            list[i].HasChildren = true;
                            if (_depth != 0)
                            {
                                if ((_depth < 0) || (_depth > 1))
                                {
                                    list[i].Children = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, _depth - 1);
                                    list[i].HasChildren = (list[i].Children != null) && (list[i].Children.Length > 0);
                                }
                                else
                                {
                                    USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[i].ObjectType, list[i].ObjectKey, 0);
                                    list[i].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        if (ds != null)
                        {
                            ds.Clear();
                            ds.Dispose();
                            ds = null;
                        }
                    }
                }
                else if (string.Compare("CONTEXT_CTNR", _rootObjectTypeName, true) == 0)
                {
                    try
                    {
                        // Contexts are the children of object 1 with Type 21. Every column is
                        // selected, but only k_Id and Name are read.
                        ds = dbClient.ExecuteQuery("SELECT * FROM [tblObjects] WHERE [ParentId] =1 AND [Type]=21");
                        list = new USM_TreeNode[ds.Tables[0].Rows.Count];
                        if (_depth == 0)
                            return list;

                        for (int i = 0; i < list.Length; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            list[i] = new USM_TreeNode();
                            list[i].ObjectKey = dr["k_Id"].ToString();
                            // There is no bracketed fallback here, so a context with a blank name
                            // gets an empty DisplayName.
                            list[i].DisplayName = dr["Name"].ToString().Trim();
                            list[i].ObjectType = "CONTEXT";
                            list[i].HasChildren = true;
                            if (_depth != 0)
                            {
                                if ((_depth < 0) || (_depth > 1))
                                {
                                    // Context children are requested with the DisplayName as key,
                                    // because the CONTEXT branch queries by name first; it reads
                                    // the key as an id only when the name finds no rows.
                                    list[i].Children = this.GetChildrenRecursive(list[i].ObjectType, list[i].DisplayName, _depth - 1);
                                    list[i].HasChildren = (list[i].Children != null) && (list[i].Children.Length > 0);
                                }
                                else
                                {
                                    USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[i].ObjectType, list[i].DisplayName, 0);
                                    list[i].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        if (ds != null)
                        {
                            ds.Clear();
                            ds.Dispose();
                            ds = null;
                        }
                    }
                }
                else if (string.Compare("CONTEXT", _rootObjectTypeName, true) == 0)
                {
                    string sqlQuery = string.Empty;
                    try
                    {
                        // The first lookup treats the key as a context name, quoted through
                        // EscapeSqlString, and returns the children of every Type 21 object with
                        // that name.
                        sqlQuery = string.Format("SELECT t.[k_Id],t.[Type],t.[Name] FROM [tblObjects] t INNER JOIN [tblObjects] tc ON tc.[k_Id]=t.[ParentId] WHERE tc.[Type]=21 AND tc.[Name]='{0}'", EscapeSqlString(_rootObjectKey));
                        ds = this.dbClient.ExecuteQuery(sqlQuery);
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            // When the name matches nothing, the key is retried as a numeric
                            // context id. For example key 17 with no context named 17 lists the
                            // children of object 17, but only if object 17 has Type 21. A key that
                            // is neither a known name nor an integer makes ToSqlInteger throw, and
                            // the method returns null.
                            sqlQuery = string.Format("SELECT t.[k_Id],t.[Type],t.[Name] FROM [tblObjects] t INNER JOIN [tblObjects] tc ON tc.[k_Id]=t.[ParentId] WHERE tc.[Type]=21 AND t.[ParentId]={0}", ToSqlInteger(_rootObjectKey));
                            ds = this.dbClient.ExecuteQuery(sqlQuery);
                        }


                        // Sized for every row plus three extra slots, while exactly two fixed
                        // items are appended, so Array.Resize below trims the spare slot. A
                        // depth-0 probe therefore always sees a length of at least three, and a
                        // context is always reported as having children.
                        list = new USM_TreeNode[3 + ds.Tables[0].Rows.Count];
                        if (_depth == 0)
                        {
                            return list;
                        }

                        int itemIndex = 0;
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            // Names are trimmed and upper-cased so matching ignores case and
                            // surrounding spaces. Rows whose name is not in the list below are
                            // skipped and use no slot.
                            string nodeName = dr["Name"].ToString().Trim().ToUpper();
                            // REPORTS2 and PORTALS rows count only when the related connection
                            // string is set, so the same database shows fewer folders when those
                            // strings are empty.
                            if (nodeName == "PROJECTS" ||
                                nodeName == "WEBSPACES" ||
                               nodeName == "WORKSTATIONS" ||
                               nodeName == "QUESTIONNAIRES" ||
                                (nodeName == "REPORTS2" && IsReportingHierarchyPresent()) ||
                                (nodeName == "PORTALS" && IsInformationCenterHierarchyPresent()) ||
                               nodeName == "USERS" ||
                               nodeName == "SETTINGS")
                            {
                                list[itemIndex] = new USM_TreeNode();
                                list[itemIndex].ObjectKey = dr["k_Id"].ToString();
                                list[itemIndex].DisplayName = dr["Name"].ToString().Trim();
                                if (list[itemIndex].DisplayName.Length == 0)
                                {
                                    list[itemIndex].DisplayName = string.Format("[{0}]", list[itemIndex].ObjectKey);
                                }

                                if (nodeName == "PROJECTS")
                                {
                                    list[itemIndex].ObjectType = "PROJECT_CTNR";
                                }
                                else if (nodeName == "WEBSPACES")
                                {
                                    list[itemIndex].ObjectType = "STORE_CTNR";
                                }
                                else if (nodeName == "WORKSTATIONS")
                                {
                                    list[itemIndex].ObjectType = "MACHINE_CTNR";
                                }
                                else if (nodeName == "QUESTIONNAIRES")
                                {
                                    list[itemIndex].ObjectType = "QUESTIONNAIRE_CTNR";
                                }
                                else if (nodeName == "PORTALS")
                                {
                                    list[itemIndex].ObjectType = "PORTAL_CTNR";
                                }
                                else if (nodeName == "USERS")
                                {
                                    list[itemIndex].ObjectType = "USERS_CTNR";
                                }
                                else if (nodeName == "SETTINGS")
                                {
                                    list[itemIndex].ObjectType = "SETTINGS_CTNR";
                                }
                                else if (nodeName == "REPORTS2")
                                {
                                    // The reports folder keeps its row key, but its shown name
                                    // becomes a resource token; other folders show the database
                                    // name.
                                    list[itemIndex].ObjectType = "REPORT2_CTNR";
                                    list[itemIndex].DisplayName = "##USM_CC_REPORTS##";
                                }
                                list[itemIndex].HasChildren = true;
                                if (_depth != 0)
                                {
                                    if ((_depth < 0) || (_depth > 1))
                                    {
                                        // The container type chosen above selects which branch of
                                        // this method serves the folder's children, with the
                                        // folder's k_Id as key.
                                        list[itemIndex].Children = this.GetChildrenRecursive(list[itemIndex].ObjectType, list[itemIndex].ObjectKey, _depth - 1);
                                        list[itemIndex].HasChildren = (list[itemIndex].Children != null) && (list[itemIndex].Children.Length > 0);
                                    }
                                    else
                                    {
                                        USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[itemIndex].ObjectType, list[itemIndex].ObjectKey, 0);
                                        list[itemIndex].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                                    }
                                }
                                itemIndex++;
                            }
                        }

                        // Add CCW FEATURES item
                        list[itemIndex] = new USM_TreeNode();
                        // These two fixed items have empty keys and HasChildren false, and they
                        // are added at every depth after the database folders. Their node types
                        // have no branch in this method, so nothing is listed beneath them.
                        list[itemIndex].ObjectKey = string.Empty;
                        list[itemIndex].DisplayName = "##USM_CC_CCW_FEATURES##";
                        list[itemIndex].ObjectType = "CCW_FEATURES";
                        list[itemIndex].HasChildren = false;
                        itemIndex++;

                        // Add Questionnaire Library item
                        list[itemIndex] = new USM_TreeNode();
                        list[itemIndex].ObjectKey = string.Empty;
                        list[itemIndex].DisplayName = "##USM_CC_QUESTIONNAIRE_LIBRARY##";
                        list[itemIndex].ObjectType = "CC_QUESTIONNAIRE_LIBRARY";
                        list[itemIndex].HasChildren = false;
                        itemIndex++;

                        // For example ten rows of which six match the list give six folders plus
                        // two fixed items, so the array shrinks from 13 slots to 8.
                        Array.Resize(ref list, itemIndex);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        if (ds != null)
                        {
                            ds.Clear();
                            ds.Dispose();
                            ds = null;
                        }
                    }
                }
                else if (string.Compare("PROJECT_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        //We need the parent project here, to indicate wether it is a project or a system project.
                        //However, the checking for parent is in `GetChildenSpecific` call, because for all other
                        //object types, query based on Type works.
                        hashTypeToObjectType = new Hashtable();
                        // Types missing from this table fall back to entry 0, so subfolders stay
                        // PROJECT_CTNR and recurse through this branch, while type 2 rows become
                        // PROJECT leaves.
                        hashTypeToObjectType.Add(0, "PROJECT_CTNR");
                        hashTypeToObjectType.Add(2, "PROJECT");
                        // The key must be a numeric id here; GetChildrenSpecific lists rows whose
                        // ParentId equals it.
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("USERS_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        // Both type 0 and type 5 map to USERS_CTNR, so nested user folders recurse
                        // here. Type 4 rows become USER leaves, and any other type also becomes
                        // USERS_CTNR.
                        hashTypeToObjectType.Add(0, "USERS_CTNR");
                        hashTypeToObjectType.Add(5, "USERS_CTNR");
                        hashTypeToObjectType.Add(4, "USER");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("MACHINE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        // Type 7 rows become MACHINE leaves; through entry 0, every other type is
                        // treated as another machine folder.
                        hashTypeToObjectType.Add(0, "MACHINE_CTNR");
                        hashTypeToObjectType.Add(7, "MACHINE");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("QUESTIONNAIRE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        // Type 16 rows become QUESTIONNAIRE leaves; other types recurse as
                        // questionnaire folders.
                        hashTypeToObjectType.Add(0, "QUESTIONNAIRE_CTNR");
                        hashTypeToObjectType.Add(16, "QUESTIONNAIRE");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("SETTINGS_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        // Under settings, unmapped child types default to PHONE_TEMPLATE_CTNR, so
                        // those folders open through the phone-template branch.
                        hashTypeToObjectType.Add(0, "PHONE_TEMPLATE_CTNR");
                        hashTypeToObjectType.Add(10, "SCHEDULE_CTNR");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("PHONE_TEMPLATE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        // Type 17 rows become PHONE_TEMPLATE leaves; other types recurse as
                        // template folders.
                        hashTypeToObjectType.Add(0, "PHONE_TEMPLATE_CTNR");
                        hashTypeToObjectType.Add(17, "PHONE_TEMPLATE");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("SCHEDULE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        // Type 9 rows become SCHEDULE leaves; other types recurse as schedule
                        // folders.
                        hashTypeToObjectType.Add(0, "SCHEDULE_CTNR");
                        hashTypeToObjectType.Add(9, "SCHEDULE");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else if (string.Compare("REPORT2_CTNR", _rootObjectTypeName, true) == 0)
                {
                    // Report folders are served by the reporting hierarchy with depth fixed at 0,
                    // whatever depth the caller asked for. A null result means the plug-in call
                    // failed or returned another type.
                    return this.InvokeReportingHierarchyPlugInMethod(
                        "GetChildren",
                        new object[] { _rootObjectTypeName, _rootObjectKey, 0 });
                }
                else if (string.Compare("PORTAL_CTNR", _rootObjectTypeName, true) == 0)
                {
                    // Portal folders go through the other path of the same helper, also with depth
                    // 0.
                    return InvokeInformationCenterHierarchyPlugInMethod(
                        "GetChildren",
                        new object[] { _rootObjectTypeName, _rootObjectKey, 0 });
                }

                else if (string.Compare("STORE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    Hashtable hashTypeToObjectType = null;
                    try
                    {
                        hashTypeToObjectType = new Hashtable();
                        hashTypeToObjectType.Add(0, "STORE_CTNR");
                        // Type 12 rows become STORE leaves; other types recurse as store folders.
                        hashTypeToObjectType.Add(12, "STORE");
                        list = this.GetChildrenSpecific(_rootObjectKey.ToString(), _depth, hashTypeToObjectType);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure at this level, including rethrown ones and ToSqlInteger format errors,
                // discards this level's list. A failure in a deeper call only leaves that child's
                // Children null, because each recursion catches its own exceptions.
                VxLogger.Instance.LogError("GetChildren", ex);
                list = null;
                return list;
            }
            finally
            {
                // Inner finally blocks set ds to null after cleanup, so this acts only if a
                // dataset is still held when the method leaves.
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }

            return list;
        }

        /// <summary>
        /// Describes the node types allowed beneath a type without reading data. Each entry's
        /// Children are filled by recursion until a type with no entry is reached, so the result is
        /// the whole subtree of types. Recursion ends because no listed type leads back to one of
        /// its ancestors. Unknown types return null, and an exception is only logged.
        /// </summary>
        private USM_TreeNode[] GetChildrenObjectTypesInternal(string _rootObjectTypeName)
        {
            USM_TreeNode[] list = null;
            try
            {
                if (string.Compare("root", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[2];

                    list[0] = new USM_TreeNode();
                    // Named System here while GetChildren calls the node system; the comparisons
                    // ignore case, so both reach the System entry below.
                    list[0].ObjectType = "System";

                    list[1] = new USM_TreeNode();
                    list[1].ObjectType = "CONTEXT_CTNR";
                }
                else if (string.Compare("CONTEXT_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "CONTEXT";
                }
                else if (string.Compare("System", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[2];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "SYSTEM_CONFIG";

                    list[1] = new USM_TreeNode();
                    list[1].ObjectType = "SYSTEM_SERVER_CTNR";
                }
                else if (string.Compare("SYSTEM_SERVER_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "SYSTEM_SERVER";
                }
                else if (string.Compare("CONTEXT", _rootObjectTypeName, true) == 0)
                {
                    // Ten types can appear under a context. REPORT2_CTNR and PORTAL_CTNR are
                    // always listed here, while GetChildren shows them only when their connection
                    // strings are set.
                    list = new USM_TreeNode[10];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "PROJECT_CTNR";

                    list[1] = new USM_TreeNode();
                    list[1].ObjectType = "STORE_CTNR";

                    list[2] = new USM_TreeNode();
                    list[2].ObjectType = "MACHINE_CTNR";

                    list[3] = new USM_TreeNode();
                    list[3].ObjectType = "QUESTIONNAIRE_CTNR";

                    list[4] = new USM_TreeNode();
                    list[4].ObjectType = "REPORT2_CTNR";

                    list[5] = new USM_TreeNode();
                    list[5].ObjectType = "SETTINGS_CTNR";

                    list[6] = new USM_TreeNode();
                    list[6].ObjectType = "USERS_CTNR";

                    list[7] = new USM_TreeNode();
                    list[7].ObjectType = "CCW_FEATURES";

                    list[8] = new USM_TreeNode();
                    list[8].ObjectType = "CC_QUESTIONNAIRE_LIBRARY";

                    list[9] = new USM_TreeNode();
                    list[9].ObjectType = "PORTAL_CTNR";
                }
                else if (string.Compare("PROJECT_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "PROJECT";
                }
                else if (string.Compare("STORE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "STORE";
                }
                else if (string.Compare("MACHINE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "MACHINE";
                }
                else if (string.Compare("USERS_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "USER";
                }
                else if (string.Compare("QUESTIONNAIRE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "QUESTIONNAIRE";
                }
                else if (string.Compare("REPORT2_CTNR", _rootObjectTypeName, true) == 0)
                {
                    // Report subtypes are listed here from a fixed table, while the actual report
                    // nodes come from the reporting hierarchy.
                    list = new USM_TreeNode[10];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "REPORT2";

                    list[1] = new USM_TreeNode();
                    list[1].ObjectType = "REPORT2_CALLRESULT";

                    list[2] = new USM_TreeNode();
                    list[2].ObjectType = "REPORT2_CROSSTAB";

                    list[3] = new USM_TreeNode();
                    list[3].ObjectType = "REPORT2QPRINT";

                    list[4] = new USM_TreeNode();
                    list[4].ObjectType = "REPORT2_MONITORING";

                    list[5] = new USM_TreeNode();
                    list[5].ObjectType = "REPORT2_QUOTAS";

                    list[6] = new USM_TreeNode();
                    list[6].ObjectType = "REPORT2_OPENEND";

                    list[7] = new USM_TreeNode();
                    list[7].ObjectType = "REPORT2_CAPITRACKING";

                    list[8] = new USM_TreeNode();
                    list[8].ObjectType = "REPORT2_PAUSETIME";

                    list[9] = new USM_TreeNode();
                    list[9].ObjectType = "REPORT2_CALLINBOUND";
                }
                else if (string.Compare("SETTINGS_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[2];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "PHONE_TEMPLATE_CTNR";

                    list[1] = new USM_TreeNode();
                    list[1].ObjectType = "CC_LONGTABLE_MANAGER";
                }
                else if (string.Compare("PHONE_TEMPLATE_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "PHONE_TEMPLATE";
                }
                else if (string.Compare("CC_QUESTIONNAIRE_LIBRARY", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[4];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "QLIB_QUESTION";

                    list[1] = new USM_TreeNode();
                    list[1].ObjectType = "QLIB_CHOICELIST";

                    list[2] = new USM_TreeNode();
                    list[2].ObjectType = "QLIB_JAVASCRIPT";

                    list[3] = new USM_TreeNode();
                    list[3].ObjectType = "QLIB_INCLUDE";
                }
                else if (string.Compare("PORTAL_CTNR", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "PORTAL";
                }

                // Recursion runs over every entry of a matched type; leaf types return null and
                // get HasChildren false.
                if (list != null)
                {
                    for (int i = 0; i < list.Length; i++)
                    {
                        list[i].Children = this.GetChildrenObjectTypesInternal(list[i].ObjectType);
                        list[i].HasChildren = (list[i].Children != null) && (list[i].Children.Length > 0);
                    }
                }
                else if (string.Compare("CAPI", _rootObjectTypeName, true) == 0)
                {
                    list = new USM_TreeNode[1];
                    list[0] = new USM_TreeNode();
                    list[0].ObjectType = "xxxxx";
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("GetChildrenObjectTypesInternal", ex);
            }
            return list;
        }



        /// <summary>
        /// Lists the direct children of one numeric parent id and maps each row's Type to a node
        /// type through the given table, with entry 0 as the default for any type not listed. The
        /// caller's table therefore decides which rows become leaves and which recurse as folders.
        /// Alias rows take the type of the object they point to. Rows with the reserved users name
        /// and rows of type 10 are left out, and the array is trimmed to the rows kept.
        /// </summary>
        private USM_TreeNode[] GetChildrenSpecific(string _sParentId, int _depth, Hashtable _hashTypeToObjectType)
        {
            DataSet ds = null;

            USM_TreeNode[] list = null;
            try
            {
                ds = this.dbClient.ExecuteQuery("SELECT * FROM [tblObjects] WHERE [ParentId]=" + ToSqlInteger(_sParentId));
                list = new USM_TreeNode[ds.Tables[0].Rows.Count];

                // At depth 0 the array length is the raw row count, counted before the skips below
                // are applied.
                if (_depth == 0)
                {
                    return list;
                }

                int itemIndex = 0;
                for (int i = 0; i < list.Length; i++)
                {
                    //skip this record
                    DataRow dr = ds.Tables[0].Rows[i];
                    // The name is compared after trimming, case-sensitively under the current
                    // culture, so only that exact spelling is hidden.
                    if (string.Compare(dr["Name"].ToString().Trim(), "_Reserved_Torrira_Users_PG_1963_", StringComparison.CurrentCulture) == 0)
                    {
                        continue;
                    }
                    int type = Convert.ToInt32(dr["Type"]);
                    if (3 == type)
                    {
                        //
                        // type 3 == alias : must check alias type
                        //
                        DataSet dsAlias = null;
                        // The alias row's id is looked up in tblAlias and joined to the object it
                        // points to. The type is replaced only when exactly one row comes back;
                        // otherwise the row keeps type 3 and falls to the default entry.
                        dsAlias = dbClient.ExecuteQuery("SELECT [Type] FROM [tblObjects] AS o INNER JOIN [tblAlias] AS a ON a.[Alias_Id]=o.[k_Id] WHERE a.[k_Id]=" + dr["k_Id"]?.ToString());

                        if (dsAlias != null && 1 == dsAlias.Tables[0].Rows.Count)
                        {
                            type = Convert.ToInt32(dsAlias.Tables[0].Rows[0]["Type"]);
                        }
                        if (dsAlias != null)
                        {
                            dsAlias.Clear();
                            dsAlias.Dispose();
                            dsAlias = null;
                        }
                    }

                    // Rows of type 10, whether direct or reached through an alias, are left out
                    // and take no slot.
                    if (10 != type)
                    {
                        list[itemIndex] = new USM_TreeNode();
                        // HasChildren starts true so the recursion below runs unless the project
                        // check turns it off.
                        list[itemIndex].HasChildren = true;
                        list[itemIndex].ObjectKey = dr["k_Id"].ToString();
                        list[itemIndex].DisplayName = dr["Name"].ToString().Trim();
                        if (list[itemIndex].DisplayName.Length == 0)
                        {
                            list[itemIndex].DisplayName = string.Format("[{0}]", list[itemIndex].ObjectKey);
                        }

                        if (_hashTypeToObjectType.ContainsKey(type))
                        {
                            list[itemIndex].ObjectType = _hashTypeToObjectType[type].ToString();
                        }
                        else
                        {
                            list[itemIndex].ObjectType = _hashTypeToObjectType[0].ToString();
                            // Only the project table defaults to PROJECT_CTNR, so only here is
                            // tblPages consulted: an object with a Kind 12000 page is reclassified
                            // as type 2, which this table maps to PROJECT.
                            if (string.Compare(list[itemIndex].ObjectType, "PROJECT_CTNR", true) == 0)
                            {
                                //check if project or system project
                                DataSet dsProject = this.dbClient.ExecuteQuery("SELECT * FROM [tblPages] WHERE [Kind]=12000 AND [k_Id]=" + list[itemIndex].ObjectKey);
                                if (dsProject.Tables[0].Rows.Count > 0)
                                {
                                    type = 2;
                                    if (_hashTypeToObjectType.ContainsKey(type))
                                    {
                                        list[itemIndex].ObjectType = _hashTypeToObjectType[type].ToString();
                                    }
                                    else
                                    {
                                        list[itemIndex].ObjectType = _hashTypeToObjectType[0].ToString();
                                    }
                                }
                                else if (string.Compare(dr["Name"].ToString().Trim(), "System Projects", StringComparison.CurrentCulture) == 0)
                                {
                                    // A folder named System Projects that has no such page gets
                                    // HasChildren false, so it is neither expanded nor probed and
                                    // appears as an empty node.
                                    list[itemIndex].HasChildren = false;
                                }
                            }
                        }

                        // Children of each kept row are built by GetChildrenRecursive with the
                        // node type just chosen, so the two methods recurse into each other.
                        if (list[itemIndex].HasChildren)
                        {
                            if (_depth != 0)
                            {
                                if ((_depth < 0) || (_depth > 1))
                                {
                                    list[itemIndex].Children = this.GetChildrenRecursive(list[itemIndex].ObjectType, list[itemIndex].ObjectKey, _depth - 1);
                                    list[itemIndex].HasChildren = (list[itemIndex].Children != null) && (list[itemIndex].Children.Length > 0);
                                }
                                else
                                {
                                    USM_TreeNode[] checkChildren = this.GetChildrenRecursive(list[itemIndex].ObjectType, list[itemIndex].ObjectKey, 0);
                                    list[itemIndex].HasChildren = (checkChildren != null) && (checkChildren.Length > 0);
                                }
                            }
                        }
                        itemIndex += 1;
                    }
                }
                // For example five rows with one reserved name and one type 10 row give three
                // nodes, and the array is cut from five slots to three.
                if (itemIndex != ds.Tables[0].Rows.Count)
                {
                    Array.Resize(ref list, itemIndex);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the parent of a node as a one-element array whose Parents field continues
        /// upward, so the caller follows a chain rather than a list. Fixed nodes such as root, the
        /// context container and system end the chain without Parents. Database-backed types use
        /// GetParent with a table that maps the parent row's Type to a node type, with entry 0 as
        /// default. Report and portal types ask the plug-in hierarchy and may attach the database
        /// chain to its top. Unknown types and all logged exceptions give null.
        /// </summary>
        private USM_TreeNode[] GetUpperHierarchyRecursive(string _childObjectTypeName, string _childObjectTypeKey)
        {
            USM_TreeNode[] foundFolder = null;
            try
            {
                Hashtable hashTypeToObjectType = new Hashtable();

                // System and the context container both sit directly under root, which is returned
                // as a plain node with no Parents, so the climb stops here.
                if (string.Compare("System", _childObjectTypeName, true) == 0)
                {
                    foundFolder = new USM_TreeNode[1];
                    foundFolder[0] = new USM_TreeNode();
                    foundFolder[0].DisplayName = "root";
                    foundFolder[0].ObjectKey = "";
                    foundFolder[0].ObjectType = "root";
                }
                else if (string.Compare("CONTEXT_CTNR", _childObjectTypeName, true) == 0)
                {
                    foundFolder = new USM_TreeNode[1];
                    foundFolder[0] = new USM_TreeNode();
                    foundFolder[0].DisplayName = "root";
                    foundFolder[0].ObjectKey = "";
                    foundFolder[0].ObjectType = "root";
                }
                else if (string.Compare("CONTEXT", _childObjectTypeName, true) == 0)
                {
                    // A context's parent is always the fixed context container and the key is not
                    // read; the container gets no Parents, so a chain that starts at a project
                    // ends at CONTEXT_CTNR rather than root.
                    foundFolder = new USM_TreeNode[1];
                    foundFolder[0] = new USM_TreeNode();
                    foundFolder[0].DisplayName = "##USM_CC_CONTEXT_CTNR##";
                    foundFolder[0].ObjectKey = "";
                    foundFolder[0].ObjectType = "CONTEXT_CTNR";
                }
                else if (string.Compare("PROJECT_CTNR", _childObjectTypeName, true) == 0)
                {
                    // A project folder's parent is a context when its Type is 21 and another
                    // project folder otherwise, and GetParent climbs on from that type. For
                    // example folder 30 under folder 20 under context 5 gives PROJECT_CTNR 20,
                    // then CONTEXT 5, then CONTEXT_CTNR.
                    hashTypeToObjectType.Add(0, "PROJECT_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("STORE_CTNR", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "STORE_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("MACHINE_CTNR", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "MACHINE_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("QUESTIONNAIRE_CTNR", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "QUESTIONNAIRE_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("REPORT2_CTNR", _childObjectTypeName, true) == 0)
                {
                    USM_TreeNode[] foundFolderReports = null;
                    hashTypeToObjectType.Add(0, "REPORT2_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");

                    // In classic reporting internal repository, the 'PROJECT_ID' bind variable was appended to every
                    // report. In V6, this behavior does not apply.
                    if (_childObjectTypeKey != null && _childObjectTypeKey.StartsWith("RPT_") == false)
                    {
                        try
                        {
                            // Keys starting with RPT_ are not looked up in tblObjects. Any other
                            // key is tried as a numeric object id, and a failure there only leaves
                            // the database chain empty.
                            foundFolderReports = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                        }
                        catch (Exception ex)
                        {
                            VxLogger.Instance.LogError("GetUpperHierarchyRecursive", ex);

                            // This can happen when the '_childObjectTypeKey' is invalid or could not be found in tblObjects 
                        }
                    }

                    try
                    {
                        // The plug-in chain is requested whatever the database lookup gave, so
                        // either chain, both or neither may be present.
                        foundFolder = this.InvokeReportingHierarchyPlugInMethod(
                            "GetUpperHierarchy",
                            new object[] { _childObjectTypeName, _childObjectTypeKey, null });
                    }
                    catch (Exception ex)
                    {
                        VxLogger.Instance.LogError("GetUpperHierarchyRecursive", ex);
                    }

                    // Attach the v7.x structure (from this class) to v8 reporting structure (from reporting hierarchy plugin)
                    if (foundFolderReports != null)
                    {
                        // If the plug-in returned nothing, the database chain is used as it is.
                        if (foundFolder == null || foundFolder.Length == 0)
                        {
                            foundFolder = foundFolderReports;
                        }
                        else
                        {
                            var currentItem = foundFolder;
                            // Climbs through the first parent of each node until a type containing
                            // context, in any case, or a node with no parents. The database chain
                            // is attached only where no parents exist yet, so a plug-in chain that
                            // already reaches a context node with parents is left unchanged. For
                            // example a two-node plug-in chain with no context type and no Parents
                            // on its upper node receives the database chain as that node's
                            // Parents.
                            while (currentItem[0].ObjectType.ToLower().IndexOf("context") < 0)
                            {
                                if (currentItem[0].Parents == null || currentItem[0].Parents.Length == 0)
                                    break;

                                currentItem = currentItem[0].Parents;
                            }
                           
                            if(currentItem[0].Parents == null || currentItem[0].Parents.Length == 0)
                                currentItem[0].Parents = foundFolderReports;
                        }
                    }
                }
                else if (string.Compare("PORTAL_CTNR", _childObjectTypeName, true) == 0)
                {
                    USM_TreeNode[] foundFolderPortals = null;
                    try
                    {
                        hashTypeToObjectType.Add(0, "PORTAL_CTNR");
                        hashTypeToObjectType.Add(21, "CONTEXT");

                        // The database lookup and the plug-in call share one try with an empty
                        // catch, so an exception from either is dropped without logging; GetParent
                        // itself already logs and returns null on its own failures.
                        foundFolderPortals = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);

                        foundFolder = InvokeInformationCenterHierarchyPlugInMethod(
                            "GetUpperHierarchy",
                            new object[] { _childObjectTypeName, _childObjectTypeKey, null });
                    }
                    catch
                    {
                    }

                    // Attach the v7.x structure (from this class) to v8 reporting structure (from reporting hierarchy plugin)
                    if (foundFolderPortals != null)
                    {
                        if (foundFolder == null || foundFolder.Length == 0)
                        {
                            foundFolder = foundFolderPortals;
                        }
                        else
                        {
                            var currentItem = foundFolder;
                            // Same joining step as for reports: climb to a context node or the top
                            // of the chain, then attach the database chain only where no parents
                            // exist yet.
                            while (currentItem[0].ObjectType.ToLower().IndexOf("context") < 0)
                            {
                                if (currentItem[0].Parents == null || currentItem[0].Parents.Length == 0)
                                    break;
                                currentItem = currentItem[0].Parents;
                            }

                            if (currentItem[0].Parents == null || currentItem[0].Parents.Length == 0)
                                currentItem[0].Parents = foundFolderPortals;
                        }
                    }
                }
                else if (string.Compare("SETTINGS_CTNR", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "SETTINGS_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("USERS_CTNR", _childObjectTypeName, true) == 0)
                {
                    // Type 5 parents are read as user folders as well, matching the table
                    // GetChildren uses for user children.
                    hashTypeToObjectType.Add(0, "USERS_CTNR");
                    hashTypeToObjectType.Add(5, "USERS_CTNR");
                    hashTypeToObjectType.Add(21, "CONTEXT");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("SYSTEM_CONFIG_CTNR", _childObjectTypeName, true) == 0)
                {
                    // Both system containers report the fixed system node as their parent, and
                    // that node has no Parents.
                    foundFolder = new USM_TreeNode[1];
                    foundFolder[0] = new USM_TreeNode();
                    foundFolder[0].DisplayName = "system";
                    foundFolder[0].ObjectKey = "";
                    foundFolder[0].ObjectType = "system";
                }
                else if (string.Compare("SYSTEM_SERVER_CTNR", _childObjectTypeName, true) == 0)
                {
                    foundFolder = new USM_TreeNode[1];
                    foundFolder[0] = new USM_TreeNode();
                    foundFolder[0].DisplayName = "system";
                    foundFolder[0].ObjectKey = "";
                    foundFolder[0].ObjectType = "system";
                }
                else if (string.Compare("SYSTEM_SERVER", _childObjectTypeName, true) == 0)
                {
                    // Server and config items have only a default entry, so their parent row is
                    // always labelled as the matching system container, and the climb continues
                    // from that container's fixed entry.
                    hashTypeToObjectType.Add(0, "SYSTEM_SERVER_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("SYSTEM_CONFIG", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "SYSTEM_CONFIG_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("PHONE_TEMPLATE_CTNR", _childObjectTypeName, true) == 0)
                {
                    // Phone template and schedule containers report their parent as the settings
                    // container; the climb from there maps a Type 21 parent to CONTEXT and
                    // anything else to SETTINGS_CTNR.
                    hashTypeToObjectType.Add(0, "SETTINGS_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("SCHEDULE_CTNR", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "SETTINGS_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("PHONE_TEMPLATE", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "PHONE_TEMPLATE_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("CC_LONGTABLE_MANAGER", _childObjectTypeName, true) == 0)
                {
                    // The long-table manager is resolved by database key like the others, so its
                    // key must be a numeric tblObjects id.
                    hashTypeToObjectType.Add(0, "SETTINGS_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("SCHEDULE", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "SCHEDULE_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("MACHINE", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "MACHINE_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("USER", _childObjectTypeName, true) == 0)
                {
                    // User folders may be nested, so both entry 0 and type 5 give USERS_CTNR and
                    // the climb repeats through the USERS_CTNR branch.
                    hashTypeToObjectType.Add(0, "USERS_CTNR");
                    hashTypeToObjectType.Add(5, "USERS_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("PROJECT", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "PROJECT_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("QUESTIONNAIRE", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "QUESTIONNAIRE_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (string.Compare("STORE", _childObjectTypeName, true) == 0)
                {
                    hashTypeToObjectType.Add(0, "STORE_CTNR");
                    foundFolder = this.GetParent(hashTypeToObjectType, _childObjectTypeKey);
                }
                else if (
                    string.Compare("REPORT2", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2QPRINT", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_CALLRESULT", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_CROSSTAB", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_MONITORING", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_QUOTAS", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_OPENEND", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_CAPITRACKING", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_PAUSETIME", _childObjectTypeName, true) == 0 ||
                    string.Compare("REPORT2_CALLINBOUND", _childObjectTypeName, true) == 0)
                {
                    // Every report subtype is resolved entirely by the reporting hierarchy, with
                    // no database lookup, and its chain is returned unchanged.
                    foundFolder = this.InvokeReportingHierarchyPlugInMethod(
                        "GetUpperHierarchy",
                        new object[] { _childObjectTypeName, _childObjectTypeKey, null });
                }
                else if (string.Compare("PORTAL", _childObjectTypeName, true) == 0)
                {
                    // Portals are handed to the other path of the same helper in the same way.
                    foundFolder = this.InvokeInformationCenterHierarchyPlugInMethod(
                        "GetUpperHierarchy",
                        new object[] { _childObjectTypeName, _childObjectTypeKey, null });
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("GetUpperHierarchyRecursive", ex);
                foundFolder = null;
            }
            return foundFolder;

        }

        /// <summary>
        /// Finds the row that is the parent of the given numeric key and returns it as one node
        /// typed through the table, then fills its Parents by climbing from that node. If the key
        /// matches no parent row or several, the result is null. A non-numeric key throws in
        /// ToSqlInteger, is logged, and also gives null.
        /// </summary>
        private USM_TreeNode[] GetParent(Hashtable _hashTypeToObjectType, string _objectKey)
        {
            USM_TreeNode[] list = null;
            string sqlQuery = string.Empty;
            DataSet ds = null;
            try
            {
                sqlQuery = "SELECT p.[k_Id],p.[Name],p.[Type] FROM [tblObjects] p INNER JOIN [tblObjects] c ON c.[ParentId] = p.[k_Id] WHERE c.[k_Id]=" + ToSqlInteger(_objectKey);

                ds = this.dbClient.ExecuteQuery(sqlQuery);

                if (ds.Tables[0].Rows.Count == 1)
                {
                    DataRow drParent = ds.Tables[0].Rows[0];
                    list = new USM_TreeNode[1];

                    list[0] = new USM_TreeNode();
                    list[0].ObjectKey = drParent["k_Id"].ToString();
                    list[0].DisplayName = drParent["Name"].ToString().Trim();
                    if (list[0].DisplayName.Length == 0)
                    {
                        list[0].DisplayName = string.Format("[{0}]", list[0].ObjectKey);
                    }

                    int type = Convert.ToInt32(drParent["Type"]);

                    if (_hashTypeToObjectType.ContainsKey(type))
                    {
                        list[0].ObjectType = _hashTypeToObjectType[type].ToString();
                    }
                    else
                    {
                        // Every table passed in holds entry 0, which serves as the default for any
                        // parent type not listed.
                        list[0].ObjectType = _hashTypeToObjectType[0].ToString();
                    }
                    // Recursion with GetUpperHierarchyRecursive adds one level per call, and the
                    // chain ends at a fixed node or where a parent row is missing.
                    list[0].Parents = this.GetUpperHierarchyRecursive(list[0].ObjectType, list[0].ObjectKey);
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("GetParent", ex);
                list = null;
                return list;
            }
            finally
            {
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            return list;
        }

        #endregion

        #region ListUserPermissions
        /// <summary>
        /// Derives a permission object type id for one hierarchy row from its tblObjects Type and
        /// the page Kinds found for it. With no Kind rows, only types 5, 4 and 10 get a Kind
        /// (10009, 10020 and 10009), and an alias gives 0. A single Kind is used as it is; with
        /// several, the first that fits the type wins. The Kind is then mapped to a type name, and
        /// the name to ObjectTypeId in the supplied type table, which must hold exactly one row for
        /// it. Any miss or exception returns 0.
        /// </summary>
        private ulong GetUSMType(DataRow[] _kinds,
                                int _ccType,
                                DataTable _dtTableOfUSMObjectTypes)
        {
            ulong retVal = 0;
            uint kind = 0;
            string sObjectType = null;

            try
            {
                if (null == _kinds)
                {
                    if (5 == _ccType)
                    {
                        kind = 10009;
                    }
                    else if (4 == _ccType)
                    {
                        kind = 10020;
                    }
                    else if (3 == _ccType) // ALIAS
                    {
                        //
                        // No Kind
                        //
                        return 0;
                    }
                    else if (10 == _ccType) // SCHEDULE
                    {
                        kind = 10009;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else if (1 == _kinds.Length)
                {
                    kind = Convert.ToUInt32(_kinds[0]["Kind"]);
                }
                else
                {
                    // For example type 1 with Kinds 10007 and 12001 stops at 12001 and uses 12000,
                    // giving PROJECT. Type 2 takes 12000 for any Kind from 1001 to 1006, and type
                    // 5 takes 10009. If nothing fits, kind stays 0 and the method returns 0 below.
                    for (int i = 0; i < _kinds.Length; i++)
                    {
                        uint _fullContextKind = Convert.ToUInt32(_kinds[i]["Kind"]);

                        //
                        // We are looking for any lightProject
                        //
                        if (1 == _ccType && (12000 == _fullContextKind || 12001 == _fullContextKind))
                        {
                            kind = 12000;
                            break;
                        }

                        if (2 == _ccType && 1000 < _fullContextKind && _fullContextKind < 1007)
                        {
                            kind = 12000;
                            break;
                        }

                        if (10009 == _fullContextKind && 5 == _ccType)
                        {
                            kind = 10009;
                            break;
                        }
                    }

                    if (null == _kinds) // cannot determine type from the kind
                    {
                        return 0;
                    }
                }
                if (0 == kind)
                {
                    return 0;
                }
                // Kind 10009 is shared, so the table type decides: 5 gives USERS_CTNR, 10 gives
                // SCHEDULE_CTNR, and anything else leaves the name null and returns 0. Folder
                // Kinds 1001 to 1006 and 10008 return 0 at once, and any unlisted Kind also
                // returns 0 through the null-name check.
                switch (kind)
                {
                    case 11001:
                    case 12001:
                        sObjectType = "PROJECT_CTNR";
                        break;
                    case 11002:
                        sObjectType = "USERS_CTNR";
                        break;
                    case 11003:
                        sObjectType = "STORE_CTNR";
                        break;
                    case 11004:
                        sObjectType = "MACHINE_CTNR";
                        break;
                    case 11005:
                        sObjectType = "QUESTIONNAIRE_CTNR";
                        break;
                    case 11010:
                        sObjectType = "SETTINGS_CTNR";
                        break;
                    case 11012:
                        sObjectType = "PHONE_TEMPLATE_CTNR";
                        break;
                    case 12000:
                        sObjectType = "PROJECT";
                        break;
                    case 10009:
                        if (5 == _ccType)
                        {
                            sObjectType = "USERS_CTNR";
                        }
                        else if (10 == _ccType) // schedule
                        {
                            sObjectType = "SCHEDULE_CTNR";
                        }
                        break;
                    case 10010:
                        sObjectType = "STORE";
                        break;
                    case 10014:
                        sObjectType = "QUESTIONNAIRE";
                        break;
                    case 10015:
                        sObjectType = "PHONE_TEMPLATE";
                        break;
                    case 10020:
                        sObjectType = "USER";
                        break;
                    case 10022:
                        sObjectType = "MACHINE";
                        break;
                    case 10002:
                        sObjectType = "MACHINE";
                        break;
                    case 10007:
                        sObjectType = "MACHINE_CTNR";
                        break;
                    case 1001: // folders are not supported
                    case 1002:
                    case 1003:
                    case 1004:
                    case 1005:
                    case 1006:
                    case 10008: // GROUP folders are not supported
                        return 0;
                }
                if (sObjectType == null)
                {
                    return 0;
                }
                // The name is matched against TypeName in the caller's type table, and zero or
                // several matches both return 0. For example Kind 10020 gives USER, and the row
                // whose TypeName is USER supplies the id.
                DataRow[] _drTableOfUSMObjectTypes = _dtTableOfUSMObjectTypes.Select(string.Format("[TypeName]='{0}'", sObjectType));
                if (1 != _drTableOfUSMObjectTypes.Length)
                {
                    return 0;
                }
                retVal = Convert.ToUInt64(_drTableOfUSMObjectTypes[0]["ObjectTypeId"]);
            }
            catch (Exception)
            {
                return 0;
            }
            return retVal;
        }

        /// <summary>
        /// Looks up a type id by name and takes the first match, unlike GetUSMType, which requires
        /// exactly one; no match or a failed conversion gives 0.
        /// </summary>
        private ulong GetUSMObjectTypeIdFromName(string _USMObjectType, DataTable _dt)
        {
            ulong retVal = 0;
            try
            {
                DataRow[] _rows = _dt.Select("[TypeName]='" + _USMObjectType + "'");
                if (_rows.Length > 0)
                {
                    retVal = Convert.ToUInt64(_rows[0]["ObjectTypeId"]);
                }
            }
            catch
            {
                retVal = 0;
            }

            return retVal;
        }

        /// <summary>
        /// Pushes one explicit permission down the flattened tree. At the given level it finds rows
        /// of the target type and permission code whose LevelPath begins with the parent's path,
        /// marks those still at a default or inherited state as inherited, and recurses one level
        /// deeper from each marked row. Rows with an explicit state (1 or 2) are neither changed
        /// nor descended through, and the descent continues only through rows of the target type on
        /// consecutive levels. Errors are logged and end only the current call.
        /// </summary>
        private void BrowseChildren(DataRow _drExplicitPermission,
                                    Dictionary<string, Dictionary<string, DataRow>> _dtRetBy_Level_PermissionCode_Type,
                                    ulong _targetObjectTypeId,
                                    int _level,
                                    string _parentPath)
        {
            try
            {
                // The value comes from the Denied column, so true means denied: it gives -3,
                // labelled inherited denied, and false gives -2, labelled inherited granted.
                bool granted = Convert.ToBoolean(_drExplicitPermission["Denied"]);
                string permission = _drExplicitPermission["Permission"].ToString();

                // The key is level, permission code and type id joined by underscores and
                // upper-cased, the same format as the index built in ListUserPermissions; for
                // example level 3, code READ and type 7 give 3_READ_7.
                string levelPermissionTypeRetKey = string.Format("{0}_{1}_{2}", _level, permission, _targetObjectTypeId).ToUpper();
                if (_dtRetBy_Level_PermissionCode_Type.ContainsKey(levelPermissionTypeRetKey))
                {
                    foreach (string _levelPath in _dtRetBy_Level_PermissionCode_Type[levelPermissionTypeRetKey].Keys)
                    {
                        // Prefix test on the LevelPath text, where paths are dash-separated ids
                        // from the context downward, such as 0-12-40 beneath 0-12.
                        if (_levelPath.StartsWith(_parentPath.ToUpper()))
                        {
                            DataRow _dataRow = _dtRetBy_Level_PermissionCode_Type[levelPermissionTypeRetKey][_levelPath];
                            if (Convert.ToInt32(_dataRow["PermState"]) < 0) // Inherited permission can be overridden by explicit permission
                            {
                                _dataRow["PermState"] = granted ? -3 : -2; // denied : granted
                                _dataRow["Role"] = _drExplicitPermission["RoleName"];
                                string levelPath = _dataRow["LevelPath"].ToString();
                                // The recursion passes the marked row's own path, so deeper
                                // matches must lie beneath that row.
                                this.BrowseChildren(_drExplicitPermission, _dtRetBy_Level_PermissionCode_Type, _targetObjectTypeId, _level + 1, levelPath);
                            }
                        }
                    }
                }
                // Thread.Sleep(0) gives up the rest of the thread's time slice to other ready
                // threads on each call.
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Error in BrowseChildren", ex);
            }
        }

        /// <summary>
        /// Builds a permission grid for one context. Each row is one object, permission code and
        /// object type, and starts denied by default (-1); explicit permissions then set 1 or 2,
        /// propagation sets -2 or -3, and a final pass turns states into status tokens.
        /// _dsTypesAndActions supplies object types in table 0 and actions per type in table 1;
        /// table 0 of _dsExplicitPermissions supplies ObjectType, OwnerType, OwnerId, Permission,
        /// Denied and RoleName. The result is a new DataSet with one table named Result, or null
        /// after any logged failure.
        /// </summary>
        public DataSet ListUserPermissions(string _contextName
                                           , string _language
                                           , DataSet _dsExplicitPermissions
                                           , DataSet _dsTypesAndActions)
        {
            VxLogger.Instance.LogDebug("Begin ListUserPermissions");
            // Collects timings for the three permission sections and writes them to the log after
            // the permission loop.
            VxPerformanceLogger perfLogger = new VxPerformanceLogger(this.GetType());
            DataSet retVal = null;
            DataSet dsSQLRetVal = null;
            DataSet _dsClassicReports = null;
            DataSet _dsAlias = null;
            string _sqlQuery = null;
            DataTable _dtRetVal = null;
            DataTable _dtRetReport = null;
            DataTable _dtRetValCTXROOT = null;
            ulong _kind_QReport_On_PCM = 0;
            DataTable _dtSQLRetVal = null;
            DataTable _dtTableOfTypesToActions = null;
            DataTable _dtTableOfUSMObjectTypes = null;
            DataTable _dtReports = null;
            DataTable _dtAlias = null;
            DataTable _dtReservedPg = null;
            // Indexes result rows by level, permission code and type, then by upper-cased
            // LevelPath; BrowseChildren uses it to find rows one level below a parent.
            Dictionary<string, Dictionary<string, DataRow>> _dtRetBy_Level_PermissionCode_Type = new Dictionary<string, Dictionary<string, DataRow>>();
            // Indexes result rows by type, object key and permission code so explicit permissions
            // can find their exact rows; a list is kept because several rows may share one key.
            Dictionary<string, List<DataRow>> _dtRetBy_Type_Key_PermissionCode = new Dictionary<string, List<DataRow>>();
            // Indexes all result rows by type id, so propagation can start from every row of a
            // permission's target type.
            Dictionary<ulong, List<DataRow>> _dtRetBy_Type = new Dictionary<ulong, List<DataRow>>();

            try
            {
                // Table 1 holds actions per type (ObjectTypeId, ActionCode, ActionLabel) and table
                // 0 holds object types (TypeName, ObjectTypeId, TypeLabel), as the code below
                // reads them.
                _dtTableOfTypesToActions = _dsTypesAndActions.Tables[1];
                _dtTableOfUSMObjectTypes = _dsTypesAndActions.Tables[0];

                // One batch drops any old temp table, then a recursive CTE starts at the Type 21
                // object named _contextName and adds all its descendants. LevelPath is 0 followed
                // by dash-separated k_Ids, Level is the depth, and ObjHierarchy joins names with
                // dots. The level-0 context row is deleted, and two result sets come back:
                // hierarchy rows ordered by LevelPath, and the distinct tblPages Kinds of those
                // objects. For example child 12 of the context gets 0-12 at level 1, and its child
                // 40 gets 0-12-40 at level 2.
                _sqlQuery = "BEGIN TRY DROP TABLE #tmpHierarchy; END TRY BEGIN CATCH END CATCH; "
                            + "CREATE TABLE #tmpHierarchy ([LevelPath] NVARCHAR(max),[Level] INT,"
                            + "[ObjHierarchy] NVARCHAR(max),[k_Id] INT PRIMARY KEY, [Type] INT, [Name] NVARCHAR(255),[ParentId] INT) ;"
                            + "WITH x ([LevelPath],[Level],[ObjHierarchy],[k_Id],[Type],[Name],[ParentId]) AS( "
                            + "SELECT CAST ('0' AS NVARCHAR(max)), 0,CAST ([Name] AS NVARCHAR(max)),[k_Id],"
                            + "[Type],[Name],0 "
                            + "FROM [tblObjects] WHERE [Type]=21 AND [Name]='" + EscapeSqlString(_contextName) + "' "
                            + "UNION ALL "
                            + "SELECT CAST (x.[LevelPath]+ '-' + CAST (e.[k_Id] AS NVARCHAR(500)) AS NVARCHAR(max)), "
                            + "CAST(x.[Level]+1 AS INT), "
                            + "CAST (x.[ObjHierarchy] + '.' + e.[Name] AS NVARCHAR(max)), "
                            + " e.[k_Id],e.[Type],e.[Name],e.[ParentId] FROM [tblObjects] e,x "
                            + "WHERE e.[ParentId] = x.[k_Id] ) "
                            + "INSERT INTO #tmpHierarchy SELECT * FROM [x] "

                            // Removing connection context object's self reference
                            + "DELETE FROM #tmpHierarchy WHERE [Level]=0 "

                            + "SELECT * FROM #tmpHierarchy ORDER BY [LevelPath] "
                            + "SELECT DISTINCT [k_Id],[Kind] FROM [tblPages] AS p "
                            + "WHERE EXISTS (SELECT * FROM #tmpHierarchy "
                            + "AS t WHERE t.[k_Id]=p.[k_Id]) ORDER BY [k_Id] "
                            + "DROP TABLE #tmpHierarchy;";

                dsSQLRetVal = dbClient.ExecuteQuery(_sqlQuery);

                VxLogger.Instance.LogDebug(string.Format("Done Query to retrieve {0} rows and {1} rows in _dsWorker tables 1 and 2 with query : {2} ", dsSQLRetVal.Tables[0].Rows.Count, dsSQLRetVal.Tables[1].Rows.Count, _sqlQuery));

                #region ManageDeletedReservedFolder
                // The reserved users folder, and every row whose LevelPath starts with its path,
                // is moved out of the hierarchy table into a copy with the same columns; those
                // rows get no permission rows but can still resolve aliases that point into them.
                _dtReservedPg = dsSQLRetVal.Tables[0].Clone();
                DataRow[] _drReserved = dsSQLRetVal.Tables[0].Select("[Name]='_Reserved_Torrira_Users_PG_1963_'");
                if (_drReserved.Length > 0)
                {
                    // Only the first row with that name is used as the root of the moved subtree.
                    _drReserved = dsSQLRetVal.Tables[0].Select("[LevelPath] LIKE '" + _drReserved[0]["LevelPath"]?.ToString() + "%'");
                    foreach (DataRow _drRowToMove in _drReserved)
                    {
                        _dtReservedPg.ImportRow(_drRowToMove); // Backuping reserved PG to restore it later it was modified by hierarchy plugins
                        _drRowToMove.Delete();
                    }
                    // AcceptChanges removes the deleted rows for good, so later Select calls and
                    // loops do not meet rows in Deleted state.
                    dsSQLRetVal.AcceptChanges();
                }
                #endregion

                _dtSQLRetVal = dsSQLRetVal.Tables[0];
                // The second result set holds only k_Id and Kind, which GetUSMType and the level-1
                // renaming read.
                _dtRetValCTXROOT = dsSQLRetVal.Tables[1];

                // Classic reports are loaded in full and later attached under their group object
                // when that group is in this context's hierarchy.
                _dsClassicReports = dbClient.ExecuteQuery("SELECT [ReportID],[GroupID],[ReportTitle] FROM [ReportsDefinition]");
                _dtReports = _dsClassicReports.Tables[0];

                _dsAlias = dbClient.ExecuteQuery("SELECT * FROM [tblAlias]");
                _dtAlias = _dsAlias.Tables[0];

                _dtRetVal = new DataTable();
                _dtRetVal.TableName = "Result";
                _dtRetVal.Columns.Add(new DataColumn("LevelPath", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("Level", typeof(System.Int32)));
                _dtRetVal.Columns.Add(new DataColumn("Key", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("ParentKey", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("USMType", typeof(System.UInt64)));
                _dtRetVal.Columns.Add(new DataColumn("TypeLabel", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("Name", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("PermissionCode", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("PermissionLabel", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("PermState", typeof(System.Int32)));
                _dtRetVal.Columns.Add(new DataColumn("PermStatus", typeof(System.String)));
                _dtRetVal.Columns.Add(new DataColumn("Role", typeof(System.String)));
                // With this five-column key, adding a second row with the same path, code, type,
                // role and key throws, which sends the whole method to its catch and returns null.
                _dtRetVal.PrimaryKey = new DataColumn[] { _dtRetVal.Columns["LevelPath"], _dtRetVal.Columns["PermissionCode"], _dtRetVal.Columns["USMType"], _dtRetVal.Columns["Role"], _dtRetVal.Columns["Key"] };

                retVal = new DataSet();

                //
                // Building an sql-like join for table _dtRetValCTXROOT and _dtTableOfUSMObjectTypes joining on the USMType field.
                // Note that its a cross join because we don't really have a unique object to do an inner join with.
                //
                foreach (DataRow _row in _dtSQLRetVal.Rows)
                {
                    DataRow[] _kinds = null;
                    ulong _USMType = 0;
                    // A detached row with the hierarchy columns, used as a scratch record of the
                    // effective object; it is never added to any table.
                    DataRow _dataRow = _dtSQLRetVal.NewRow();
                    string _sInfo = _row["Name"].ToString();
                    int iType = Convert.ToInt32(_row["Type"]);

                    #region alias handling
                    // Type 3 rows are aliases. The alias keeps its own k_Id, ObjHierarchy and
                    // ParentId, but takes LevelPath, Level, Type and Name from its target, found
                    // first in the context hierarchy and then among the moved reserved rows.
                    // Aliases with no tblAlias entry, or whose target is not found, are skipped.
                    if (3 == iType)
                    {
                        DataRow[] _driAlias = _dtAlias.Select("[k_Id]=" + _row["k_Id"]?.ToString());
                        if (0 == _driAlias.Length)
                        {
                            continue;
                        }
                        _kinds = _dtSQLRetVal.Select("[k_Id]=" + _driAlias[0]["Alias_Id"]?.ToString());
                        if (0 == _kinds.Length)
                        {
                            _kinds = _dtReservedPg.Select("[k_Id]=" + _driAlias[0]["Alias_Id"]?.ToString());
                        }
                        if (0 == _kinds.Length) // Alias of a deleted context : should never happen but happened illegaly
                        {
                            continue;
                        }
                        _dataRow["LevelPath"] = _kinds[0]["LevelPath"];
                        _dataRow["Level"] = _kinds[0]["Level"];
                        _dataRow["ObjHierarchy"] = _row["ObjHierarchy"];
                        _dataRow["k_Id"] = _row["k_Id"];
                        _dataRow["Type"] = _kinds[0]["Type"];
                        _dataRow["Name"] = _kinds[0]["Name"];
                        _dataRow["ParentId"] = _row["ParentId"];
                    }
                    else
                    {
                        _dataRow["LevelPath"] = _row["LevelPath"];
                        _dataRow["Level"] = _row["Level"];
                        _dataRow["ObjHierarchy"] = _row["ObjHierarchy"];
                        _dataRow["k_Id"] = _row["k_Id"];
                        _dataRow["Type"] = _row["Type"];
                        _dataRow["Name"] = _row["Name"];
                        _dataRow["ParentId"] = _row["ParentId"];
                    }

                    #endregion

                    // quering midlvl nodes
                    iType = Convert.ToInt32(_dataRow["Type"]);
                    // The Kind lookup uses the scratch row's k_Id, which for an alias is the
                    // alias's own id, while the type comes from the target.
                    _kinds = _dtRetValCTXROOT.Select("[k_Id]=" + _dataRow["k_Id"]?.ToString());

                    if (0 < _kinds.Length)
                    {
                        _USMType = GetUSMType(_kinds, iType, _dtTableOfUSMObjectTypes);
                    }
                    else
                    {
                        _USMType = GetUSMType(null, iType, _dtTableOfUSMObjectTypes);
                    }
                    // Objects whose type cannot be derived get no rows, so they never appear in
                    // the grid.
                    if (0 != _USMType)
                    {
                        DataRow[] _drTableOfTypesToActions = null;
                        DataRow[] _drTableOfUSMObjectTypes = null;
                        _drTableOfTypesToActions = _dtTableOfTypesToActions.Select("[ObjectTypeId]=" + _USMType.ToString());
                        _drTableOfUSMObjectTypes = _dtTableOfUSMObjectTypes.Select(string.Format("[ObjectTypeId]={0}", _USMType));
                        // Top-level folders are renamed by Kind to resource tokens such as
                        // ##Global_Projects##; a Kind not listed keeps the database name.
                        if (1 == Convert.ToInt32(_dataRow["Level"]))
                        {
                            DataRow[] _kind = _dtRetValCTXROOT.Select("[k_Id]=" + _dataRow["k_Id"]?.ToString());
                            if (0 < _kind.Length)
                            {
                                switch (Convert.ToUInt32(_kind[0]["Kind"]))
                                {
                                    case 11001:
                                        _sInfo = "##Global_Projects##";
                                        break;
                                    case 11002:
                                        _sInfo = "##Global_Users##";
                                        break;
                                    case 11003:
                                        _sInfo = "##Global_WebStores##";
                                        break;
                                    case 11004:
                                        _sInfo = "##Global_WorkStations##";
                                        break;
                                    case 11005:
                                        _sInfo = "##Global_Questionnaires##";
                                        break;
                                    case 11007:
                                        _sInfo = "##Global_Reports##";
                                        break;
                                    case 11010:
                                        _sInfo = "##Global_Settings##";
                                        break;
                                }
                            }
                        }
                        // Three second-level folders are recognised by name, ignoring case, and
                        // also turned into tokens.
                        if (2 == Convert.ToInt32(_dataRow["Level"]))
                        {
                            if (0 == string.Compare("Global Schedules", _sInfo, true))
                            {
                                _sInfo = "##Global_GlobalSchedules##";
                            }
                            else if (0 == string.Compare("Phone Templates", _sInfo, true))
                            {
                                _sInfo = "##Global_PhoneTemplates##";
                            }
                            else if (0 == string.Compare("System Projects", _sInfo, true))
                            {
                                _sInfo = "##Global_SystemProjects##";
                            }
                        }
                        // A name that begins with ## is treated as a resource token; the text up
                        // to the next ## is the key. The language code is padded with 00 when
                        // shorter than four characters, so en becomes en00, and the first
                        // LinguisticResources match replaces the name, else the token stays. A
                        // name starting with ## but lacking a closing pair makes IndexOf return -1
                        // and Substring throw, failing the whole call.
                        if (0 == _sInfo.IndexOf("##"))
                        {
                            int iEnd = _sInfo.IndexOf("##", 2);
                            var sKey = _sInfo.Substring(2, iEnd - 2);
                            string sLanguage = _language;
                            if (sLanguage.Length < 4)
                            {
                                sLanguage += "00";
                            }
                            DataSet ds = dbClient.ExecuteQuery(string.Format("SELECT * FROM [LinguisticResources] WHERE [LanguageId]='{0}' AND [ResourceName]='{1}'", EscapeSqlString(sLanguage), EscapeSqlString(sKey)));
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                _sInfo = ds.Tables[0].Rows[0]["ResourceValue"].ToString();
                            }
                        }
                        // One result row per action defined for the type. Position, key and name
                        // come from the original row, so an alias appears at its own LevelPath,
                        // key and name while carrying its target's type.
                        foreach (DataRow _drTmpActions in _drTableOfTypesToActions)
                        {
                            DataRow _drTmpRetVal = _dtRetVal.NewRow();
                            _drTmpRetVal["LevelPath"] = _row["LevelPath"];
                            _drTmpRetVal["Level"] = _row["Level"];
                            _drTmpRetVal["Key"] = _row["k_Id"];
                            _drTmpRetVal["ParentKey"] = _dataRow["ParentId"];
                            _drTmpRetVal["USMType"] = _USMType;
                            if (1 == _drTableOfUSMObjectTypes.Length)
                            {
                                _drTmpRetVal["TypeLabel"] = "##" + _drTableOfUSMObjectTypes[0]["TypeLabel"]?.ToString() + "##";
                            }
                            else
                            {
                                _drTmpRetVal["TypeLabel"] = string.Empty;
                            }
                            _drTmpRetVal["Name"] = _sInfo;
                            _drTmpRetVal["PermissionCode"] = _drTmpActions["ActionCode"];
                            // The $UNLOCK action, compared ignoring case, gets a fixed label
                            // token; other actions wrap their label in ## or leave it empty.
                            if (0 == string.Compare(_drTmpActions["ActionCode"].ToString(), "$UNLOCK", true))
                            {
                                _drTmpRetVal["PermissionLabel"] = "##USM_UnlockLabel##";
                            }
                            else if (0 < _drTmpActions["ActionLabel"].ToString().Length)
                            {
                                _drTmpRetVal["PermissionLabel"] = "##" + _drTmpActions["ActionLabel"]?.ToString() + "##";
                            }
                            else
                            {
                                _drTmpRetVal["PermissionLabel"] = string.Empty;
                            }
                            // Every row starts at -1, denied by default; later passes overwrite
                            // only negative states.
                            _drTmpRetVal["PermState"] = -1;
                            _drTmpRetVal["PermStatus"] = string.Empty;
                            _drTmpRetVal["Role"] = string.Empty;
                            _dtRetVal.Rows.Add(_drTmpRetVal);
                        }
                    }
                }
                // Classic reports are listed only if the type table has a REPORT entry, and its id
                // becomes the type of every report row.
                DataRow[] _drReportType = _dtTableOfUSMObjectTypes.Select("[TypeName]='REPORT'");
                if (0 < _drReportType.Length)
                {
                    _kind_QReport_On_PCM = Convert.ToUInt64(_drReportType[0]["ObjectTypeId"]);
                }

                if (0 < _kind_QReport_On_PCM)
                {
                    foreach (DataRow _drRow in _dtReports.Rows)
                    {
                        DataRow[] _drtGroup = null;
                        string _ParentLevelPath = string.Empty;
                        int _nGroupLevel = -1;
                        // Reports whose group is not in this context's hierarchy are skipped; the
                        // others sit one level below their group, with LevelPath extended by the
                        // report id. For example report 8 in group 40 at path 0-12-40 gets
                        // 0-12-40-8 at level 3.
                        _drtGroup = _dtSQLRetVal.Select("[k_Id]=" + _drRow["GroupID"]?.ToString());
                        if (0 < _drtGroup.Length)
                        {
                            _nGroupLevel = Convert.ToInt32(_drtGroup[0]["Level"]);
                            _ParentLevelPath = _drtGroup[0]["LevelPath"].ToString();
                            DataRow[] _driActions = _dtTableOfTypesToActions.Select("[ObjectTypeId]=" + _kind_QReport_On_PCM.ToString());
                            DataRow[] _drTableOfUSMObjectTypes = _dtTableOfUSMObjectTypes.Select(string.Format("[ObjectTypeId]={0}", _kind_QReport_On_PCM));
                            foreach (DataRow _drTmpActions in _driActions)
                            {
                                DataRow _dataRow = _dtRetVal.NewRow();
                                _dataRow["LevelPath"] = _ParentLevelPath + "-" + _drRow["ReportID"]?.ToString();
                                _dataRow["Level"] = _nGroupLevel + 1;
                                _dataRow["Key"] = _drRow["ReportID"];
                                _dataRow["ParentKey"] = _drRow["GroupID"];
                                _dataRow["USMType"] = _kind_QReport_On_PCM;
                                if (1 == _drTableOfUSMObjectTypes.Length)
                                {
                                    _dataRow["TypeLabel"] = "##" + _drTableOfUSMObjectTypes[0]["TypeLabel"]?.ToString() + "##";
                                }
                                else
                                {
                                    _dataRow["TypeLabel"] = string.Empty;
                                }
                                _dataRow["Name"] = _drRow["ReportTitle"];
                                _dataRow["PermissionCode"] = _drTmpActions["ActionCode"];
                                if (0 == string.Compare(_drTmpActions["ActionCode"].ToString(), "$UNLOCK", true))
                                {
                                    _dataRow["PermissionLabel"] = "##USM_UnlockLabel##";
                                }
                                else if (0 < _drTmpActions["ActionLabel"].ToString().Length)
                                {
                                    _dataRow["PermissionLabel"] = "##" + _drTmpActions["ActionLabel"]?.ToString() + "##";
                                }
                                else
                                {
                                    _dataRow["PermissionLabel"] = string.Empty;
                                }
                                _dataRow["PermState"] = -1;
                                _dataRow["PermStatus"] = string.Empty;
                                _dataRow["Role"] = string.Empty;
                                _dtRetVal.Rows.Add(_dataRow);
                            }
                        }
                    }
                }

                // The second pass indexes every result row three ways. A row whose LevelPath is
                // already indexed under the same level, code and type is logged and left out of
                // that index only.
                foreach (DataRow _drSecondPass in _dtRetVal.Rows)
                {
                    string _levelPermissionTypeRetKey = string.Format("{0}_{1}_{2}", _drSecondPass["Level"], _drSecondPass["PermissionCode"], _drSecondPass["USMType"]).ToUpper();

                    if (!_dtRetBy_Level_PermissionCode_Type.ContainsKey(_levelPermissionTypeRetKey))
                    {
                        _dtRetBy_Level_PermissionCode_Type.Add(_levelPermissionTypeRetKey, new Dictionary<string, DataRow>());
                    }
                    if (!_dtRetBy_Level_PermissionCode_Type[_levelPermissionTypeRetKey].ContainsKey(_drSecondPass["LevelPath"].ToString()))
                    {
                        _dtRetBy_Level_PermissionCode_Type[_levelPermissionTypeRetKey].Add(_drSecondPass["LevelPath"].ToString().ToUpper(), _drSecondPass);
                    }
                    else
                    {
                        VxLogger.Instance.LogMessage(string.Format("{0} already exists for {1}", _drSecondPass["LevelPath"].ToString(), _levelPermissionTypeRetKey));
                    }


                    _levelPermissionTypeRetKey = string.Format("{0}_{1}_{2}", _drSecondPass["USMType"], _drSecondPass["Key"], _drSecondPass["PermissionCode"]).ToUpper();

                    if (!_dtRetBy_Type_Key_PermissionCode.ContainsKey(_levelPermissionTypeRetKey))
                    {
                        _dtRetBy_Type_Key_PermissionCode.Add(_levelPermissionTypeRetKey, new List<DataRow>());
                    }
                    _dtRetBy_Type_Key_PermissionCode[_levelPermissionTypeRetKey].Add(_drSecondPass);

                    // The USMType column is typed UInt64, so the unboxing cast to ulong matches
                    // the stored value.
                    if (!_dtRetBy_Type.ContainsKey((ulong)_drSecondPass["USMType"]))
                    {
                        _dtRetBy_Type.Add((ulong)_drSecondPass["USMType"], new List<DataRow>());
                    }
                    _dtRetBy_Type[(ulong)_drSecondPass["USMType"]].Add(_drSecondPass);
                }

                // Explicit permissions are applied in table order; a later one can overwrite
                // inherited states set by an earlier one but never an explicit state.
                foreach (DataRow _drExplicitPermission in _dsExplicitPermissions.Tables[0].Rows)
                {
                    ulong _targetObjectTypeId = this.GetUSMObjectTypeIdFromName(_drExplicitPermission["ObjectType"].ToString(), _dtTableOfUSMObjectTypes);
                    // Matching object and owner types mean the permission is set on the object
                    // itself. Rows with that type, OwnerId as key and the permission code get
                    // state 2 when Denied is true and 1 otherwise, but only while their state is
                    // still negative.
                    if (0 == string.Compare(_drExplicitPermission["ObjectType"].ToString(), _drExplicitPermission["OwnerType"].ToString(), true))
                    {
                        perfLogger.SetStartTime();
                        string _retObjKey = string.Format("{0}_{1}_{2}", _targetObjectTypeId, _drExplicitPermission["OwnerId"], _drExplicitPermission["Permission"]).ToUpper();
                        if (_dtRetBy_Type_Key_PermissionCode.ContainsKey(_retObjKey))
                        {
                            DataRow[] _dataRows = _dtRetBy_Type_Key_PermissionCode[_retObjKey].ToArray();
                            for (int i = 0; i < _dataRows.Length; i++)
                            {
                                if (Convert.ToInt32(_dataRows[i]["PermState"]) < 0) // Override eventual inherited permission
                                {
                                    bool granted = Convert.ToBoolean(_drExplicitPermission["Denied"]);
                                    _dataRows[i]["PermState"] = granted ? 2 : 1; // denied : granted
                                    _dataRows[i]["Role"] = _drExplicitPermission["RoleName"];
                                }
                            }

                            perfLogger.CumulateTime("ListUserPermissions_SECTION1");
                        }
                        else // Out of context permission
                        {
                            // A permission whose object has no rows in this context is copied into
                            // a clone of the permissions table for the out-of-context pass below.
                            if (_dtRetReport == null)
                            {
                                _dtRetReport = _drExplicitPermission.Table.Clone();
                            }
                            DataRow _newRow = _dtRetReport.NewRow();
                            for (int i = 0; i < _drExplicitPermission.Table.Columns.Count; i++)
                            {
                                string _fieldName = _drExplicitPermission.Table.Columns[i].ColumnName;
                                _newRow[_fieldName] = _drExplicitPermission[_fieldName];
                            }
                            _dtRetReport.Rows.Add(_newRow);
                        }

                        perfLogger.SetStartTime();
                        // Propagation then starts from every row of the target type, not only the
                        // matched ones, and descends from one level below each of them.
                        if (_dtRetBy_Type.ContainsKey(_targetObjectTypeId))
                        {
                            DataRow[] _dataRows = _dtRetBy_Type[_targetObjectTypeId].ToArray();
                            for (int i = 0; i < _dataRows.Length; i++)
                            {
                                int level = Convert.ToInt32(_dataRows[i]["Level"]);
                                string levelPath = _dataRows[i]["LevelPath"].ToString();
                                this.BrowseChildren(_drExplicitPermission, _dtRetBy_Level_PermissionCode_Type, _targetObjectTypeId, level + 1, levelPath);
                            }
                            perfLogger.CumulateTime("ListUserPermissions_SECTION2");
                        }
                    }
                    else // Owner type CONTEXT
                    {
                        // Otherwise the owner is a container. Its rows are found through their
                        // $UNLOCK action, and the permission flows from one level below each of
                        // them into rows of the target object type.
                        ulong _ownerObjectTypeId = this.GetUSMObjectTypeIdFromName(_drExplicitPermission["OwnerType"].ToString(), _dtTableOfUSMObjectTypes);
                        perfLogger.SetStartTime();
                        string _retObjKey = string.Format("{0}_{1}_{2}", _ownerObjectTypeId, _drExplicitPermission["OwnerId"], "$UNLOCK").ToUpper();
                        if (_dtRetBy_Type_Key_PermissionCode.ContainsKey(_retObjKey))
                        {
                            DataRow[] _dataRows = _dtRetBy_Type_Key_PermissionCode[_retObjKey].ToArray();
                            for (int i = 0; i < _dataRows.Length; i++)
                            {
                                int level = Convert.ToInt32(_dataRows[i]["Level"]);
                                string levelPath = _dataRows[i]["LevelPath"].ToString();
                                this.BrowseChildren(_drExplicitPermission, _dtRetBy_Level_PermissionCode_Type, _targetObjectTypeId, level + 1, levelPath);
                            }
                            perfLogger.CumulateTime("ListUserPermissions_SECTION3");
                        }
                    }
                }
                perfLogger.PrintCountersToLog();
                perfLogger.Dispose();
                perfLogger = null;

                //
                // Manage wrongly associated rights in 7.5 (ex : object Test for WEB XPRESS pointing to 7.5 CONTEXT
                // Cleaning here will reduce data to memcpy in the dtRetvalex table later
                //
                if (_dtRetReport != null)
                {
                    foreach (DataRow _row in _dtRetReport.Rows)
                    {
                        string _ownerType = _row["ObjectType"].ToString();
                        if (string.Compare(_ownerType, "CONTEXT_CTNR", StringComparison.CurrentCulture) == 0)
                        {
                            continue;  // This rule was invented to secure WebXpress wrongly granted permissions
                        }

                        // Each remaining out-of-context permission becomes one row at level 0 with
                        // LevelPath -, but only if the owner type defines that action exactly
                        // once; its state is explicit, 2 when Denied and 1 otherwise.
                        bool bDenied = Convert.ToBoolean(_row["Denied"]);
                        ulong _ownerTypeId = this.GetUSMObjectTypeIdFromName(_row["OwnerType"].ToString(), _dtTableOfUSMObjectTypes);
                        DataRow[] _drTableOfUSMObjectTypes = _dtTableOfUSMObjectTypes.Select(string.Format("[ObjectTypeId]={0}", _ownerTypeId));

                        DataRow[] _drValidateAction = _dtTableOfTypesToActions.Select(string.Format("[ObjectTypeId]={0} AND [ActionCode]='{1}'", _ownerTypeId, _row["Permission"]));

                        if (1 == _drValidateAction.Length)
                        {
                            DataRow _dataRow = _dtRetVal.NewRow();
                            _dataRow["LevelPath"] = "-";
                            _dataRow["Level"] = 0;
                            _dataRow["Key"] = _row["OwnerId"];
                            _dataRow["ParentKey"] = string.Empty;
                            _dataRow["USMType"] = _ownerTypeId;
                            if (1 == _drTableOfUSMObjectTypes.Length)
                            {
                                _dataRow["TypeLabel"] = "##" + _drTableOfUSMObjectTypes[0]["TypeLabel"]?.ToString() + "##";
                            }
                            else
                            {
                                _dataRow["TypeLabel"] = string.Empty;
                            }
                            // A CONTEXT owner row is named after the requested context and given
                            // an empty LevelPath, while other owners get no name; the comparison
                            // is case-sensitive.
                            if (0 == string.Compare(_ownerType, "CONTEXT", StringComparison.CurrentCulture))
                            {
                                _dataRow["Name"] = _contextName;
                                _dataRow["LevelPath"] = "";
                            }
                            else
                            {
                                _dataRow["Name"] = string.Empty;
                            }
                            _dataRow["PermissionCode"] = _row["Permission"];
                            if (0 == string.Compare(_row["Permission"].ToString(), "$UNLOCK", true))
                            {
                                _dataRow["PermissionLabel"] = "##USM_UnlockLabel##";
                            }
                            else if (0 < _drValidateAction[0]["ActionLabel"].ToString().Length)
                            {
                                _dataRow["PermissionLabel"] = "##" + _drValidateAction[0]["ActionLabel"]?.ToString() + "##";
                            }
                            else
                            {
                                _dataRow["PermissionLabel"] = string.Empty;
                            }
                            _dataRow["PermState"] = bDenied ? 2 : 1;
                            _dataRow["Role"] = _row["RoleName"];
                            _dtRetVal.Rows.Add(_dataRow);
                        }
                    }
                }

                // Final labelling: states -3, -2, -1, 1 and 2 map to the five status tokens, and
                // any other value keeps an empty status.
                foreach (DataRow _row in _dtRetVal.Rows)
                {
                    _row.BeginEdit();
                    switch (Convert.ToInt32(_row["PermState"]))
                    {
                        case -3:
                            _row["PermStatus"] = "##USM_DeniedInherited##";
                            break;
                        case -2:
                            _row["PermStatus"] = "##USM_GrantedInherited##";
                            break;
                        case -1:
                            _row["PermStatus"] = "##USM_DeniedByDefault##";
                            break;
                        case 1:
                            _row["PermStatus"] = "##USM_ExplicitGranted##";
                            break;
                        case 2:
                            _row["PermStatus"] = "##USM_ExplicitDenied##";
                            break;
                    }
                    _row.EndEdit();
                }
                // AcceptChanges marks every row unchanged so consumers receive the table without
                // pending edits.
                _dtRetVal.AcceptChanges();
                retVal.Tables.Add(_dtRetVal);
                retVal.AcceptChanges();
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("ListUserPermissions", ex);
                retVal = null;
                return retVal;
            }
            finally
            {
                // Source datasets are released here on success and failure alike; result rows were
                // created with NewRow on the result table, so the result does not hold these rows.
                if (dsSQLRetVal != null)
                {
                    dsSQLRetVal.Clear();
                    dsSQLRetVal.Dispose();
                    dsSQLRetVal = null;
                }
                if (_dsClassicReports != null)
                {
                    _dsClassicReports.Clear();
                    _dsClassicReports.Dispose();
                    _dsClassicReports = null;
                }
                if (_dsAlias != null)
                {
                    _dsAlias.Clear();
                    _dsAlias.Dispose();
                    _dsAlias = null;
                }
                // Clearing the indexes drops their references to result rows; the rows themselves
                // remain in the returned table.
                _dtRetBy_Level_PermissionCode_Type.Clear();
                _dtRetBy_Type_Key_PermissionCode.Clear();
                _dtRetBy_Type.Clear();
            }

            VxLogger.Instance.LogDebug("End ListUserPermissions");
            return retVal;
        }
        #endregion

    }
}
