/*
 * Converts a collection of items derived from BaseCollectionItem to and from a DataTable. Export
 * is handed to CollectionBaseToDataTable, while import rebuilds each item from the assembly and
 * type names stored in its row and then lets the item fill itself from that row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Torrira.Common.Collections
{

    [Serializable()]
    public abstract class CollectionBaseCustom : System.Collections.CollectionBase
    {
        public System.Data.DataTable ToDataTable(string _tableName)
        {
            CollectionBaseToDataTable _toDataTable = new CollectionBaseToDataTable(this);
            return _toDataTable.ToDataTable(_tableName);
        }

        public virtual void FromDataTable(DataTable _table)
        {
            // The list is cleared before the null check, so a null table leaves the collection
            // empty rather than unchanged.
            this.Clear();
            if (_table != null)
            {
                foreach (DataRow dataRow in _table.Rows)
                {
                    // Each row must carry both string columns. The type lookup ignores case and
                    // throws if the type cannot be found.
                    string assemblyName = (string)dataRow["CollectionItemAssemblyName"];
                    string typeName = (string)dataRow["CollectionItemTypeName"];
                    Type itemType = Assembly.Load(assemblyName).GetType(typeName, true, true);
                    if (!typeof(BaseCollectionItem).IsAssignableFrom(itemType))
                        throw new InvalidCastException(string.Format("Type '{0}' is not a {1}.", itemType.FullName, typeof(BaseCollectionItem).Name));
                    // The item type needs a public parameterless constructor, because
                    // GetConstructor with an empty type array only finds public instance
                    // constructors.
                    BaseCollectionItem baseCollectionItem = (BaseCollectionItem)itemType.GetConstructor(new Type[0]).Invoke((object[])null);
                    baseCollectionItem.FromDataRow(dataRow);
                    base.List.Add(baseCollectionItem);
                }
            }
        }
    }
}
