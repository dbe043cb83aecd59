/*
 * Shows that a completed disposition sticks: Interrupted leaves IsCompleted false, Completed sets
 * it, a later Dropped does not undo it, and ResultCode then reads "1".
 */
using Evsano.API.Enums;
using Torrira.SurveyEngine.DAL;
using Xunit;

namespace SurveyEngine.Tests
{
    public class RespondentDataTests
    {
        [Fact]
        public void ACompletedRespondentStaysCompletedAndReportsItsCode()
        {
            var respondent = new RespondentData();
            respondent.SetDispositionCode(DispositionCode.Interrupted);
            Assert.False(respondent.IsCompleted);
            respondent.SetDispositionCode(DispositionCode.Completed);
            respondent.SetDispositionCode(DispositionCode.Dropped);
            Assert.True(respondent.IsCompleted);
            Assert.Equal("1", respondent.ResultCode);
        }
    }
}
