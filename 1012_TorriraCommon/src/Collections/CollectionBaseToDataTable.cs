/*
 * Flattens a collection of BaseCollectionItem objects into one DataTable by reflection. Two
 * columns record each item's assembly and type. Each field returned by the item's non-public
 * GetFields method gets its own column, created the first time any item lists that field.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace Torrira.Common.Collections
{
    /// <summary>
    /// Writes a CollectionBaseCustom to a DataTable in the form its FromDataTable reads back: the
    /// item's assembly and type name, and one column per field the item lists in GetFields.
    /// </summary>
    public class CollectionBaseToDataTable
    {
        private readonly CollectionBase collection;

        public CollectionBaseToDataTable(CollectionBase _collection)
        {
            collection = _collection;
        }

        public DataTable ToDataTable(string _tableName)
        {
            DataTable table = new DataTable(_tableName);
            table.Columns.Add("CollectionItemAssemblyName", typeof(string));
            table.Columns.Add("CollectionItemTypeName", typeof(string));
            // GetFields is looked up once on BaseCollectionItem and invoked on each item, so an
            // override in a derived item is the one that runs.
            MethodInfo getFields = typeof(BaseCollectionItem).GetMethod("GetFields", BindingFlags.Instance | BindingFlags.NonPublic);
            // Every element must be a BaseCollectionItem; the foreach cast throws for any other
            // type.
            foreach (BaseCollectionItem item in collection)
            {
                DataRow row = table.NewRow();
                row["CollectionItemAssemblyName"] = item.GetType().Assembly.FullName;
                row["CollectionItemTypeName"] = item.GetType().FullName;
                foreach (FieldInfo field in (FieldInfo[])getFields.Invoke(item, null))
                {
                    if (!table.Columns.Contains(field.Name))
                        table.Columns.Add(field.Name, Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType);
                    // A null field value is stored as DBNull. Columns for fields that this item
                    // does not list also keep their DBNull default in its row.
                    row[field.Name] = field.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
