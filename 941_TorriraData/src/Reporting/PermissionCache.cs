/*
 * Caches yes/no permission answers per object type, object key, current user and permission code
 * in an in-memory dictionary. Contains tells a cached answer apart from an unknown one, because
 * Get returns false for both a stored false and a missing key.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class PermissionCache
    {
        Dictionary<string, bool> cache = new Dictionary<string, bool>();

        public PermissionCache()
        {
        }

        /// <summary>
        /// The key format is type:key:user:code, so the same object checked for two permission
        /// codes gives two entries.
        /// </summary>
        private string GetKey(string _objectTypeName, string _objectKey, string _permissionCode)
        {
            return _objectTypeName + ":" + _objectKey + ":" + Manager.CurrentUser + ":" + _permissionCode;
        }

        public void Add( string _objectTypeName, string _objectKey, string _permissionCode, bool _permitted )
        {
            Add( GetKey( _objectTypeName, _objectKey, _permissionCode ), _permitted );
        }
        /// <summary>
        /// A null key is ignored. A repeated key overwrites the previous answer.
        /// </summary>
        public void Add( string _key, bool _permitted )
        {
            if ( _key == null )
            {
                return;
            }
            if ( cache.ContainsKey( _key ) )
            {
                cache[_key] = _permitted;
            }
            else
            {
                cache.Add(_key, _permitted);
            }
        }

        /// <summary>
        /// Returns the composed key when an answer is cached and null otherwise. Use this to tell
        /// "not cached" from "denied".
        /// </summary>
        public string Contains( string _objectTypeName, string _objectKey, string _permissionCode )
        {
            string key = GetKey( _objectTypeName, _objectKey, _permissionCode );
            if ( cache.ContainsKey(key) )
            {
                return key;
            }
            return null;
        }

        public bool Get( string _objectTypeName, string _objectKey, string _permissionCode )
        {
            return Get( GetKey( _objectTypeName, _objectKey, _permissionCode ) );
        }

        /// <summary>
        /// A missing key yields false, so an unknown permission reads as not permitted.
        /// </summary>
        public bool Get( string _key )
        {
            bool permitted = false;
            if ( cache.ContainsKey(_key))
            {
                permitted = cache[_key];
            }
            return permitted;
        }
    }

}
