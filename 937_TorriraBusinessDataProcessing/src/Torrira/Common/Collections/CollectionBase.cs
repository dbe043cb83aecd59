using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace Torrira.Common.Collections
{
	/// <summary>
	/// Base class for items that can reside in <see cref="Torrira.Common.Collections.CollectionBaseCustom"/>.
	/// </summary>
	[ Serializable ]						//added for .Remoting - (keep serializable!)
	public abstract class BaseCollectionItem
	{
		protected abstract FieldInfo[] GetFields();

		/// <summary>
		/// Fills each field listed by GetFields from the column of the same name. Only int, bool,
		/// DateTime, double and string fields are set, and any conversion or missing-column error
		/// is ignored, so that field keeps its value.
		/// </summary>
		public virtual void FromDataRow(DataRow _row)
		{
			foreach(FieldInfo info in GetFields())
			{
				try
				{
					if(info.FieldType == typeof(int))
						info.SetValue(this, Convert.ToInt32(_row[info.Name]));
					else if(info.FieldType == typeof(bool))
						info.SetValue(this, Convert.ToBoolean(_row[info.Name]));
					else if(info.FieldType == typeof(DateTime))
						info.SetValue(this, Convert.ToDateTime(_row[info.Name]));
					else if(info.FieldType == typeof(System.Double))
						info.SetValue(this, Convert.ToDouble(_row[info.Name]));
					else if (info.FieldType == typeof(System.String))
						info.SetValue(this, _row[info.Name].ToString());
				}
				catch{}
			}
		}
	}

    /// <summary>
    /// Custom implementation of collection.
    /// </summary>
    [ Serializable ]						//added for .Remoting - (keep serializable!)
    public abstract class CollectionBaseCustom : CollectionBase
    {
        /// <summary>
        /// Creates <see cref="System.Data.DataTable"/> from this collection.
        /// </summary>
        /// <param name="_tableName">name of new data table</param>
        /// <returns><see cref="System.Data.DataTable"/></returns>
		public DataTable ToDataTable(string _tableName)
		{
			return (new CollectionBaseToDataTable(this)).ToDataTable(_tableName);
		}

		/// <summary>
		/// Rebuilds the collection from the table. A null table leaves it empty.
		/// </summary>
		public virtual void FromDataTable(DataTable _table)
		{
            

			//first clear all items
			Clear();

		    //check input
			if(_table == null)return;
		
			//add collection item for each data row in table
			foreach(DataRow row in _table.Rows)
			{
				//create new collection item
				string itemAssemblyName = (string)row["CollectionItemAssemblyName"];
				// Each row names the item's assembly and type, which must have a public
				// parameterless constructor. The type lookup throws when the type is not found and
				// ignores case.
				string itemTypeName = (string)row["CollectionItemTypeName"];
				BaseCollectionItem item = (BaseCollectionItem)Assembly.Load(itemAssemblyName).GetType(itemTypeName, true, true).GetConstructor(new Type[]{}).Invoke(null);
			
				//populate new item with data from data row
				item.FromDataRow(row);

				//add new item to collection
				List.Add(item);
			}
		}
    }
}
