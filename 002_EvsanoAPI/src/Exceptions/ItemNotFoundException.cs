/*
 * Builds a not-found message from the ItemNotFound resource text plus an optional parenthesised
 * suffix naming whichever of the id and the name are present.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.Exceptions
{
    public class ItemNotFoundException : ApplicationException
    {
        /// <summary>
        /// Passes an empty base message; Message is overridden anyway, so only the inner exception
        /// is kept from this call.
        /// </summary>
        public ItemNotFoundException(Exception innerException) : base(string.Empty, innerException)
        {
        }

        public ItemNotFoundException(int? itemId = null, string itemName = "")
        {
            ItemId = itemId;
            ItemName = itemName;
        }

        public int? ItemId { get; set; }
        public string ItemName { get; set; }

        public override string Message
        {
            get
            {
                List<string> itemInfo = new List<string>();
                if (ItemId.HasValue)
                {
                    itemInfo.Add(string.Format("Id: {0}", ItemId));
                }
                if (!string.IsNullOrEmpty(ItemName))
                {
                    itemInfo.Add(string.Format("Name: {0}", ItemName));
                }

                string param = string.Empty;
                if (itemInfo.Count > 0)
                {
                    param = string.Format("({0})", string.Join(", ", itemInfo));
                }

                // For example, Id 5 and Name Survey give the ItemNotFound text followed by (Id: 5,
                // Name: Survey). With neither set, param is empty and Trim drops the trailing
                // space.
                return string.Format("{0} {1}", Resources.Exceptions.ItemNotFound, param).Trim();
            }
        }
    }
}
