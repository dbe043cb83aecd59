/*
 * Caches hierarchy strings per object type, object key and current user in an in-memory
 * dictionary. Callers can call Contains to get the composed key and then pass it to Get(key), or
 * they can pass type and key directly each time.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class HierarchyCache
    {
        Dictionary<string, string> cache = new Dictionary<string, string>();

        public HierarchyCache()
        {
        }

        /// <summary>
        /// The key joins the type, the key and Manager.CurrentUser with colons, for example
        /// "Report:12:" followed by the user. Each user therefore gets separate entries.
        /// </summary>
        public string GetKey(string _objectTypeName, string _objectKey)
        {
            return _objectTypeName + ":" + _objectKey + ":" + Manager.CurrentUser;
        }

        public void Add( string _objectTypeName, string _objectKey, string _hierarchy )
        {
            Add(GetKey( _objectTypeName, _objectKey ), _hierarchy);
        }
        /// <summary>
        /// A null key is ignored. An existing key is overwritten, so adding the same key twice
        /// keeps the last hierarchy.
        /// </summary>
        public void Add( string _key, string _hierarchy )
        {
            if ( _key == null )
            {
                return;
            }
            if ( cache.ContainsKey( _key ) )
            {
                cache[_key] = _hierarchy;
            }
            else
            {
                cache.Add(_key, _hierarchy);
            }
        }

        /// <summary>
        /// Returns the composed key when it is present and null otherwise, so the result can be
        /// passed straight to Get.
        /// </summary>
        public string Contains( string _objectTypeName, string _objectKey )
        {
            string key = GetKey( _objectTypeName, _objectKey );
            if ( cache.ContainsKey(key) )
            {
                return key;
            }
            return null;
        }

        public string Get( string _objectTypeName, string _objectKey )
        {
            return Get( GetKey( _objectTypeName, _objectKey ) );
        }

        /// <summary>
        /// Returns "" for a missing key, so a missing entry and a stored empty hierarchy look the
        /// same to the caller.
        /// </summary>
        public string Get( string _key )
        {
            string hierarchy = "";
            if ( cache.ContainsKey(_key))
            {
                hierarchy = cache[_key];
            }
            return hierarchy;
        }
    }
}
