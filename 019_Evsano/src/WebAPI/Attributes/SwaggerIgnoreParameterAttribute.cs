using System;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Ignore a parameter in the documentation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class SwaggerIgnoreParameterAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwaggerIgnoreParameterAttribute"/> class.
        /// </summary>
        public SwaggerIgnoreParameterAttribute()
        {
        }
    }
}
