using System;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Panel version information
    /// </summary>
    public class PanelistVersionDTO
    {
        ///<summary>
        /// Id of the version record
        ///</summary>
        public int Id { get; set; }
        ///<summary>
        /// Id of the panelist
        ///</summary>
        public int PanelistId { get; set; }
        ///<summary>
        /// Status of the record
        ///</summary>
        public PanelistVersionChange Status { get; set; }
        ///<summary>
        /// Date the record was created
        ///</summary>
        public DateTime CreatedOn { get; set; }
    }
}
