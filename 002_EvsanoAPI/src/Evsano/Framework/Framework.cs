/*
 * Lists the applications in the system and the single sign-on kinds.
 */
using System;

namespace Evsano.Framework
{
    public enum Application
    {
        A4Survey,
        SurveyEngine,
        WebApi,
        TaskServer,
        EmailServer,
        Simulator,
        Reporting,
        DatabaseUpgrade,
        WordImport,
        SentimentAnalysis,
        SentimentAnalysisWebApi,
        Unknown = 99,
        Dashboard = 100,
    }

    /// <summary>
    /// Marked as flags, so None is 0 and the SAML values can be combined bitwise.
    /// </summary>
    [Flags]
    public enum SSO
    {
        None = 0,
        SAML = 1,
        SAML_2_0 = 2
    }
}
