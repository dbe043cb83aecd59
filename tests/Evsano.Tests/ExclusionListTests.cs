/*
 * Checks the distribution facade's exclusion list against an in-memory client model. The model
 * holds one custom field and two exclusions that share a phone number but belong to surveys 12 and
 * 13.
 */
using System.Linq;
using Evsano.API.Exceptions;
using Evsano.API.Survey;
using Evsano.Data.Facades.Survey;
using Evsano.Model.ClientDatabase;
using Xunit;

namespace Evsano.Tests
{
    /// <summary>
    /// The survey exclusion list of the distribution facade, over the in-memory client model.
    /// </summary>
    public class ExclusionListTests
    {
        public ExclusionListTests()
        {
            TestConfig.Use();
        }

        private static Evsano.Model.Client.InMemoryUnitOfWork ClientModel()
        {
            var unitOfWork = new Evsano.Model.Client.InMemoryUnitOfWork();
            unitOfWork.CustomFields.Add(new CustomField { Id = 1, Name = "source", ColumnNumber = 2 });
            unitOfWork.Exclusions.Add(new Exclusion { Id = 5, SurveyId = 12, Email = "ann@example.com", Phone = "5551234567", Active = false });
            unitOfWork.Exclusions.Add(new Exclusion { Id = 6, SurveyId = 13, Email = "", Phone = "5551234567", Active = true });
            return unitOfWork;
        }

        [Fact]
        public void AnOptOutReactivatesTheSurveysEntryFoundByItsFormattedPhone()
        {
            var unitOfWork = ClientModel();
            var distribute = new DistributeFacade(null, unitOfWork);

            // The phone is given formatted and must match the stored digits 5551234567. Only
            // survey 12's inactive entry 5 is matched, reactivated and filled, and no entry is
            // added.
            Assert.True(distribute.ModifyExclusionList(null, "(555) 123-4567", 12, 40, "source=web"));

            Assert.Equal(2, unitOfWork.Exclusions.Count());
            var entry = unitOfWork.Exclusions.Single(e => e.Id == 5);
            Assert.True(entry.Active);
            Assert.Equal("5551234567", entry.Phone);
            // "source=web" lands in Custom2 because the custom field named source has ColumnNumber
            // 2.
            Assert.Equal("web", entry.Custom2);
        }

        [Fact]
        public void AnEmailAlreadyListedForTheSurveyIsRefused()
        {
            var distribute = new DistributeFacade(null, ClientModel());

            // Entry 5 already holds this email for survey 12, so adding it again throws, even
            // though that entry is inactive.
            Assert.Throws<ItemAlreadyExistsException>(() => distribute.AddExclusion(new ExclusionListItemDTO { Email = "ann@example.com", SurveyId = 12, Active = true }, 1));
        }
    }
}
