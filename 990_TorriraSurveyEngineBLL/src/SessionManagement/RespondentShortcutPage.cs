using System;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents a shortcut page
    /// </summary>
    [Serializable]
    public class RespondentShortcutPage : RespondentPage
    {
        /// <summary>
        /// Tells where a shortcut page exits to.
        /// </summary>
        public ShortcutExitToType ShortcutExitTo { get; set; }
    }
}
