/*
 * Contract for a report whose Execute returns its ReportGrid results.
 */
using System.Collections.Generic;
using Torrira.Reporting.ReportRenderer;

namespace Torrira.Reporting
{
    public interface IGenericReport
    {
        List<ReportGrid> Execute();
    }

}
