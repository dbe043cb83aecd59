/*
 * Defines an exception type that is constructed from an address string.
 */
using Torrira.Resources;
using System;

namespace Torrira.EmailManagement.Business.Exceptions
{
    public class AddressBlackListed : Exception
    {
        public AddressBlackListed(string address)
        {
        }
    }
}
