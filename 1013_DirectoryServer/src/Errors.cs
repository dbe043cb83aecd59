/*
 * Defines the directory client's exceptions and two helpers for flattening exception chains. Each
 * exception fixes its DirectoryServerErrorCodes value in its constructor, so a handler that
 * catches DSException can branch on ErrorCode. The file also adds two extension methods that reach
 * SortedList members through ISortedListEx.
 */
using System;

// The exceptions the directory client throws, each carrying its DirectoryServerErrorCodes value,
// and the stack-trace helper its messages use. No file of the first commit holds them.
namespace Torrira.Errors.DirectoryServer
{
    public class DSException : Exception
    {
        public DSException(DirectoryServerErrorCodes code, string message) : base(message)
        {
            ErrorCode = code;
        }

        /// <summary>
        /// A get-only property, set once by the constructor.
        /// </summary>
        public DirectoryServerErrorCodes ErrorCode { get; }
    }

    public class DSConnectionException : DSException
    {
        public DSConnectionException(string message) : base(DirectoryServerErrorCodes.ConnectionError, message) { }
    }

    public class DSItemCreationException : DSException
    {
        public DSItemCreationException(string message) : base(DirectoryServerErrorCodes.ItemCreationError, message) { }
    }

    public class DSItemModificationException : DSException
    {
        public DSItemModificationException(string message) : base(DirectoryServerErrorCodes.ItemModificationError, message) { }
    }

    public class DSItemDeletionException : DSException
    {
        public DSItemDeletionException(string message) : base(DirectoryServerErrorCodes.ItemDeletionError, message) { }
    }

    public class DSItemStateException : DSException
    {
        public DSItemStateException(string message) : base(DirectoryServerErrorCodes.ItemStateError, message) { }
    }
}

namespace Torrira.Common.Exceptions
{
    public static class ExceptionTracer
    {
        /// <summary>The message and stack of an exception and of each inner one.</summary>
        public static string GetStackTrace(Exception e)
        {
            string text = "";
            // Walks the InnerException chain from the outermost exception inward; a null exception
            // gives an empty string.
            for (Exception current = e; current != null; current = current.InnerException)
            {
                text += current.GetType().FullName + ": " + current.Message + "\n" + current.StackTrace + "\n";
            }
            return text;
        }

        public static string GetMessage(Exception e)
        {
            // Recursive: the messages are joined by single spaces, outermost first. A null e
            // throws NullReferenceException.
            return e.InnerException == null ? e.Message : e.Message + " " + GetMessage(e.InnerException);
        }
    }
}

namespace Torrira.Common.Collections
{
    /// <summary>The SortedList members that callers reach through ISortedListEx.</summary>
    public static class SortedListExExtensions
    {
        public static bool ContainsKey(this ISortedListEx list, object key)
        {
            // Forwards to the list's own Contains.
            return list.Contains(key);
        }

        public static object GetKey(this ISortedListEx list, int index)
        {
            // The cast throws InvalidCastException unless the object is a
            // System.Collections.SortedList, and index must lie between 0 and Count-1.
            return ((System.Collections.SortedList)list).GetKey(index);
        }
    }
}
