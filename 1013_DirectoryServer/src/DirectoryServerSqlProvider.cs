/*
 * Reads directory item data directly from the SQL tables tblObjects, tblPages, tblAlias and
 * tblAgents, using a system database client that each method obtains from the
 * DirectoryServerClient passed in. Most getters follow the same pattern: look up the cache, and on
 * a miss create a client, run one query, convert the result, store it in the cache and dispose the
 * client in a finally block. The cache lives in MemoryCache.Default as one Hashtable per item id
 * with a 15-minute sliding expiration. Inside that table, entries are keyed by user name, working
 * company, cache type and arguments. ClearItemCache drops everything cached for one item. Some
 * methods log failures and return a default, while others let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Collections;
using Torrira.Common.Collections;
using Torrira.Common.DataAccessLayer;
using Vx_Common;
using System.Runtime.Caching;
using Torrira.Common.Logging;

namespace DirectoryServer
{
    /// <summary>
    /// The SQL Provider only provides access to database stored DirSrvC properties.
    /// Therefore until DirSrvCDLL is Directory Server only, the methods from this provider
    /// will provide a fallback that will be slower and may produce what possibly is unwanted behaviour or results.
    /// </summary>
    public class DirectoryServerSqlProvider
    {
        /// <summary>
        /// Process-wide default cache, so per-item tables are shared by every provider instance and
        /// sit beside any other entries in that cache; the key prefix from GetItemCacheKey keeps
        /// them apart.
        /// </summary>
        private ObjectCache resultCache = MemoryCache.Default;
        /// <summary>
        /// Serializes the look-up-then-add in GetItemCache and the removal in ClearItemCache, so
        /// two threads cannot both create a table for the same item within this instance.
        /// </summary>
        private object syncRoot = new object();


        //---TO SUPPORT CACHING
        /// <summary>
        /// Methods supporting caching
        /// </summary>
        private enum CacheType { PageKindList = 0, ItemType, ItemPageType, TopGroupWithKind, ParentCompany, AliasRefDesc, AliasReferenceId, AliasReferenceType, ItemWithUSMId, ItemPageProperties, ItemState, ItemPageState, AgentProperties, HTMLTreeGetNodeChildren, HTMLTreeLoadKnownNodes, LoadActiveModes, SystemProjects };
        /// <summary>
        /// String method that generates an item-specific hashCode to be used as the key for the Hashtable storing all its cached values.
        /// Item caches use system time and are considered stale after 15 minutes.
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        private String GetItemCacheKey(uint itemId)
        {
            // For example, item 42 gives the key "DirSrvSQLCache42".
            String tempKey = "DirSrvSQLCache" + itemId;
            return tempKey;
        }
        /// <summary>
        /// Method that returns key with following representation is used: user name + cache type + arguments
        /// </summary>
        /// <param name="cacheType"></param>
        /// <returns></returns>
        private string GenerateCacheKey(DirectoryServerClient dirsrvc, CacheType cacheType, params object[] cacheArguments)
        {
            // Parts are appended without separators. For example, user "Bob" in company 7 asking
            // ItemType for item 42 gives "bob7ItemType42".
            var item = new StringBuilder();

            // Lowercasing makes "System" and "system" share entries.
            var uname = dirsrvc.UserName.ToLower();
            item.Append(uname);

            // The system user's entries are shared across working companies, while every other
            // user's entries are split per company.
            if (uname != "system")
            {
                item.Append(dirsrvc.WorkingCompanyId.ToString());
            }

            item.Append(cacheType.ToString());
            foreach (var s in cacheArguments)
            {
                // Each argument must be non-null, otherwise ToString throws a
                // NullReferenceException.
                item.Append(s.ToString());
            }
            return item.ToString();
        }

        /// <summary>
        /// Returns the hashtable corresponding to the _itemId so a consumer can check if a value exists before requesting it from the database
        /// </summary>
        /// <param name="_itemId"></param>
        /// <returns>hashTable</returns>
        private Hashtable GetItemCache(uint _itemId)
        {
            lock (syncRoot)
            {
                // Returns null when the entry was never created, has expired or was removed by
                // ClearItemCache.
                var tmpItem = (Hashtable)resultCache[GetItemCacheKey(_itemId)];
                if (tmpItem == null)
                {
                    tmpItem = new Hashtable();
                    // The sliding window restarts on each read through the cache, so an item that
                    // goes 15 minutes without a lookup loses all its cached values together. Later
                    // writes change this Hashtable in place and need no re-add.
                    resultCache.Add(GetItemCacheKey(_itemId), tmpItem, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromMinutes(15) });
                }
                return tmpItem;
            }
        }
        
      
        /// <summary>
        /// Returns the object using CacheType enum
        /// </summary>
        /// <param name="_itemId"></param>
        /// <param name="cacheType"></param>
        /// <returns></returns>
        private object GetResultFromCache(DirectoryServerClient dirsrvc, uint _itemId, CacheType cacheType, params object[] cacheArguments)
        {
            // A lookup alone creates an empty table for the item if none exists.
            var tmpItem = GetItemCache(_itemId);
            var key = GenerateCacheKey(dirsrvc, cacheType, cacheArguments);

            // Locks the item's Hashtable so reads do not interleave with PutResultInCache writes
            // to the same table.
            lock (tmpItem.SyncRoot)
            {
                // Null means a miss, so callers cannot tell a stored null apart from a value that
                // was never cached.
                var result = tmpItem[key];
                return result;
            }
        }
        /// <summary>
        /// Sets the cache of a given item for a given propertytype and actual value
        /// </summary>
        /// <param name="_itemId"></param>
        /// <param name="cacheType"></param>
        /// <param name="result"></param>
        private void PutResultInCache(DirectoryServerClient dirsrvc, uint _itemId, CacheType cacheType, object result, params object[] cacheArguments)
        {
            var tmpItem = GetItemCache(_itemId);
            var key = GenerateCacheKey(dirsrvc, cacheType, cacheArguments);

            lock (tmpItem.SyncRoot)
            {
                // Overwrites any earlier value stored under the same key.
                tmpItem[key] = result;
            }
        }
        /// <summary>
        /// Empties the table first, so code still holding a reference to it sees no values. It then
        /// removes the entry so the next access starts a fresh table. If no table existed,
        /// GetItemCache creates one that is removed straight away.
        /// </summary>
        public void ClearItemCache(uint _itemId)
        {
            var tmpItem = GetItemCache(_itemId);
            lock (tmpItem.SyncRoot)
            {
                tmpItem.Clear();
            }

            lock (syncRoot)
            {
                resultCache.Remove(GetItemCacheKey(_itemId));
            }
        }

        /// <summary>
        /// SQL VERSION
        /// Returns all the properties of the _itemId param
        /// </summary>
        /// <param name="itemid"></param>
        /// <param name="pagekind">identifies the instance to query. If 0, will query the first instance found</param>
        /// <returns>SortedListEx</returns>
        public ISortedListEx GetItemPageProperties(DirectoryServerClient dirsrvc, uint itemid, uint pagekind)
        {
            SortedListEx sortedList = null;
            // The key includes pagekind, so a query with pagekind 0 and a query with a specific
            // kind are cached separately.
            object dictionary = GetResultFromCache(dirsrvc, itemid, CacheType.ItemPageProperties, itemid, pagekind);
            if (dictionary != null)
            {
                // Returns the cached instance itself, so changes a caller makes to the list are
                // seen by later cache hits for the same key.
                return (SortedListEx)dictionary;
            }

            sortedList = new SortedListEx();
            VxDbClient dbClient = null;
            try
            {
                // If no client is returned, the empty list is still cached below.
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    string sql = string.Format("SELECT DISTINCT [Name],[StaticValue] FROM [tblPages] WHERE [k_Id]={0}", itemid);
                    // With pagekind 0 there is no Kind filter, so names and values from all of the
                    // item's pages are merged into one list.
                    if (pagekind != 0)
                    {
                        sql += string.Format(" AND [Kind]={0}", pagekind);
                    }

                    VxDataReader reader = dbClient.ExecuteReader(sql);
                    while (reader.Read())
                    {
                        sortedList.Add(reader["Name"].ToString(), reader["StaticValue"].ToString());
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetItemPageProperties exception (SQL Version)", ex);
                // Partial rows are discarded. The empty list is then cached below, so the failure
                // result is served until the item's cache expires or is cleared.
                sortedList = new SortedListEx();
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            // Runs after both success and failure, so every outcome is remembered under the item's
            // key.
            PutResultInCache(dirsrvc, itemid, CacheType.ItemPageProperties, sortedList, itemid, pagekind);

            return sortedList;
        }

        /// <summary>
        /// SQL VERSION
        /// Queries and returns an item's pagestate
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pagekind">identifies the instance to query. If 0, will query the first instance found</param>
        /// <returns>uint page state</returns>
        public uint GetItemPageState(DirectoryServerClient dirsrvc, uint id, uint pagekind)
        {
            // The value is boxed as a uint at the PutResultInCache call below, which is why the
            // uint unboxing cast here matches.
            object dictionary = GetResultFromCache(dirsrvc, id, CacheType.ItemPageState, id, pagekind);
            if (dictionary != null)
            {
                return (uint)dictionary;
            }

            var dbClient = (VxDbClient)null;
            uint output = 0;
            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    // TOP 1 limits the result to a single Vxd_PageState value even when several
                    // pages carry that name.
                    string sql = string.Format("SELECT DISTINCT top 1 [StaticValue] FROM [tblPages] WHERE [k_Id]={0} AND [Name]='Vxd_PageState'", id);
                    if (pagekind != 0)
                    {
                        sql += string.Format(" AND [Kind]={0}", pagekind);
                    }

                    // If no row is found, the null scalar makes ToString throw, and the catch
                    // turns that into 0. Non-numeric text such as "abc" also yields 0.
                    if (!uint.TryParse(dbClient.RetrieveScalar(sql).ToString(), out output))
                    {
                        output = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetItemPageState exception (SQL Version)", ex);
                output = 0;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            // Zero from a failure or a missing row is cached like a real state.
            PutResultInCache(dirsrvc, id, CacheType.ItemPageState, output, id, pagekind);

            return output;
        }


        /// <summary>
        /// Queries and returns an item's state
        /// </summary>
        /// <param name="itemid"></param>
        /// <returns>uint item state</returns>
        public DirSrvCDLL.ItemState GetItemState(DirectoryServerClient dirsrvc, uint itemid)
        {
            object dictionary = GetResultFromCache(dirsrvc, itemid, CacheType.ItemState, itemid);
            if (dictionary != null)
            {
                // The cache holds the enum value, not a uint, so this unboxing cast matches what
                // the PutResultInCache call at the end of this method stores.
                return (DirSrvCDLL.ItemState)dictionary;
            }

            var dbClient = (VxDbClient)null;
            uint output = 0;
            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    string sql = string.Format("SELECT [State] FROM [tblObjects] WHERE [k_Id]={0}", itemid);
                    object status = dbClient.RetrieveScalar(sql);
                    // A missing row (null) or a NULL column (DBNull) both produce state 0.
                    if (status != null && status != DBNull.Value)
                    {
                        if (!uint.TryParse(status.ToString(), out output))
                        {
                            output = 0;
                        }
                    }
                    else
                    {
                        output = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetItemState exception (SQL Version)", ex);
                output = 0;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            // The uint is converted to the enum through int before boxing, so later cache hits
            // unbox to the same enum type.
            PutResultInCache(dirsrvc, itemid, CacheType.ItemState, (DirSrvCDLL.ItemState)(int)output, itemid);

            return (DirSrvCDLL.ItemState)(int)output;
        }

        /// <summary>
        /// Queries and returns item's pages kind list
        /// </summary>
        /// <param name="id"></param>
        /// <returns>int[]</returns>
        public int[] GetItemPageKindList(DirectoryServerClient dirsrvc, uint id)
        {
            // The cast yields null on a cache miss. A hit returns the cached array instance
            // itself.
            var kindList = (int[])GetResultFromCache(dirsrvc, id, CacheType.PageKindList, id);
            if (kindList == null)
            {
                DataSet ds = null;
                VxDbClient dbClient = null;
                List<int> outputList = new List<int>();
                try
                {
                    dbClient = dirsrvc.CreateSystemDbClient();
                    if (dbClient != null)
                    {
                        VxDataReader reader = dbClient.ExecuteReader("SELECT DISTINCT [Kind] FROM [tblPages] WHERE [k_Id]=" + id.ToString());
                        while (reader.Read())
                        {
                            var val = reader["Kind"];
                            // Pages whose Kind is NULL are skipped.
                            if (val != null && val != DBNull.Value)
                            {
                                outputList.Add(Convert.ToInt32(val));
                            }
                        }
                        reader.Close();
                    }
                    // If no client was obtained, this caches an empty array.
                    kindList = outputList.ToArray();
                    PutResultInCache(dirsrvc, id, CacheType.PageKindList, kindList, id);
                }
                catch (Exception ex)
                {
                    // On an exception nothing is cached and kindList stays null, so this method
                    // returns null and the next call queries again.
                    VxLogger.Instance.LogDirSrvClientDebug("GetItemPageKindList exception (SQL Version)", ex);
                    outputList = new List<int>();
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }

            return kindList;
        }

        /// <summary>
        /// Queries and returns item's type
        /// </summary>
        /// <param name="id"></param>
        /// <returns>uint type</returns>
        public uint GetItemType(DirectoryServerClient dirsrvc, uint id)
        {
            object dictionary = GetResultFromCache(dirsrvc, id, CacheType.ItemType, id);
            if (dictionary != null)
            {
                return (uint)dictionary;
            }

            var dbClient = (VxDbClient)null;
            uint output = 0;
            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    string sql = string.Format("SELECT [Type] FROM [tblObjects] WHERE [k_Id]={0}", id);
                    object itemtype = dbClient.RetrieveScalar(sql);
                    // A missing row or a Type that does not parse as uint gives 0.
                    if (itemtype == null || !uint.TryParse(itemtype.ToString(), out output))
                    {
                        output = 0;
                    }
                    // Caching happens only when a client was obtained and the query did not throw.
                    // Otherwise 0 is returned uncached and the next call retries.
                    PutResultInCache(dirsrvc, id, CacheType.ItemType, output, id);
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetItemType exception (SQL Version)", ex);
                output = 0;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return output;
        }

        /// <summary>
        /// Queries and returns item's page type
        /// </summary>
        /// <param name="id"></param>
        /// <param name="kind"></param>
        /// <returns>uint type</returns>
        public uint GetItemPageType(DirectoryServerClient dirsrvc, uint id, uint kind)
        {
            object result = GetResultFromCache(dirsrvc, id, CacheType.ItemPageType, id, kind);
            if (result != null)
            {
                return (uint)result;
            }

            var dbClient = (VxDbClient)null;
            uint output = 0;
            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    // Without an ORDER BY, TOP 1 takes whichever row the database returns first.
                    // With kind 0 that row may come from any of the item's pages.
                    string sql = string.Format("SELECT DISTINCT top 1 [Type] FROM [tblPages] WHERE [k_Id]={0}", id);
                    if (kind != 0)
                    {
                        sql += string.Format(" AND [Kind]={0}", kind);
                    }
                    object itemtype = dbClient.RetrieveScalar(sql);
                    if (itemtype == null || !uint.TryParse(itemtype.ToString(), out output))
                    {
                        output = 0;
                    }

                    // As in GetItemType, a failed query or a missing client leaves nothing cached.
                    PutResultInCache(dirsrvc, id, CacheType.ItemPageType, output, id, kind);
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetItemPageProperties exception (SQL Version): ", ex);
                output = 0;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return output;
        }

        /// <summary>
        /// Retrieves the top most DS_SRV_GROUP item underlying the given _companyId.
        /// </summary>
        /// <param name="_companyId"></param>
        /// <param name="_KindPlaceHolder"></param>
        /// <returns>uint id</returns>
        public uint GetTopGroupWithKind(DirectoryServerClient dirsrvc, uint _companyId, uint _KindPlaceHolder)
        {
            // The result is cached under the company's item entry, with both the company id and
            // the kind in the key.
            object ret = GetResultFromCache(dirsrvc, _companyId, CacheType.TopGroupWithKind, _companyId, _KindPlaceHolder);
            if (ret == null)
            {
                var dbClient = (VxDbClient)null;
                uint output = 0;
                try
                {

                    dbClient = dirsrvc.CreateSystemDbClient();
                    if (dbClient != null)
                    {
                        // Looks only at direct children of the company, keeping the first one that
                        // has a page of the requested kind.
                        string sql = string.Format("SELECT DISTINCT top 1 o.[k_Id] FROM [tblObjects] as o INNER JOIN [tblPages] AS pg on pg.[k_Id]=o.[k_Id] WHERE o.[ParentId]={0} AND pg.[Kind]={1}", _companyId, _KindPlaceHolder);
                        object result = dbClient.RetrieveScalar(sql);
                        if (result == null || !uint.TryParse(result.ToString(), out output))
                        {
                            output = 0;
                        }
                        PutResultInCache(dirsrvc, _companyId, CacheType.TopGroupWithKind, output, _companyId, _KindPlaceHolder);

                        // ret is set only on this success path. After an exception or a null
                        // client it stays null, and 0 is returned without caching.
                        ret = output;
                    }
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogDirSrvClientDebug("GetTopGroupWithKind exception (SQL Version)", ex);
                    output = 0;
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }

            return ret != null ? (uint)ret : 0;
        }

        /// <summary>
        /// Returns the ancestor of Id, or Id itself, whose ParentId is 1, as a one-row list. Id 0
        /// returns null and nothing is cached.
        /// </summary>
        public VoxDataList GetParentCompany(DirectoryServerClient dirsrvc, uint Id)
        {
            DataTable tbl = null;
            if (Id == 0)
                return null;

            VoxDataList dlist = (VoxDataList)GetResultFromCache(dirsrvc, Id, CacheType.ParentCompany, Id);
            if (dlist != null)
            {
                return dlist;
            }

            try
            {
                // The base table supplies the columns the row below fills: ID, Name, NodeNotEmpty,
                // Status, ItemType and ParentID.
                tbl = dirsrvc.CreateBaseTable("BaseTable");

                VxDataReader reader = null;
                VxDbClient dbClient=null ;

                uint output = 0;
                try
                {
                    dbClient = dirsrvc.CreateSystemDbClient();
                    if (dbClient != null)
                    {
                        // The recursive CTE climbs from Id through ParentId while the parent is
                        // above 0, then keeps the chain member whose ParentId is 1. For example,
                        // item 50 with parent 20, where 20 has parent 1, gives chain {50, 20}, and
                        // 20 is returned.
                        string sqlString = ";WITH x (k_Id, ParentId) AS(" +

                                             "SELECT [k_Id],[ParentId] FROM [tblObjects] WHERE [k_Id]=" + Id.ToString() +

                                             "UNION ALL " +

                                             "SELECT e.[k_Id],e.[ParentId] FROM [tblObjects] e,x WHERE e.[k_Id] = x.[ParentID] AND e.[ParentId] > 0) " +

                                             "SELECT o.[k_Id],o.[Name],o.[State],o.[ParentId] FROM [tblObjects] AS o INNER JOIN x AS xx ON xx.[k_Id]=o.[k_Id] WHERE o.[ParentId]=" + 1.ToString();

                        reader = dbClient.ExecuteReader(sqlString);

                        // Only the first row is used. If no chain member has ParentId 1, an empty
                        // list is cached and returned.
                        if (reader.Read())
                        {
                            DataRow newRow = tbl.NewRow();
                            newRow["ID"] = reader["k_Id"];
                            newRow["Name"] = reader["Name"];
                            // NodeNotEmpty is always true and ItemType is the fixed value 21, so
                            // neither is read from the row.
                            newRow["NodeNotEmpty"] = true;

                            newRow["Status"] = reader["State"];
                            newRow["ItemType"] = 21u;
                            newRow["ParentID"] = reader["ParentId"];
                            tbl.Rows.Add(newRow);
                        }
                        dlist = new VoxDataList(tbl);
                        PutResultInCache(dirsrvc, Id, CacheType.ParentCompany, dlist, Id);
                    }
                }
                catch (Exception ex)
                {
                    // On a query failure dlist is still null from the cache miss, so the method
                    // returns null and caches nothing.
                    VxLogger.Instance.LogDirSrvClientDebug("GetItemPageProperties exception (SQL Version)", ex);
                    output = 0;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
                return dlist;
            }
            catch
            {
                // Exceptions raised outside the inner try, such as from CreateBaseTable, are
                // replaced by a generic Exception carrying only this message.
                throw new Exception("GetParentCompany : DS_GetParentCompany failed.");
            }
        }

        /// <summary>
        /// Looks up the object that alias id points to through tblAlias and returns its id, parent,
        /// type, name, state and lock in a DSC_ITEM_STRUCT.
        /// </summary>
        public DirSrvCDLL.DSC_ITEM_STRUCT GetAliasRefDesc(DirectoryServerClient dirsrvc, uint id)
        {
            object output = GetResultFromCache(dirsrvc, id, CacheType.AliasRefDesc, id);
            if (output != null)
            {
                return (DirSrvCDLL.DSC_ITEM_STRUCT)output;
            }
            // A default struct is returned, and cached, when id has no alias row.
            DirSrvCDLL.DSC_ITEM_STRUCT itemAlias = new DirSrvCDLL.DSC_ITEM_STRUCT();

            VxDataReader reader = null;
            VxDbClient dbClient = null;

            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    string sql = "SELECT o.[k_Id],o.[ParentId],o.[Type],o.[Name],o.[State],o.[Lock] FROM [tblAlias] AS a INNER JOIN [tblObjects] AS o ON o.[k_Id]=a.[Alias_Id] WHERE a.[k_Id]=" + id.ToString();
                    reader = dbClient.ExecuteReader(sql);
                    if (reader.Read())
                    {
                        // Convert throws on a NULL column. The catch then returns the partly
                        // filled struct, and nothing is cached.
                        itemAlias.ID = Convert.ToUInt32(reader["k_Id"]);
                        itemAlias.ParentID = Convert.ToUInt32(reader["ParentId"]);
                        itemAlias.Name = reader["Name"].ToString();
                        itemAlias.ItemType = Convert.ToInt32(reader["Type"]);
                        itemAlias.ItemState = Convert.ToInt32(reader["State"]);
                        itemAlias.ItemLock = Convert.ToByte(reader["Lock"]);
                    }
                    PutResultInCache(dirsrvc, id, CacheType.AliasRefDesc, itemAlias, id);
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetAliasRefDesc exception (SQL Version)", ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            // The struct is a value type, so the cache keeps its own boxed copy, and changes a
            // caller makes to the returned value never reach it.
            return itemAlias;
        }


        /// <summary>
        /// Resolves an alias id to its target id. When there is no alias row, when the target is 0
        /// or when the query fails, the input id itself is returned.
        /// </summary>
        public uint GetAliasReferenceId(DirectoryServerClient dirsrvc, uint _aliasId)
        {
            uint returnAliasId = _aliasId;
            object output = GetResultFromCache(dirsrvc, _aliasId, CacheType.AliasReferenceId, _aliasId);
            if (output != null)
            {
                returnAliasId = (uint)output;
            }
            else
            {
                VxDbClient dbClient = null;
                try
                {
                    dbClient = dirsrvc.CreateSystemDbClient();
                    if (dbClient != null)
                    {
                        string sql = "SELECT [Alias_Id] FROM [tblAlias] WHERE [k_Id]=" + _aliasId.ToString();
                        object result = dbClient.RetrieveScalar(sql);
                        // A missing row gives a null scalar. A NULL Alias_Id makes Convert throw,
                        // and the catch returns the input id uncached.
                        if (result != null)
                        {
                            returnAliasId = Convert.ToUInt32(result);
                        }
                        else
                        {
                            returnAliasId = _aliasId;
                        }

                        // A target of 0 is mapped back to the input id, so callers never receive 0
                        // for a non-zero input.
                        if (returnAliasId == 0)
                        {
                            returnAliasId = _aliasId;
                        }

                        PutResultInCache(dirsrvc, _aliasId, CacheType.AliasReferenceId, returnAliasId, _aliasId);
                    }
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogDirSrvClientDebug("GetAliasReferenceId exception (SQL Version)", ex);
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }
            return returnAliasId;
        }

        /// <summary>
        /// Returns the tblObjects Type of the object an alias points to. A missing alias or a
        /// failed query gives 0.
        /// </summary>
        public int GetAliasReferenceType(DirectoryServerClient dirsrvc, uint _aliasId)
        {
            object output = GetResultFromCache(dirsrvc, _aliasId, CacheType.AliasReferenceType, _aliasId);
            if (output != null)
            {
                return (int)output;
            }

            var dbClient = (VxDbClient)null;
            int outputValue = 0;
            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    string sql = "SELECT o.[Type] FROM [tblAlias] AS a INNER JOIN [tblObjects] AS o ON o.[k_Id]=a.[Alias_Id] WHERE a.[k_Id]=" + _aliasId.ToString();
                    // Convert.ToInt32 turns a null scalar into 0, so a missing alias row yields
                    // type 0, and that 0 is cached.
                    object result = Convert.ToInt32(dbClient.RetrieveScalar(sql));
                    if (result != null)
                    {
                        outputValue = Convert.ToInt32(result);
                    }
                    PutResultInCache(dirsrvc, _aliasId, CacheType.AliasReferenceType, outputValue, _aliasId);
                }
            }
            catch (Exception ex)
            {
                // On an exception, 0 is returned and nothing is cached, so the next call queries
                // again.
                VxLogger.Instance.LogDirSrvClientDebug("GetAliasReferenceType exception (SQL Version)", ex);
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return outputValue;
        }

        /* Get the first node in the DS tree with the supplied _usmid.<br>
			Optionally, filter the search to a specific item type. */
        public IVoxDataList GetItemWithUSMId(DirectoryServerClient dirsrvc, ulong _usmId, uint _itemType, string _context)
        {
            // Created outside the try block, so an exception here reaches the caller instead of
            // producing null.
            DataTable tbl = dirsrvc.CreateBaseTable("BaseTable");
            DataRow newRow;

            VxDataReader reader = null;
            VxDbClient dbClient = null;
            try
            {
                dbClient = dirsrvc.CreateSystemDbClient();
                if (dbClient != null)
                {
                    // Matches pages named USMId whose StaticValue equals the decimal text of
                    // _usmId. The subquery counts each match's direct children.
                    string sql = string.Format("SELECT o.[k_Id],o.[Name],o.[State],o.[Type],o.[ParentId],(SELECT COUNT(*) FROM [tblObjects] AS c WHERE c.[ParentId]=o.[k_Id]) AS NbChildren FROM [tblPages] as pg INNER JOIN [tblObjects] AS o ON o.[k_Id]=pg.[k_Id] WHERE pg.[Name]='USMId' AND pg.[StaticValue]='{0}'", _usmId);
                    // With _itemType 0 there is no type filter.
                    if (_itemType != 0)
                    {
                        sql += string.Format(" AND o.[Type]={0}", _itemType);
                    }
                    reader = dbClient.ExecuteReader(sql);
                    // Only the first matching row is returned. With no match, the result is an
                    // empty list rather than null.
                    if (reader.Read())
                    {
                        newRow = tbl.NewRow();
                        newRow["ID"] = reader["k_Id"];
                        newRow["Name"] = reader["Name"];
                        newRow["NodeNotEmpty"] = (Convert.ToInt32(reader["NbChildren"]) > 0);
                        newRow["Status"] = reader["State"];
                        newRow["ItemType"] = reader["Type"];
                        newRow["ParentID"] = reader["ParentId"];
                        tbl.Rows.Add(newRow);
                    }
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogDirSrvClientDebug("GetItemWithUSMId exception (SQL Version)", ex);
                // A query failure returns null, which callers can tell apart from the empty list
                // returned when nothing matches.
                return null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
            return new VoxDataList(tbl);
        }

        /// <summary>
        /// Returns a DataSet whose first table holds the agent row with its name and parent name,
        /// and whose second table holds the agent's pages of kind 10020. The result is cached per
        /// id.
        /// </summary>
        public DataSet GetAgentProperties(DirectoryServerClient dirsrvc, uint id)
        {
            DataSet dSet = (DataSet)GetResultFromCache(dirsrvc, id, CacheType.AgentProperties, id);
            if (dSet == null)
            {
                VxDbClient dbClient = null;
                string sql = null;

                try
                {
                    // When the object with this id has Type 3, @userId is replaced by its
                    // Alias_Id, so both later SELECTs read the alias target's rows.
                    sql = "DECLARE @userId int;" +
                        "SET @userId=" + id.ToString() + ";" +
                        "IF EXISTS(SELECT * FROM [tblObjects] WHERE [type]=3 AND [k_Id]=@userId) " +
                        "SELECT @userId=[Alias_Id] FROM [tblAlias] WHERE [k_Id]=@userId;" +
                        "SELECT a.*,o.[Name],p.[Name] as 'ParentName' FROM [tblAgents] AS a INNER JOIN [tblObjects] AS o ON o.[k_Id]=a.[k_Id] INNER JOIN [tblObjects] AS p ON p.[k_Id]=o.[ParentId] WHERE a.[k_Id]=@userId;" +
                        "SELECT * FROM [tblPages] WHERE [k_Id]=@userId AND [Kind]=10020;";

                    dbClient = dirsrvc.CreateSystemDbClient();
                    // There is no catch block, so query failures reach the caller and nothing is
                    // cached.
                    dSet = dbClient.ExecuteQuery(sql);
                    // The cached DataSet instance is the one returned to later callers.
                    PutResultInCache(dirsrvc, id, CacheType.AgentProperties, dSet, id);
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }
            return dSet;
        }

        /// <summary>
        /// Lists the distinct k_Id, Kind and page Type rows for every page of the direct children
        /// of parentNodeid whose object Type is 1, 7 or 2.
        /// </summary>
        public DataSet HTMLTreeGetNodeChildren(DirectoryServerClient dirsrvc, uint parentNodeid)
        {
            DataSet retVal = null;

            // No cache lookup is made, so each call queries the database.
            if (retVal == null)
            {
                VxDbClient dbClient = dirsrvc.CreateSystemDbClient();
                try
                {
                    string sqlString = "SELECT DISTINCT p.[k_Id],p.[Kind],p.[Type] FROM [tblObjects] AS o INNER JOIN [tblObjects] AS op ON op.[k_Id]=o.[ParentId] INNER JOIN [tblPages] AS p ON p.[k_Id]=o.[k_Id] WHERE o.[Type] IN (1,7,2) AND op.[k_Id]=" + parentNodeid.ToString();
                    retVal = dbClient.ExecuteQuery(sqlString);
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Lists the pages of every object whose Type is 1, 7 or 2 across the whole tree, querying
        /// on each call.
        /// </summary>
        public DataSet HTMLTreeLoadKnownNodes(DirectoryServerClient dirsrvc)
        {
            DataSet retVal = null;

            if (retVal == null)
            {
                VxDbClient dbClient = dirsrvc.CreateSystemDbClient();
                try
                {
                    // NOLOCK hints let the read proceed without waiting on other transactions'
                    // locks, so rows from uncommitted changes can appear.
                    string sqlString = "SELECT DISTINCT p.[k_Id],p.[Kind],p.[Type] FROM [tblObjects] AS o WITH (NOLOCK) INNER JOIN [tblPages] AS p WITH (NOLOCK) ON p.[k_Id]=o.[k_Id] WHERE o.[Type] IN (1,7,2)";
                    retVal = dbClient.ExecuteQuery(sqlString);

                    // Stored under item 0 with argument 0. This method does not read the entry
                    // back.
                    PutResultInCache(dirsrvc, 0, CacheType.HTMLTreeLoadKnownNodes, retVal, 0);
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Collects alias rows under _userRoot as AliasId, RealId and Type, ordered by AliasId. It
        /// is not cached, and exceptions reach the caller.
        /// </summary>
        public DataSet GetUserAliases(DirectoryServerClient dirsrvc, uint _userRoot)
        {
            VxDbClient dbClient = dirsrvc.CreateSystemDbClient();
            try
            {
                // The CTE gathers all descendants of _userRoot but does not descend below Type 4
                // objects. The first part returns each Type 3 item's alias target with that
                // target's type. The second returns Type 3 children of Type 5 items with the
                // constant 4. The third does the same for Type 3 items that alias a Type 5 object.
                // UNION removes duplicate rows.
                string sql = ";WITH xUserAlias (k_Id, ItemType) AS( " +
                "SELECT [k_Id],[Type] FROM [tblObjects] WHERE [ParentId]=" + _userRoot.ToString() + "UNION ALL " +
                "SELECT e.[k_Id],e.[Type] FROM [tblObjects] e,xUserAlias WHERE e.[ParentId] = xUserAlias.[k_Id] AND e.[Type]!=4) " +
                "SELECT a.[k_Id] AS 'AliasId', a.[Alias_Id] AS 'RealId',o.[Type] FROM [xUserAlias] AS x " +
                "INNER JOIN [tblAlias] AS a ON a.[k_Id]=x.[k_Id] INNER JOIN [tblObjects] AS o ON o.[k_Id]=a.[Alias_Id] WHERE x.[ItemType]=3 " +
                "UNION( " +
                "SELECT a.*,4 FROM [xUserAlias] AS x " +
                "INNER JOIN [tblObjects] AS o ON o.[ParentId]=x.[k_Id] INNER JOIN [tblAlias] AS a ON a.[k_Id]=o.[k_Id] WHERE x.[ItemType]=5 AND o.[Type]=3) " +
                "UNION( " +
                "SELECT DISTINCT usera.*,4 FROM [xUserAlias] AS x " +
                "INNER JOIN [tblAlias] AS a ON a.[k_Id]=x.[k_Id] INNER JOIN [tblObjects] AS o ON o.[k_Id]=a.[Alias_Id] INNER JOIN [tblObjects] AS ochild ON ochild.[ParentId]=o.[k_Id] INNER JOIN [tblAlias] AS usera ON usera.[k_Id]=ochild.[k_Id] " +
                "WHERE x.[ItemType]=3 AND o.[Type]=5 AND ochild.[Type]=3) " +
                "ORDER BY [AliasId]";

                return dbClient.ExecuteQuery(sql);
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

        }

        /// <summary>
        /// Forces SQL, so this overload never serves a cached result, but the bool overload still
        /// refreshes the cache entry.
        /// </summary>
        public DataSet LoadActiveModes(DirectoryServerClient dirsrvc, uint id)
        {
            return LoadActiveModes(dirsrvc, id, true);
        }
        /// <summary>
        /// Loads the active modes of the given kind for the given item and its descendants
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_kind"></param>
        /// <returns></returns>
        public DataSet LoadActiveModes(DirectoryServerClient _dirsrvc, uint _id, uint _kind)
        {
            DataSet output = null;
            VxDbClient dbClient = _dirsrvc.CreateSystemDbClient();
            try
            {
                // The CTE walks downward from _id, including _id itself, through every descendant.
                // It then keeps pages of the requested kind that belong to Type 2 objects, ordered
                // by object name.
                string sqlString = ";WITH x ([k_Id], [Type],[Name])AS( " +
                   "SELECT [k_Id],[Type],[Name] FROM [tblObjects] WHERE [k_Id]=" + _id.ToString() +
                   " UNION ALL " +
                   "SELECT e.[k_Id],e.[Type],e.[Name] FROM [tblObjects] e,x WHERE e.[ParentId] = x.[k_Id]) " +
                   "SELECT DISTINCT p.[k_Id],p.[Kind],p.[Type],h.[Name] FROM x AS h " +
                   "INNER JOIN [tblPages] AS p ON p.[k_Id]=h.[k_Id] WHERE h.[Type]=2 AND p.[kind] = " + _kind.ToString() + " " +
                   "ORDER BY h.[Name]";
                output = dbClient.ExecuteQuery(sqlString);
            }
            finally
            {
                dbClient.Dispose();
                dbClient = null;
            }

            return output;
        }

        /// <summary>
        /// Loads all active modes for the given project<br>
		/// Fills a DataSet with the following fields: id(k) kind(u) type(u) name(s)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataSet LoadActiveModes(DirectoryServerClient dirsrvc, uint id, bool _bForceSql)
        {
            DataSet retVal = null;
            // The cache is read only when SQL is not forced. The query result is written back in
            // both cases.
            if (!_bForceSql)
            {
                retVal = (DataSet)GetResultFromCache(dirsrvc, id, CacheType.LoadActiveModes, id);
            }
            if (retVal == null)
            {
                VxDbClient dbClient = dirsrvc.CreateSystemDbClient();
                try
                {
                    // Same walk as the kind overload, but without a Kind filter, so every page of
                    // every Type 2 descendant is returned.
                    string sqlString = ";WITH x ([k_Id], [Type],[Name])AS( " +
                        "SELECT [k_Id],[Type],[Name] FROM [tblObjects] WHERE [k_Id]=" + id.ToString() +
                        " UNION ALL " +
                        "SELECT e.[k_Id],e.[Type],e.[Name] FROM [tblObjects] e,x WHERE e.[ParentId] = x.[k_Id]) " +
                        "SELECT DISTINCT p.[k_Id],p.[Kind],p.[Type],h.[Name] FROM x AS h " +
                        "INNER JOIN [tblPages] AS p ON p.[k_Id]=h.[k_Id] WHERE h.[Type]=2 " +
                        "ORDER BY h.[Name]";

                    retVal = dbClient.ExecuteQuery(sqlString);
                    PutResultInCache(dirsrvc, id, CacheType.LoadActiveModes, retVal, id);
                }
                finally
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the ID of the first row from the item list of the top group of kind 11001 under
        /// the company. Company 0, or an empty list, gives 0.
        /// </summary>
        public uint GetSystemProjectsId(DirectoryServerClient _dirSrv, uint _companyId)
        {
            uint outputValue = 0;
            if (_companyId == 0)
                return 0;

            // Goes through the client rather than calling this class's GetTopGroupWithKind
            // directly.
            uint id = _dirSrv.GetTopGroupWithKind(_companyId, 11001u);
            DataTable tbl = _dirSrv.GetDataListFromItemID(id, 1u, 11013u, false, 0).GetDataTable();
            if (tbl.Rows.Count > 0)
            {
                // Only the first row is used, and its ID is unboxed as a uint.
                outputValue = (uint)tbl.Rows[0]["ID"];
            }
            return outputValue;
        }


    }
}
