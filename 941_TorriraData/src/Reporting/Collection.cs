/*
 * Base class for collections of reporting objects. The whole table is loaded through
 * ObjectDataSet, and single items are built through CreateInstance. When
 * Manager.ObjectCachingEnabled is set, the table is cached per collection type and web session in
 * the ASP.NET cache. The cache is refreshed once it is older than ObjectCachingMaxSeconds, callers
 * get copies, and GetObject builds items from the cached rows. Delete and FlushCaching drop the
 * cached table so the next read reloads it. Without caching, each read goes straight to
 * ObjectDataSet, and items load themselves from the database.
 */
using System.Data;
using System.Collections;
using System.Web;
using System;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable()]   
    public abstract class Collection : ICollection
    {
        /// <summary>
        /// The cache is flushed after the derived delete so later reads do not return the removed
        /// row.
        /// </summary>
        public void Delete(int _objectId)
        {
            DeleteObject(_objectId);
            FlushCaching();
        }

        protected virtual void DeleteObject(int _objectId)
        {
            
        }

        /// <summary>
        /// Ids of zero or less return null. With caching on, it selects rows whose _keyField equals
        /// the id, for example "UserId=5". Exactly one match builds the object from that row. No
        /// table, no match or several matches pass a null row instead, which makes the object load
        /// itself from the database. The rows come from a copy of the cached table.
        /// </summary>
        protected Object GetObject(int _id, string _keyField)
        {
            if (_id > 0)
            {
                if (Manager.ObjectCachingEnabled)
                {
                    lock (this)
                    {
                        DataSet thedataset = this.DataSet;
                        if (thedataset == null || thedataset.Tables.Count == 0)
                            return this.CreateInstance(_id, (System.Data.DataRow)null);
                        else
                        {
                            DataRow[] rows = thedataset.Tables[0].Select(_keyField + "=" + _id.ToString());
                            if (rows.Length == 1)
                                return CreateInstance(_id, rows[0]);
                            else
                                return CreateInstance(_id, (System.Data.DataRow)null);
                        }
                    }
                }
                else
                    return this.CreateInstance(_id, (System.Data.DataRow)null);

            }
            else
                return null;
        }

        /// <summary>
        /// Both ids must be positive. The base CreateInstance(int, int) throws, so this overload
        /// works only for collections that override it.
        /// </summary>
        public Object GetObject(int _id, int _parentId)
        {
            if (_id > 0 && _parentId > 0)
                return CreateInstance(_id,_parentId);
            else
                return null;
        }

        protected virtual Object CreateInstance(int _id, int _parentId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected abstract Object CreateInstance(int _id, DataRow _dataRow);

        /// <summary>
        /// Drops the cached table only when caching is on; assigning null disposes the previous
        /// DataSet through the DataSetCaching setter.
        /// </summary>
        public void FlushCaching()
        {
            if (Manager.ObjectCachingEnabled)
            {
                CachedDataSet.DataSet = null;
            }
        }

        /// <summary>
        /// Holds a cached DataSet and the time it was loaded. Replacing it with a different DataSet
        /// disposes the old one, so readers work on copies and never on the held instance.
        /// </summary>
        [Serializable()]
        protected class DataSetCaching
        {
            DataSet dataSet = null;
            public DateTime Time = DateTime.MinValue;

            public DataSet DataSet
            {
                get
                {
                    return this.dataSet;
                }
                set
                {
                    if (this.dataSet != null && this.dataSet != value)
                        this.dataSet.Dispose();
                    this.dataSet = value;
                }
            }
        }

        /// <summary>
        /// The key is the concrete type name plus the session id, so each collection type gets one
        /// entry per session. New entries use a sliding expiration of SessionKeepAliveMinutes,
        /// which defaults to 120. This property needs a current HttpContext that has a session.
        /// </summary>
        protected DataSetCaching CachedDataSet
        {
            get
            {
                string hashKey = this.GetType().Name + HttpContext.Current.Session.SessionID;
                DataSetCaching dsCache = HttpContext.Current.Cache[hashKey] as DataSetCaching;
                if (dsCache == null)
                {
                    dsCache = new DataSetCaching();
                    HttpContext.Current.Cache.Add(hashKey,                         
                        dsCache,
                        null, 
                        System.Web.Caching.Cache.NoAbsoluteExpiration, new TimeSpan(0, ((Torrira.Service.IConfiguration)Torrira.Service.ReportingConfigServices.ConfigService).GetInt("SessionKeepAliveMinutes", 120), 0), 
                        System.Web.Caching.CacheItemPriority.Normal, null); 
                }
                return dsCache;
            }
        }

        /// <summary>
        /// With caching on, the table is reloaded when the cache is empty or older than
        /// ObjectCachingMaxSeconds, which defaults to 30. For example, a table loaded 31 seconds
        /// ago is fetched again. Each caller gets Copy() of the cached set, so changes to the
        /// result never reach the cache.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                if (Manager.ObjectCachingEnabled)
                {
                    DataSetCaching dsCache = this.CachedDataSet;

                    // Locking the holder makes the check and the reload run one at a time for
                    // requests of the same session and collection type.
                    lock (dsCache)
                    {
                        int MaxCachingSeconds = ((Torrira.Service.IConfiguration)Torrira.Service.ReportingConfigServices.ConfigService).GetInt("ObjectCachingMaxSeconds",30);
                        TimeSpan ts = System.DateTime.Now - dsCache.Time;
                        if (dsCache.DataSet == null || ts.TotalSeconds > MaxCachingSeconds)
                        {
                            dsCache.DataSet = this.ObjectDataSet;
                            dsCache.Time = System.DateTime.Now;
                        }

                        if (dsCache.DataSet != null)
                            return dsCache.DataSet.Copy();
                        else
                            return null;
                    }
                }
                else
                {
                    return ObjectDataSet;
                }
            }
        }

        /// <summary>
        /// Derived classes return the full table here; it is called on every uncached read and on
        /// every cache refresh.
        /// </summary>
        protected abstract DataSet ObjectDataSet
        {
            get;
        }

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int Count
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool IsSynchronized
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public object SyncRoot
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }

}
