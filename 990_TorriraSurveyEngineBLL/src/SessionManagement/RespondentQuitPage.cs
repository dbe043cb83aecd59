using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents the quit page
    /// </summary>
    [Serializable]
    public class RespondentQuitPage : RespondentPage
    {

    }
}
