/*
 * Writes a log entry each time this page loads; log-off in CloseSession sends the browser back
 * here.
 */
using System;
using Torrira.Common.Logging;

namespace Torrira.Agent
{
    public class SessionClosed : Torrira.Agent.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            VxLogger.Instance.LogMessage(string.Format("Session was closed."));
        }

    }
}
