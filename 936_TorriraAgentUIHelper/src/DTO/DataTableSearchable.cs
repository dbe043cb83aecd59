using System;

namespace Torrira.Agent.UIHelper.DTO
{
    /// <summary>
    /// Marks properties that GenerateSearchCondition includes in the free-text search. Properties
    /// without it are never searched.
    /// </summary>
    public class DataTableSearchable : Attribute
    {
        /// <summary>
        /// Will the property be used to check if a record already exists when we insert a new one?
        /// </summary>
        public bool IsKey { get; set; }

        /// <summary>
        /// This can be used to override the default search condition in the sql procedure
        /// {0} = Search parameter
        /// </summary>
        public string SQLSearchCondition { get; set; }

        /// <summary>
        /// This can be used to prefix the field name so it won't be ambiguous in the procedure
        /// </summary>
        public string SQLFieldPrefix { get; set; }

        public DataTableSearchable()
        {

        }
    }
}
