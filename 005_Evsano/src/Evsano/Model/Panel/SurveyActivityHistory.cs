using Evsano.API.Enums;

namespace Evsano.Model.Panel
{ 
    /// <summary>
    /// Panelist activity entry specific to surveys.
    /// </summary>
    public class SurveyActivityHistory : ActivityHistory
    {
        /// <summary>
        /// Survey activity entry, stored through ActivityHistories together with the other
        /// subtypes.
        /// </summary>
        public int Index { get; set; }
        public DispositionCode DispositionCode { get; set; }
    }
}
