using System;
using Evsano.API.Panel;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Transaction {Credit / Debit} the Panelist Points.
    /// </summary>
    public class PointsTransactions
    {
        /// <summary>
        /// Identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Source 
        /// </summary>
        public PointsSource Source { get; set; }

        /// <summary>
        /// Operation {Credit,Debit} 
        /// </summary>
        public PointsOperation Operation { get; set; }

        /// <summary>
        /// Amount {>0} 
        /// </summary>
        public int Amount { get; set; }
        
        /// <summary>
        /// Detail Message 
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Created By 
        /// </summary>
        public int CreatedBy { get; set; }

        /// <summary>
        /// Created On 
        /// </summary>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Panelist 
        /// </summary>
        public int PanelistId { get; set; }

        /// <summary>
        /// Source Id  {SurveyId, EmailInvitationId}
        /// </summary>
        public int SourceId { get; set; }
        
        /// <summary>
        /// Panelist linked to the Transaction
        /// </summary>
        public virtual Panelist Panelist { get; set; }
    }
}
