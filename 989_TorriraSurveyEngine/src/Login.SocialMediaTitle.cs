using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine
{
    public partial class Login
    {
        /// <summary>
        /// The social media title of the survey link (its token, else the "smt" parameter), which the
        /// mobile login page puts in its meta tags.
        /// </summary>
        public string SocialMediaTitle { get { return new SurveyEngineRequest().SocialMediaTitle; } }
    }
}
