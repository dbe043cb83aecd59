/*
 * Sends a signed-in user to the external analytics service through single sign-on, and lets admins
 * publish a survey's or project's data there. The GET publish action shows a form built from the
 * item id, status and project flag. The POST action acts only on a valid model when all cases are
 * requested or the survey is live. It then builds an extraction type and either updates the
 * project's dataset with freshly read metadata or replaces the survey's dataset for the session
 * client. Both publish actions always return the form view.
 */
using A4Survey.Filters;
using A4Survey.Models;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Framework;
using System.Web.Mvc;
using A4Survey.Areas.Home.Models;
using Torrira.SAT.BLL;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Home
{
    public class AnalyticsController : Controller
    {
        public ActionResult AnalyticsRedirect()
        {
            // Both analytics ids in the session must be non-blank; if either is missing the user
            // is sent home instead.
            if (!string.IsNullOrWhiteSpace(Session.MarketSight.AccountId)
                && !string.IsNullOrWhiteSpace(Session.MarketSight.UserId))
            {
                // The single sign-on URL is requested for the platform user id, not for the
                // analytics account or user id checked above.
                var sso = DataContext.Current.MarketSight.GetSingleSignOnUrl(Session.User.Id);
                return Redirect(sso);
            }

            return LoginManager.RedirectToHome(ControllerContext);
        }

        [AdminAuthorizationFilter]
        public ActionResult PublishInMarketSight(int itemId, int itemStatus, bool isProject)
        {
            return View(new PublishInMarketSightModel(itemId, itemStatus, isProject));
        }

        [HttpPost]
        [AdminAuthorizationFilter]
        [CloseDialogFilter]
        public ActionResult PublishInMarketSight(PublishInMarketSightModel model)
        {
            if (ModelState.IsValid)
            {
                // The stored int status is cast to SurveyStatus, and that value is kept under the
                // name isCurrent.
                var isCurrent = (SurveyStatus)model.ItemStatus;

                // Publishing happens only when all cases are requested or the item is live;
                // otherwise nothing is sent and the form is just shown again.
                if (model.CasesExtractionType == MarketSightCasesExtractionType.All || isCurrent == SurveyStatus.Live)
                {
                    // Variables and cases are always replaced; ReplaceDataset (giving ReplaceAll,
                    // a new dataset) is added only when the model asks for it.
                    MarketSightExtractionType extractionType = MarketSightExtractionType.ReplaceBoth;

                    if (model.ReplaceDataset)
                    {
                        extractionType |= MarketSightExtractionType.ReplaceDataset;
                    }

                    if (model.IsProject)
                    {
                        // Projects look up their dataset first, because the metadata is read by
                        // the dataset's own Id and not by the project id.
                        var dto = DataContext.Current.MarketSight.GetDatasetInfo(model.ItemId, model.IsProject);
                        var xmlBuffer = DataContext.Current.MarketSight.GetDatasetMetaData(dto.Id);

                        MarketSightUpdateInfoDTO updateInfoDTO = new MarketSightUpdateInfoDTO()
                        {
                            ProjectId = model.ItemId,
                            CasesExtractionType = model.CasesExtractionType, 
                            MetaData = xmlBuffer,
                            ExtractionType = extractionType
                        };

                        MultiModeContext.System.UpdateProjectMarketSightDataset(model.ItemId, updateInfoDTO);
                    }
                    else
                    {
                        // Surveys are replaced through the helper, using the session's client and
                        // user.
                        System.Web.Mvc.Html.SurveyHelper.ReplaceMarketSightDataset(Session.ClientId, Session.User.Id, model.ItemId, model.CasesExtractionType, extractionType);
                    }
                }
            }
            // Reached on every path, including an invalid model, so the posted values are shown
            // again.
            return View(model);
        }
    }
}
