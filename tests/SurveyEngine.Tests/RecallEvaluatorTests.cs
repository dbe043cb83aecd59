/*
 * Checks how the recall evaluator rewrites bracketed recalls in text. A test-only subclass
 * supplies one respondent and no project. EvaluatorFor sets up the respondent context with
 * in-memory caches and then builds an evaluator for a given PIN. The tests show that a system
 * variable is replaced by the respondent's value, and that a recall naming an unknown property is
 * left as written.
 */
using Evsano.API.SurveyEngine;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.DAL;
using Xunit;

namespace SurveyEngine.Tests
{
    public class RecallEvaluatorTests
    {
        /// <summary>The survey engine's recall evaluator for one respondent, with no project loaded.</summary>
        private class RespondentRecallEvaluator : RecallEvaluator
        {
            private readonly ISurveyRespondent respondent;

            public RespondentRecallEvaluator(ISurveyRespondent respondent)
            {
                this.respondent = respondent;
            }

            public override ISurveyRespondent Respondent => respondent;

            public override IProject Project => null;
        }

        private static RecallEvaluator EvaluatorFor(string pin)
        {
            // Runs on every call and before the respondent is built, so each evaluator starts from
            // new in-memory cache providers; the null arguments leave the other providers unset.
            RespondentContext.Initialize(null, new InMemoryCacheProvider(), new InMemoryCacheProvider(), null);
            var respondent = new RespondentData();
            respondent.SetPinValue(pin);
            return new RespondentRecallEvaluator(respondent);
        }

        [Fact]
        public void ASystemVariableRecallIsReplacedByTheRespondentsValue()
        {
            Assert.Equal("Your access code: AB12.", EvaluatorFor("AB12").TransformRecalls("Your access code: [$PIN]."));
        }

        [Fact]
        public void ARecallOfAnUnknownPropertyIsLeftAsWritten()
        {
            // The expected text is computed from the clock, so the Year recall is replaced while
            // the Colour recall beside it stays untouched in the same string.
            Assert.Equal(System.DateTime.UtcNow.Year + " is [$UTCDATE.Colour].", EvaluatorFor("AB12").TransformRecalls("[$UTCDATE.Year] is [$UTCDATE.Colour]."));
        }
    }
}
