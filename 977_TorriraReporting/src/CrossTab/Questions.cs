/*
 * Child questions of a Code, keyed by string.
 */
using System.Collections.Generic;

namespace Torrira.Reporting.CrossTab
{
  internal class Questions : Dictionary<string, Question>
  {
    public Questions() : base()
    {

    }
  }
}
