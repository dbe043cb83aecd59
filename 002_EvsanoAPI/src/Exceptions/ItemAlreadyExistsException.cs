using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// Thrown by the data facades when an item with the same name or key already exists; the
    /// portal's controllers catch it to show the duplicate to the user.
    /// </summary>
    public class ItemAlreadyExistsException : ApplicationException
    {
        public ItemAlreadyExistsException()
        {
        }

        public ItemAlreadyExistsException(string message) : base(message)
        {
        }

        public ItemAlreadyExistsException(Exception innerException) : base(string.Empty, innerException)
        {
        }

        /// <summary>An item of this type already stands under this name; a null type (the
        /// exclusion list passes none, only the duplicate field) leaves the type out.</summary>
        public ItemAlreadyExistsException(Type itemType, string itemName)
            : base(string.Format("{0}'{1}' already exists.", itemType != null ? itemType.Name + " " : string.Empty, itemName))
        {
            ItemName = itemName;
        }

        /// <summary>The name that already stands (the exclusion list's duplicate field), as the portal's editors mark it.</summary>
        public string ItemName { get; }
    }
}
