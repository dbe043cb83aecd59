using System;
using Evsano.Framework.Utilities;

namespace Torrira.Common.DateAndTime
{
    /// <summary>
    /// An inclusive range of whole numbers as the respondent filter stores it (counts of sent
    /// e-mails or text messages, numbers of days); -1 at either end means no bound.
    /// </summary>
    [Serializable]
    public class NumberRange : Range<int>
    {
    }
}
