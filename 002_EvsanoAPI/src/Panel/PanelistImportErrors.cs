using System;
using System.Web.Security.AntiXss;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Data object representing a error of a panelist import error
    /// </summary>
    public class PanelistImportErrors
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorType"></param>
        /// <param name="message"></param>
        public PanelistImportErrors(UpdatePanelistError errorType, String message)
        {
            ErrorType = errorType;
            // The message is HTML-encoded once, here, so pages can show it as markup without
            // encoding it again. Setting Message afterwards through the property skips this
            // encoding.
            Message = AntiXssEncoder.HtmlEncode(message, false);

        }

        /// <summary>
        /// Uid of the error message
        /// </summary>
        public UpdatePanelistError ErrorType { get; set; }

        /// <summary>
        /// Error message
        /// </summary>
        public string Message { get; set; }
    }
}
