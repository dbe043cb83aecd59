/*
 * Keeps one TestRespondent in a state provider under a fixed key, creating it on the first request
 * when none is found and overwriting it with null on clear.
 */
using System;
using Torrira.StateManagement;
using System.Threading;

namespace Torrira.SurveyEngine.BLL.TestMode
{
    public class TestRespondentProvider
    {
        private const string TESTRESPONDENT_KEY = "TestRespondent";

        public static TestRespondent GetCurrentTestRespondent(IStateProvider _stateProvider)
        {
            var testRespondent = _stateProvider.GetValue<TestRespondent>(TESTRESPONDENT_KEY);
            if (testRespondent == null)
            {
                // A new respondent gets a random non-negative id seeded from the current
                // millisecond and thread id, and an empty language.
                testRespondent = new TestRespondent(new Random(DateTime.Now.Millisecond + (Thread.CurrentThread.ManagedThreadId * 843)).Next(), "");
                _stateProvider.SetValue(TESTRESPONDENT_KEY, testRespondent);
            }
            return testRespondent;
        }

        public static void ClearTestRespondentInformation(IStateProvider _stateProvider)
        {
            _stateProvider.SetValue(TESTRESPONDENT_KEY, null);
        }
    }
}
