using System;

namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Values are stored and are not in order; All is 0 and is the default, applying no type limit.
    /// </summary>
    public enum QuestionTypesEnum
    {
        /// <summary>
        /// Question of type SortSample only.
        /// </summary>
        SortSample = 3,
        /// <summary>
        /// Question of Type Pin and only of type first name, last name or Respondent ID.
        /// </summary>
        Pin = 1,
        /// <summary>
        /// Question of any type, except SortSample, Autocalc, Display and Open End
        /// </summary>
        FieldMapping = 2,
        /// <summary>
        /// All question types.
        /// </summary>
        All = 0,
    }
}
