using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL
{
    /// <summary>
    /// Base for all recalled value object.
    /// </summary>
    internal interface IRecalledValue
    {
        /// <summary>
        /// Get the recalled value object that the property refers to.
        /// Will return the same object if there are no tokens to refer.
        /// </summary>
        object EvaluateProperty(RecallMode _mode, string _property, params string[] _params);

        /// <summary>
        /// Format the recalled value depending of the recall mode.
        /// </summary>
        string ToString(RecallMode _mode);
    }
}
