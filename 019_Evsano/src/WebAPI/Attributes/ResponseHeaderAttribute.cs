using System;
using System.Net;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Represents an attribute that applies to any element, with which you can document the expected response headers produced as the result of running the attributed portion of code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class ResponseHeaderAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseHeaderAttribute"/> class. 
        /// </summary>
        public ResponseHeaderAttribute(HttpStatusCode statusCode, string name, string description = "")
        {
            // Several of these attributes may sit on one method, one per status code and header
            // pair, to document the headers of each response.
            this.StatusCode = statusCode;
            this.Name = name;
            this.Description = description;
        }

        /// <summary>
        /// Gets the name of the response header.
        /// </summary>
        /// <value>
        /// The name of the response header.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the status code.
        /// </summary>
        /// <value>
        /// The status code.
        /// </value>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
}
