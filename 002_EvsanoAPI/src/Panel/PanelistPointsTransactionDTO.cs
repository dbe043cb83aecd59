using System;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Panelist Points Transaction DTO
    /// </summary>
    public class PanelistPointsTransactionDTO
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Panelist Id
        /// </summary>
        public int PanelistId { get; set; }
        /// <summary>
        /// Username
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Points
        /// </summary>
        public int Points { get; set; }
        /// <summary>
        /// Operation
        /// </summary>
        public PointsOperation Operation { get; set; }
        /// <summary>
        /// Source Id
        /// </summary>
        public int SourceId { get; set; }
        /// <summary>
        /// Source
        /// </summary>
        public PointsSource Source { get; set; }
        /// <summary>
        /// Date
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Message
        /// </summary>
        public string Message { get; set; }
    }
}
