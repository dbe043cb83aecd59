/*
 * Base type for reporting entities identified by an integer id. An instance is filled in one of
 * two ways: from a DataRow handed over by its collection, with every column copied into a
 * dictionary keyed by column name, or, when there is no row, by the derived LoadFromDatabase.
 * Equality depends on the id and the concrete type. Static helpers build the object's place in the
 * report hierarchy as a comma-separated chain of type and key pairs.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using Torrira.USM.Hierarchy.Reporting;
using Torrira.USM.ApplicationHierarchy;

namespace Torrira.Data.Reporting
{
    [Serializable()]   
    public class Object
    {
        /// <summary>
        /// Without a row, the object loads itself and then flushes the cache of its collection,
        /// found by the type name plus "Collection" (for example, User gives UserCollection). With
        /// a row, LoadFromDatabase is never called, so derived fields set only there keep their
        /// default values.
        /// </summary>
        internal Object(int _id, System.Data.DataRow _dataRow)
        {
            id = _id;
            if (_dataRow == null)
            {
                LoadFromDatabase();
                
                Collection childcol = Manager.GetCollection(this.GetType().Name + "Collection");
                if (childcol != null)
                {   
                    childcol.FlushCaching();
                }
            }                
            else
            {
                Values = ConvertDataRow(_dataRow);
            }
        }

        /// <summary>
        /// Copies each cell, DBNull included, under its column name.
        /// </summary>
        protected Dictionary<string, object> ConvertDataRow(DataRow _dr)
        {
            Dictionary<string, object> newhash = new Dictionary<string, object>();
            foreach (DataColumn col in _dr.Table.Columns)
            {
                newhash.Add(col.ColumnName,_dr[col.ColumnName]);
            }
            return newhash;
        }

        /// <summary>
        /// Loads at once and, unlike the row-less path of the other constructor, does not flush any
        /// collection cache.
        /// </summary>
        internal Object(int _id, int  _parentId)
        {
            id = _id;
            parentId = _parentId;
            LoadFromDatabase();
        }                            

        /// <summary>
        /// Two objects are equal when they have the same id and the same concrete type; GetHashCode
        /// uses only the id, which agrees with this rule.
        /// </summary>
        public override bool Equals(object obj)
        {
            Object another =  obj as Object;
            if (another != null)
                return another.Id == this.Id && another.GetType() == this.GetType();
            else
                return false;
        }

        public override int  GetHashCode()
        {
            return this.Id.GetHashCode();
        }
        
        private int id;
        public int Id
        {
            get { return id; }
        }

        private int parentId;
        public int ParentId
        {
            get {return parentId;}
            set {parentId = value;}
        }

        private Dictionary<string, object> dataRow;

        protected  Dictionary<string, object> Values
        {
            set {dataRow = value;}
            get {return dataRow;}
        }
        

        protected virtual void LoadFromDatabase()
        {

        }
        

        private string name = string.Empty;
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string objectHierarchy = null;
        /// <summary>
        /// Built on first read and then kept for the life of the instance.
        /// </summary>
        public virtual string ObjectHierarchy
        {
            get
            {
                if (objectHierarchy == null)
                {
                    objectHierarchy = BuildHierarchy(this.GetType().Name, Id.ToString());
                }
                return objectHierarchy;
            }
        }

        public static DataTable GetReportGroups()
        {
            Hashtable props = new Hashtable();
            ReportHierarchy manager = new ReportHierarchy(DbConnection.ConnectionString_ReportingDB());
            props.Add("ReportingDB", DbConnection.ConnectionString_ReportingDB());           
            props.Add("UserName", Manager.CurrentUser);
            return manager.GetGroups("ReportGroupIsDeleted=0");  
        }

        /// <summary>
        /// Starts with the object's own type and key, then climbs one level at a time through the
        /// first parent until a level has none. For example, type T with key 7 and a single parent
        /// of type G with key 3 gives "T,7,G,3". Only the first parent is followed when a node has
        /// several.
        /// </summary>
        public static string BuildHierarchy(string _objectTypeName, string _objectKey)
        {
             Hashtable props = new Hashtable();
            ReportHierarchy manager = new ReportHierarchy(DbConnection.ConnectionString_ReportingDB());
            string hierarchystring = string.Format("{0},{1}", _objectTypeName, _objectKey);
            props.Add("ReportingDB", DbConnection.ConnectionString_ReportingDB());
            props.Add("UserName", Manager.CurrentUser);          
            DataTable dtreportgroups = Manager.GetReportGroups();
            for (USM_TreeNode[] nodes = manager.GetUpperHierarchy(_objectTypeName, _objectKey, dtreportgroups); nodes != null && nodes.Length > 0; nodes = nodes[0].Parents)
            {
                hierarchystring += string.Format(",{0},{1}", nodes[0].ObjectType, nodes[0].ObjectKey);
            }
            return hierarchystring;
        }
        
    }
}
