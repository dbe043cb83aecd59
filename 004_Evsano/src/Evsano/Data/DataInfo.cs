/*
 * Holds one row of named values in a serializable dictionary whose keys match case-insensitively
 * under the current culture. Every read, write, test and removal upper-cases the name first.
 * Reading a null or missing name returns null instead of throwing. An instance can be built empty,
 * copied from another instance, from a DataRow or from any string-keyed dictionary; a null source
 * raises an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Util;

namespace Evsano.Data
{
   /// <summary>
   /// Handy wrapper around a dictionary object to store row information with case insensitive columnname key
   /// </summary>
   [Serializable]
   public class DataInfo
   {
      #region Internal Fields

      private SerializableDictionary<string, object> items;

      #endregion

      #region Constructors

      public DataInfo()
      {
         items = new SerializableDictionary<string, object>(GetComparer());
      }

      public DataInfo(DataInfo _src )
      {
         if( _src == null )
         {
            throw new Exception("You cannot create a DataInfo instance from a null DataInfo");
         }

         items = new SerializableDictionary<string, object>( _src.items, GetComparer() );
      }

      public DataInfo( DataRow _dr )
      {
         if( _dr == null )
         {
            throw new Exception("You cannot create a DataInfo instance from a null DataRow");
         }

         items = new SerializableDictionary<string, object>(GetComparer());

         foreach( DataColumn col in _dr.Table.Columns )
         {
            // Each column is read by its upper-cased name and stored under that name, so rows
            // built here list upper-case column names in Keys.
            items[col.ColumnName.ToUpper()] = _dr[col.ColumnName.ToUpper()];
         }
      }

      public DataInfo( IDictionary<string, object> _items )
      {
         if( _items == null )
         {
            throw new Exception("You cannot create a DataInfo instance from a null Dictionary");
         }

         // The source's keys keep their original casing here, unlike keys written through the
         // indexer.
         items = new SerializableDictionary<string, object>( _items, GetComparer() );
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// indexer for dataInfo objects( i.e. myInfo["myColumn"] ) to retreive data items
      /// </summary>
      public object this[string _columnName]
      {
         get
         {
            if( _columnName != null && items.ContainsKey(_columnName.ToUpper()) )
               return items[_columnName.ToUpper()];

            return null;
         }
         set { items[_columnName.ToUpper()] = value; }
      }

      public bool ContainsKey(string _key)
      {
         return _key != null && items.ContainsKey(_key.ToUpper());
      }

      public bool Remove(string _key)
      {
         if( _key != null && items.ContainsKey(_key.ToUpper()) )
         {
            items.Remove(_key.ToUpper());
            return true;
         }
         return false;
      }

      #endregion

      /// <summary>
      /// Because matching ignores case, lookups still find keys that the dictionary and copy
      /// constructors stored unchanged.
      /// </summary>
      private IEqualityComparer<string> GetComparer()
      {
         return StringComparer.CurrentCultureIgnoreCase;
      }

      /// <summary>
      /// Exposes the stored spelling of each key: upper-case for entries added via the indexer or
      /// DataRow constructor, original for those from the dictionary constructor.
      /// </summary>
      public Dictionary<string, object>.KeyCollection Keys
      {
         get { return items.Keys; }
      }
   }
}
