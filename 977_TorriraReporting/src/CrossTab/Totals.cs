/*
 * Maps each question alias to its Total counters.
 */
using System.Collections.Generic;

namespace Torrira.Reporting.CrossTab
{
  internal class Totals : Dictionary<string, Total>
  {
    public Totals() : base()
    {
    }
  }
}
