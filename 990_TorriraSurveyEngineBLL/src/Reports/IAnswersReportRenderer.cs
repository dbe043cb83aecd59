/*
 * Renders an answers report from options, optionally limited to named questions, as HTML text or
 * bytes.
 */
using Evsano.API.SurveyEngine;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.Reports
{
    public interface IAnswersReportRenderer
    {
        string GetHtml(AnswersReportOptions options, IEnumerable<string> questionNames = null);
        byte[] GetHtmlFile(AnswersReportOptions options, IEnumerable<string> questionNames = null);
    }
}
