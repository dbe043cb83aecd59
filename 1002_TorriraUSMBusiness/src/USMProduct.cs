/*
 * Reads product registration data: the list of registered products, one product by name, an object
 * type's actions and numeric id, and the object types belonging to a product id. Each method
 * follows the same pattern: get a client from DataAccess, run one query or stored procedure, log
 * any exception through VxLogger instead of throwing it, and close and dispose the client in a
 * finally block. Failures therefore show up as a null DataSet or, for GetObjectTypeId, as zero, so
 * callers must check for those values.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Torrira.USMCC.Bridge;
using Torrira.Common.Logging;

using Torrira.Common.DataAccessLayer;

namespace Torrira.USM.Business
{
    #region USMProduct
    public class USMProduct : USMBusinessBase
    {
        /// <summary>
        /// Returns every column of every USM_Product row, sorted by ProductName, or null if no
        /// client was created or the query threw.
        /// </summary>
        public static DataSet GetRegisteredProducts()
        {
            DataSet dsResult = null;
            VxDbClient _client = null;
            
            try
            {
                _client = DataAccess.CreateDbClient();

                if (_client != null)
                {
                    dsResult = _client.ExecuteQuery("SELECT * FROM [USM_Product] ORDER BY [ProductName]");
                }
            }
            catch (Exception ex)
            {
                if (dsResult != null)
                {
                    dsResult.Clear();
                    dsResult.Dispose();
                    dsResult = null;
                }
                VxLogger.Instance.LogError("Could not get registered products: " + ex.Message);
            }
            finally
            {
                if (_client != null)
                {
                    _client.CloseConnection();
                    _client.Dispose();
                    _client = null;
                }
            }
            return dsResult;
        }

        /// <summary>
        /// Looks up one product by exact name; the result is null on failure and may hold zero rows
        /// when no product matches.
        /// </summary>
        public static DataSet GetProduct(string _productName)
        {
            DataSet dsResult = null;
            VxDbClient _client = null;

            try
            {
                _client = DataAccess.CreateDbClient();

                if (_client != null)
                {
                    // Single quotes are doubled so the name can sit inside a SQL string literal:
                    // Lab's Tool becomes Lab''s Tool, giving WHERE [ProductName]='Lab''s Tool'. A
                    // null name becomes the empty string, so the query then matches
                    // ProductName=''.
                    string _safeProductName = (_productName ?? string.Empty).Replace("'", "''");
                    dsResult = _client.ExecuteQuery(string.Format("SELECT * FROM [USM_Product] WHERE [ProductName]='{0}'", 
                        _safeProductName));
                }
            }
            catch (Exception ex)
            {
                if (dsResult != null)
                {
                    dsResult.Clear();
                    dsResult.Dispose();
                    dsResult = null;
                }
                // The log message shows the name as the caller passed it, not the escaped form.
                VxLogger.Instance.LogError(string.Format("Could not get product {0}: {1}", _productName, ex.Message));
            }
            finally
            {
                if (_client != null)
                {
                    _client.CloseConnection();
                    _client.Dispose();
                    _client = null;
                }
            }
            return dsResult;
        }

        /// <summary>
        /// Returns the actions defined for one object type of one product, as produced by the
        /// USM_GetActionsForType procedure.
        /// </summary>
        public static DataSet GetActionsForType(string _productName, string _objectTypeName)
        {
            DataSet dsResult = null;
            VxDbClient _client = null;

            try
            {
                _client = DataAccess.CreateDbClient();
                if (_client != null)
                {
                    VxDbParameter _productNameParam = new VxDbParameter(VxDbType.Sql, "@ProductName", _productName);
                    VxDbParameter _objectTypeNameParam = new VxDbParameter(VxDbType.Sql, "@TypeName", _objectTypeName);
                    // Both names are bound as parameters, @ProductName and @TypeName, so no
                    // escaping is needed here.
                    dsResult = _client.ExecuteStoredProc("[USM_GetActionsForType]", new VxDbParameter[] { _productNameParam, _objectTypeNameParam });
                }
            }
            catch (Exception ex)
            {
                // Product and type are joined with a comma in the message, for example
                // Sales,Order.
                VxLogger.Instance.LogError(string.Format("Could not get all actions with for type  {0}: {1}", _productName + "," + _objectTypeName, ex.Message));

                if (dsResult != null)
                {
                    dsResult.Clear();
                    dsResult.Dispose();
                    dsResult = null;
                }
            }
            finally
            {
                if (_client != null)
                {
                    _client.CloseConnection();
                    _client.Dispose();
                    _client = null;
                }
            }
            return dsResult;
        }

        /// <summary>
        /// Returns the numeric id of an object type, or 0 when no client was created, the call
        /// threw, or the procedure returned no value.
        /// </summary>
        public static ulong GetObjectTypeId(string _productName, string _objectTypeName)
        {
            object result = null;
            VxDbClient _client = null;

            try
            {
                _client = DataAccess.CreateDbClient();
                if (_client != null)
                {
                    // The exec text names the two parameters, and RetrieveScalar binds the values
                    // supplied in the array to them.
                    result = _client.RetrieveScalar("exec USM_GetObjectTypeId @ProductName,@TypeName", new VxDbParameter[] {
                            new VxDbParameter(VxDbType.Sql, "@ProductName", _productName), 
                            new VxDbParameter(VxDbType.Sql, "@TypeName", _objectTypeName) 
                        });
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("Could not get id for type  {0}: {1}", _productName + "," + _objectTypeName, ex.Message));
            }
            finally
            {
                if (_client != null)
                {
                    _client.CloseConnection();
                    _client.Dispose();
                    _client = null;
                }
            }

            if (result == null)
            {
                return 0;
            }

            // The scalar is converted to an unsigned 64-bit value; for example, an int 42 from the
            // database becomes 42UL.
            return Convert.ToUInt64(result);
        }

        /// <summary>
        /// Lists the id, name and label of every object type registered under the given product id.
        /// </summary>
        public static DataSet GetObjectTypesForProduct(ulong _prodID)
        {
            DataSet dsResult = null;
            VxDbClient _client = null;

            try
            {
                _client = DataAccess.CreateDbClient();

                if (_client != null)
                {
                    // The id is appended straight into the SQL text; a ulong formats as digits
                    // only, so 7 yields WHERE [ProdId]=7.
                    dsResult = _client.ExecuteQuery("SELECT [ObjectTypeId],[TypeName],[TypeLabel] FROM [USM_ObjectType] WHERE [ProdId]=" + _prodID.ToString());
                }
            }
            catch (Exception ex)
            {
                if (dsResult != null)
                {
                    dsResult.Clear();
                    dsResult.Dispose();
                    dsResult = null;
                }
                VxLogger.Instance.LogError("Could not get object types for product: " + ex.Message);
            }
            finally
            {
                // The client is released here whether or not the query succeeded, so a failed
                // query does not leave its connection open.
                if (_client != null)
                {
                    _client.CloseConnection();
                    _client.Dispose();
                    _client = null;
                }
            }
            return dsResult;
        }
    }
    #endregion
}
