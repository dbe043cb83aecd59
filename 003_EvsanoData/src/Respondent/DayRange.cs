/*
 * Holds an integer Range together with the DayRangeType that qualifies it.
 */
using System;
using Evsano.API.Enums;
using Evsano.Framework.Utilities;

namespace Evsano.Data.Respondent
{
    public class DayRange
    {
        public Range<int> Range { get; set; }
        public DayRangeType DayRangeType { get; set; }
    }
}
