using Torrira.Reporting.ReportRenderer;
using System;
using System.Collections.Generic;
namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// This class is to represent a collection of report grid
    /// It adds a collection of parameter allowing an export service to customize the content
    /// of the report (custom footer and header)
    /// </summary>
    [Serializable]
    public class ReportGridCustomCollection : List<ReportGrid>
    {
        private Dictionary<string, string> attributes = new Dictionary<string, string>();
        /// <summary>
        /// There is no setter, so the dictionary is created once per collection and is never null;
        /// callers add their entries to it.
        /// </summary>
        public Dictionary<string, string> Attributes
        {
            get
            {
                return attributes;
            }
        }
    }
}
