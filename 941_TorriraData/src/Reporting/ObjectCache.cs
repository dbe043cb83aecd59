/*
 * Caches Object instances per type name, object Id and current user in an in-memory dictionary.
 * Add derives the key from the object's own Id, and Contains and Get rebuild the same key from a
 * type name and an id.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class ObjectCache
    {
        Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public ObjectCache()
        {
        }

        /// <summary>
        /// The key format is type:id:user. The same object cached under two users gives two
        /// entries.
        /// </summary>
        private string GetKey(string _objectTypeName, int _objectId)
        {
            return _objectTypeName + ":" + _objectId.ToString() + ":" + Manager.CurrentUser;
        }

        /// <summary>
        /// A null object is ignored. An object with an Id already cached for this type and user
        /// replaces the earlier one.
        /// </summary>
        public void Add( string _objectTypeName, Object _object )
        {
            if ( _object == null )
            {
                return;
            }
            string key = GetKey( _objectTypeName, _object.Id );
            if ( cache.ContainsKey( key ) )
            {
                cache[key] = _object;
            }
            else
            {
                cache.Add(key, _object);
            }
        }

        /// <summary>
        /// Returns the composed key when it is present and null otherwise, so the key can be passed
        /// to Get(key).
        /// </summary>
        public string Contains( string _objectTypeName, int _objectId )
        {
            string key = GetKey( _objectTypeName, _objectId );
            if ( cache.ContainsKey(key) )
            {
                return key;
            }
            return null;
        }

        public Object Get( string _objectTypeName, int _objectId )
        {
            return Get( GetKey( _objectTypeName, _objectId ) );
        }

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public Object Get( string _key )
        {
            Object obj = null;
            if ( cache.ContainsKey(_key))
            {
                obj = cache[_key];
            }
            return obj;
        }
    }

}
