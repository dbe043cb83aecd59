/*
 * Static entry points for browsing a product's object hierarchy and reading its permissions. Each
 * hierarchy method builds a fresh CCHierarchy from the UsmDB and ReportingDB connection strings
 * read from ConfigService and returns that object's result, so no state is kept between calls.
 * GetPermissionsAndObjects instead gets a database client from DataAccess, runs one stored
 * procedure and releases the client before returning. When that database work fails, the caller
 * gets null rather than an exception.
 */
using System;
using System.Text;
using Torrira.USM.ApplicationHierarchy;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Torrira.USMCC.Bridge;
using Torrira.Common.Logging;
using System.Security;
using Torrira.USM.LDAP;
using Torrira.Service;
using Torrira.Common.DataAccessLayer;

namespace Torrira.USM.Business
{
    public class USMHierarchy
    {
        public static USM_TreeNode[] GetChildren(string _product, string _rootObjectTypeName, string _rootObjectTypeKey, int _depth)
        {
            // A new CCHierarchy is built on every call, with null as its third constructor
            // argument, and the root type name, key and depth are passed to it unchanged.
            CCHierarchy _torriraObj = new CCHierarchy(ConfigService.Instance.GetString("UsmDB"), ConfigService.Instance.GetString("ReportingDB"), null);
            return _torriraObj.GetChildren(_rootObjectTypeName, _rootObjectTypeKey, _depth);
        }


        /// <summary>
        /// Overload that takes a session hashtable; the call below is identical to the one in the
        /// four-argument overload, so both return the same nodes for the same inputs.
        /// </summary>
        public static USM_TreeNode[] GetChildren(string _product, string _rootObjectTypeName, string _rootObjectTypeKey, int _depth, Hashtable _sessionParams)
        {
            CCHierarchy _torriraObj = new CCHierarchy(ConfigService.Instance.GetString("UsmDB"), ConfigService.Instance.GetString("ReportingDB"), null);
            return _torriraObj.GetChildren(_rootObjectTypeName, _rootObjectTypeKey, _depth);
        }
        /// <summary>
        /// Convenience overload that forwards to the four-argument version with a null session
        /// table.
        /// </summary>
        public static USM_TreeNode[] GetUpperHierarchy(string _product, string _childObjectTypeName, string _childObjectTypeKey)
        {
            return GetUpperHierarchy(_product, _childObjectTypeName, _childObjectTypeKey, null);
        }


        public static USM_TreeNode[] GetUpperHierarchy(string _product, string _childObjectTypeName, string _childObjectTypeKey, Hashtable _sessionParams)
        {
            CCHierarchy _torriraObj = new CCHierarchy(ConfigService.Instance.GetString("UsmDB"), ConfigService.Instance.GetString("ReportingDB"), null);
            return _torriraObj.GetUpperHierarchy(_childObjectTypeName, _childObjectTypeKey, null);
        }

        /// <summary>
        /// Returns the DataSet produced by the USM_GetPermissionsAndObjects procedure for one
        /// product, or null if no client could be created or the call threw.
        /// </summary>
        public static DataSet GetPermissionsAndObjects(string _product)
        {
            DataSet dsResult = null;
            VxDbClient _client = null;

            try
            {
                // If no client is returned, no procedure runs and dsResult stays null.
                _client = DataAccess.CreateDbClient();
                if (_client != null)
                {
                    // The product name is bound as the @ProductName parameter instead of being
                    // placed in the command text.
                    VxDbParameter _productNameParam = new VxDbParameter(VxDbType.Sql, "@ProductName", _product);
                    dsResult = _client.ExecuteStoredProc("[USM_GetPermissionsAndObjects]", new VxDbParameter[] { _productNameParam });
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the exception is not rethrown, so the
                // caller sees a null result.
                VxLogger.Instance.LogError("Could not get permissions and objects: " + ex.Message);

                if (dsResult != null)
                {
                    dsResult.Clear();
                    dsResult.Dispose();
                    dsResult = null;
                }
            }
            finally
            {
                // The finally block closes the connection and disposes the client on both success
                // and failure, and is skipped when no client was created.
                if (_client != null)
                {
                    _client.CloseConnection();
                    _client.Dispose();
                    _client = null;
                }
            }
            return dsResult;
        }

        public static USM_TreeNode[] GetChildrenObjectTypes(string _product, string _rootObjectTypeName)
        {
            CCHierarchy _torriraObj = new CCHierarchy(ConfigService.Instance.GetString("UsmDB"), ConfigService.Instance.GetString("ReportingDB"), null);
            return _torriraObj.GetChildrenObjectTypes(_rootObjectTypeName);
        }

        public static DataSet ListUserPermissions(string _product, string _contextName, string _language, DataSet _dsExplicitPermissions, DataSet _dsTypesAndActions)
        {
            // Pass-through: the explicit-permission and type/action DataSets are handed to
            // CCHierarchy along with the context name and language.
            CCHierarchy _torriraObj = new CCHierarchy(ConfigService.Instance.GetString("UsmDB"), ConfigService.Instance.GetString("ReportingDB"), null);
            return _torriraObj.ListUserPermissions(_contextName, _language, _dsExplicitPermissions, _dsTypesAndActions);
        }
    }
}
