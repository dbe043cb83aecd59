/*
 * Keeps case-insensitive registries of object types and actions. Each name is stored lowercased
 * and only once, and validating a name that was never registered throws.
 */
using System.Collections.Generic;

namespace Torrira.Security
{
    class ParamValidator
    {
        List<string> objectTypes = new List<string>();
        List<string> actions = new List<string>();

        /// <summary>
        /// A null argument fails with NullReferenceException from ToLower before any lookup
        /// happens.
        /// </summary>
        public void ValidateObjectType(string _objectType)
        {
            if (!objectTypes.Contains(_objectType.ToLower()))
                throw new System.Exception(string.Format("Object type {0} not registered in SecurityManager", _objectType));
        }

        public void ValidateAction(string _action)
        {
            if (!actions.Contains(_action.ToLower()))
                throw new System.Exception(string.Format("Action {0} not registered in SecurityManager", _action));
        }

        public void RegisterObjectType(string _objectType)
        {
            // Checking before adding keeps each name once, so registering "Read" and then "READ"
            // stores only "read".
            if (!objectTypes.Contains(_objectType.ToLower()))
                objectTypes.Add(_objectType.ToLower());
        }

        public void RegisterAction(string _action)
        {
            if (!actions.Contains(_action.ToLower()))
                actions.Add(_action.ToLower());
        }
    }
}
