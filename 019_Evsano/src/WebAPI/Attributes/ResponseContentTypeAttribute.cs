using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Documents the supported response content types of a method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class ResponseContentTypeAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseContentTypeAttribute"/> class.
        /// </summary>
        /// <param name="contentTypes">Types of the response content.</param>
        public ResponseContentTypeAttribute(params string[] contentTypes)
        {
            // Holds the caller's array as passed; calling the constructor with no arguments gives
            // an empty array, not null.
            this.ContentTypes = contentTypes;
        }

        /// <summary>
        /// Gets the collection of content types that the associated method may produce in its response.
        /// </summary>
        /// <value>
        /// The content types.
        /// </value>
        public IEnumerable<string> ContentTypes { get; } = Enumerable.Empty<string>();
    }
}
