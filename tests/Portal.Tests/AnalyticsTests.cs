using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using A4Survey.Areas.Survey.Models;
using Aspose.Cells;
using Evsano.API.DTO.NpsAnalytics;
using Evsano.API.DTO.TextHighlighter;
using Evsano.API.Enums;
using Xunit;

namespace Portal.Tests
{
    // The survey analytics pages (jobs 31 to 33): their controllers and the exports they write, on what runs without
    // SQL Server.
    public class AnalyticsTests
    {
        // Job 32: while the client's reporting replication cannot be read as running (no client database answers),
        // the heat map page's status check shows the status warning and does not try to re-add the survey's
        // replication.
        [Fact]
        public void HeatMapStatusCheckWarnsWhileTheClientsReplicationIsOff()
        {
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.Unknown);
            Evsano.Data.DataContext.Initialize(new Torrira.StateManagement.InMemoryCacheProvider(), new Torrira.StateManagement.InMemoryContextInfoProvider { ClientId = 3, UserId = 5 }, new Torrira.StateManagement.InMemoryCacheProvider(), "A4Survey");
            PortalTestContext.NewSession().ClientId = 3;
            var controller = new A4Survey.Controllers.Survey.ImageHeatMap.ImageHeatMapController();

            var result = Assert.IsType<PartialViewResult>(controller.VerifySurveyStatus(12));

            var model = Assert.IsType<StatusWarningModel>(result.Model);
            Assert.Equal(12, model.SurveyId);
            Assert.Equal(ReplicationStatus.ClientInactive, model.ReplicationStatus);
        }

        // Job 31: the NPS export's score row counts promoters, passives and detractors as the score data names them.
        [Fact]
        public void NpsExportCountsEachScoreCategory()
        {
            var score = Evsano.Data.Helpers.NpsAnalyticsHelper.GetNpsScoreData(new NpsStatistics { Total = 10, TotalPromoters = 5, TotalDetractors = 2 });
            var helper = new System.Web.Mvc.Html.NpsAnalyticsExportHelper(new A4Survey.Helpers.SimpleChartProvider());

            Assert.Equal(5, helper.GetNpsCategoryCount(score.NpsScoreItemsList, Evsano.API.Enums.NpsAnalytics.NpsCategory.Promoters));
            Assert.Equal(3, helper.GetNpsCategoryCount(score.NpsScoreItemsList, Evsano.API.Enums.NpsAnalytics.NpsCategory.Passives));
            Assert.Equal(20.0, helper.GetNpsCategoryPecentage(score, Evsano.API.Enums.NpsAnalytics.NpsCategory.Detractors));
        }

        // Job 33: the text highlighter export writes one sheet per highlight category, named within Excel's 31
        // characters; two names alike in their first 31 characters share the first one's sheet.
        [Fact]
        public void TextHighlighterExportWritesOneSheetPerCategory()
        {
            string longName = new string('q', 31);
            var items = new List<TextHighlightReportDataItem>
            {
                new TextHighlightReportDataItem { RespondentId = 1, CategoryId = 1, Category = "Praise", HighlightIndex = "0", HighlightText = "fast" },
                new TextHighlightReportDataItem { RespondentId = 2, CategoryId = 2, Category = longName + "1", HighlightIndex = "0", HighlightText = "slow" },
                new TextHighlightReportDataItem { RespondentId = 3, CategoryId = 3, Category = longName + "2", HighlightIndex = "1", HighlightText = "late" },
            };
            var counts = items.Select(i => new TextHighlightCategoryResponseInfo { CategoryId = i.CategoryId, Category = i.Category, CategoryResponsesCount = 1 }).ToList();
            var workbook = new Workbook();
            workbook.Worksheets.RemoveAt(0);

            new System.Web.Mvc.Html.TextHighlighterExportHelper().CreateSheetsForCategories(items, counts, workbook);

            Assert.Equal(new[] { "Praise", longName }, workbook.Worksheets.Select(w => w.Name));
            Assert.Equal(1, workbook.Worksheets[1].Cells["B3"].Value);
        }

        // Job 30: creating a sentiment dashboard asks for confirmation in the survey's languages, offered by their codes
        // in upper case.
        [Fact]
        public void DashboardCreationOffersTheSurveyLanguages()
        {
            var controller = new A4Survey.Controllers.Survey.AdvancedAnalytics.AdvancedAnalyticsController();

            var dialog = Assert.IsType<Evsano.API.DTO.AdvancedAnalytics.DashboardConfirmDialog>(controller.ConfirmDashboardCreate("Sentiment", true, "en,fr-ca").Model);

            Assert.Equal(new[] { "EN", "FR-CA" }, dialog.SurveyLanguages);
            Assert.True(dialog.HasLanguageDetect);
        }

        // Job 7: a dataset goes to MarketSight only with all its cases or while the item is live; completed cases of a
        // survey not live publish nothing and the dialog is shown again.
        [Fact]
        public void MarketSightPublishesCompletedCasesOnlyOfALiveItem()
        {
            var controller = new A4Survey.Controllers.Home.AnalyticsController();
            var model = new A4Survey.Areas.Home.Models.PublishInMarketSightModel(12, (int)SurveyStatus.Active, false) { CasesExtractionType = MarketSightCasesExtractionType.CompletedOnly };

            var result = Assert.IsType<ViewResult>(controller.PublishInMarketSight(model));

            Assert.Same(model, result.Model);
        }
    }
}
