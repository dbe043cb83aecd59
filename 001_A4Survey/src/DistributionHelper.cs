using Evsano.API.Enums;
using Evsano.Utilities;

namespace A4Survey
{
    public class DistributionHelper
    {
        /// <summary>
        /// Gets the survey link for distribution.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="distributionId">The distribution identifier.</param>
        /// <param name="socialMediaTitle">The social media title.</param>
        /// <returns></returns>
        public static string GetSurveyLinkForDistribution(int clientId, int surveyId, int distributionId,string socialMediaTitle="")
        {
            return $"{System.Web.Mvc.Html.ViewHelpers.GetSurveyEngineUrl(surveyId)}?st={Encrypter.GetEncryptedSurveyToken(clientId, surveyId, distributionId, socialMediaTitle)}";
        }

        /// <summary>
        /// Gets the distribution pop up.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="distributionId">The distribution identifier.</param>
        /// <param name="distributionType">Type of the distribution.</param>
        /// <param name="text">The text.</param>
        /// <param name="linkText">The link text.</param>
        /// <param name="cancelText">The cancel text.</param>
        /// <param name="frequency">The frequency.</param>
        /// <returns></returns>
        public static string GetDistributionPopUp(int clientId, int surveyId, int distributionId, DistributionPopUpType distributionType, string text, string linkText, string cancelText, int frequency)
        {
            var popUp = string.Empty;

            switch (distributionType)
            {
                case DistributionPopUpType.Link:
                    popUp = $"<a href='{GetSurveyLinkForDistribution(clientId, surveyId, distributionId)}' target='_blank'>{linkText}</a>";
                    break;
                case DistributionPopUpType.Dialog:
                    popUp = string.Format(Resources.Snippets.DialogDistributionPopUp, text, cancelText, GetSurveyLinkForDistribution(clientId, surveyId, distributionId), linkText, frequency);
                    break;
                case DistributionPopUpType.NotificationBarTop:
                    popUp = string.Format(Resources.Snippets.NotificationBarDistributionPopUp, text, cancelText, GetSurveyLinkForDistribution(clientId, surveyId, distributionId), linkText, frequency, "top", "bottom");
                    break;
                case DistributionPopUpType.NotificationBarBottom:
                    popUp = string.Format(Resources.Snippets.NotificationBarDistributionPopUp, text, cancelText, GetSurveyLinkForDistribution(clientId, surveyId, distributionId), linkText, frequency, "bottom", "top");
                    break;
            }
            return popUp;
        }
    }
}
