using Evsano.API.Panel;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist Points Transaction
    /// </summary>
    [DataContract()]
    public class PanelistPointsTransaction
    {
        /// <summary>
        /// The transaction's ID used to identifier a specific transaction.
        /// </summary>
        [DataMember()]
        [Description("The transaction's ID")]
        public int Id { get; set; }
         
        /// <summary>
        /// Panelist ID
        /// </summary>
        [DataMember()]
        [Description("Panelist Id")]
        public int PanelistId { get; set; }

        /// <summary>
        /// Username of the panelist
        /// </summary>
        [DataMember()]
        [Description("Username of the panelist")]
        public string Username { get; set; }

        /// <summary>
        /// Amount of points 
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Range(1, int.MaxValue)]
        [Description("Amount of points transferred")]
        public int Points { get; set; }

        /// <summary>
        /// Operation of the transaction (credit or debit)
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Point operation (credit or debit)")]
        public PointsOperation Operation { get; set; }

        /// <summary>
        /// The ID of the transaction's source (response ID, survey, association...)
        /// </summary>
        [DataMember()]
        [Description("Source Id for the transaction")]
        public int SourceId { get; set; }

        /// <summary>
        /// Source of the transaction (survey, association...)
        /// </summary>
        [DataMember()]
        [Description("Source of the transaction")]
        public PointsSource Source { get; set; }

        /// <summary>
        /// Transaction's date
        /// </summary>
        [DataMember()]
        [Description("Date of the transaction")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Transaction's message
        /// </summary>
        [DataMember()]
        [Description("Message for the transaction")]
        public string Message { get; set; }
    }
}
