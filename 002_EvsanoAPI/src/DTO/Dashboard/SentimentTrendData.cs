/*
 * Wraps the list of per-date sentiment trend items in one object.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.Dashboard
{
    public class SentimentTrendData
    {
        #region Public Properties

        public List<SentimentTrendItem> SentimentTrendItemList { get; set; }

        #endregion Public Properties
    }
}
