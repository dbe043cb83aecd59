/*
 * Sends logins to the "/Home/Login" route instead of the default pages.
 */
namespace Torrira.SurveyEngine.Web
{
    public class S2LoginProvider : SELoginProvider
    {
        protected override string GetLoginURL()
        {
            return "/Home/Login";
        }
    }
}
