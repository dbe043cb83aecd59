/*
 * Formats the item name into the resource fetched by the key InvalidEmpty. If that key is missing,
 * GetString returns null and string.Format throws ArgumentNullException.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class ItemEmptyException : ApplicationException
    {
        public Type ItemType { get; set; }
        public string ItemName { get; set; }

        public ItemEmptyException(Type type, string name)
        {
            ItemType = type;
            ItemName = name;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.ResourceManager.GetString("InvalidEmpty"), this.ItemName);
            }
        }
    }
}
