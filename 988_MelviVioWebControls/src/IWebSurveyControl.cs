using Evsano.API.SurveyEngine;
using System.Collections.Generic;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls
{
    /// <summary>
    /// MelviVio web specific methods that all controls in this assembly must support, and all webcontrols should support too.
    /// </summary>
    public interface IWebSurveyControl : ISurveyControl
    {
        /// <summary>
        /// Gets a collection of client side javascript logic definitions which are defined via properties in this questions' design mode controls.
        /// These properties provide the client side logic toggles in question and command buttons. Returns an empty list if no logic is defined.
        /// </summary>
        /// <returns>A collection of client side javascript logic definitions or an empty collection if no logic is defined.</returns>
        System.Collections.Generic.IEnumerable<ClientSkipLogicDefinition> GetClientSideLogicDefinitions();

        /// <summary>
        /// Gets a collection of javascript includes which this question requires in order to function.
        /// </summary>
        /// <returns>A collection of javascript includes required for a question to function.</returns>
        IEnumerable<string> GetJavascriptPrerequisites();

        /// <summary>
        /// Gets whether to show per-question custom renders or not.
        /// </summary>
        bool SupportQuestionCss { get; }

        /// <summary>
        /// Gets the URL for the folder holding the scripts.
        /// </summary>
        string ScriptsBaseDirectory { get; }

        /// <summary>
        /// Returns css contents required for question based customization.
        /// </summary>
        /// <returns>string of css contents.</returns>
        string RenderQuestionCss();
    }
}
