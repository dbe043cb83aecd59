using System;

namespace Evsano.Framework
{
    /// <summary>
    /// The modes the application runs in (the "ApplicationMode" setting).
    /// </summary>
    [Flags]
    public enum ApplicationMode
    {
        None = 0,
        SingleMode = 1,
        MultiMode = 2,
        SaaS = 4,
        Dev = 8,
        Training = 16,
        EmailRequired = 32,
        A4S = 64,
        Acuity = 128,
        EvsanoSurvey = 256,
        EVSANOSURVEY_CLOUD = 512,
        CommandCenterActive = 1024,
        DebugWebUI = 2048,
    }
}
