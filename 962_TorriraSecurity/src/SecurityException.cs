/*
 * Defines an exception whose message records the denied action along with either the target
 * object's type and key, or the object type plus its parent's type and key.
 */
using System;

namespace Torrira.Security
{
    public class SecurityException : Exception
    {
        public SecurityException(string _objectType, string _objectKey, string _action) : base(string.Format("SecurityException: _objectType={0}; _objectKey={1}; _action={2}", _objectType, _objectKey, _action))
        {
        }

        public SecurityException(string _objectType, string _parentObjectType, string _parentObjectKey, string _action) : base(string.Format("SecurityException: _objectType={0}; _parentObjectType={1}; _parentObjectKey={2}; _action={3}", _objectType, _parentObjectType, _parentObjectKey, _action))
        {
        }
    }
}
