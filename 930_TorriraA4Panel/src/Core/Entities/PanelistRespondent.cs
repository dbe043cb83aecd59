using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a link between a panelist and a respondent inside a Torrira Online survey.
    /// </summary>
    public class PanelistRespondent
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Respondent is an active/testing record.
        /// </summary>
        [Required]
        public bool RespondentActive { get; set; }

        /// <summary>
        /// Respondent has been online.
        /// </summary>
        [Required]
        public bool RespondentOnline { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual Panelist Panelist { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Survey identifier.
        /// </summary>
        [Required]
        public int SurveyId { get; set; }

        /// <summary>
        /// Panelist identifier.
        /// </summary>
        [Required]
        public int PanelistId { get; set; }

        /// <summary>
        /// Respondent identifier.
        /// </summary>
        [Required]
        public int RespondentId { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="PanelistRespondent"/>.
        /// </summary>
        public PanelistRespondent()
        {
            // A new link starts as an active record whose respondent has not yet been online.
            this.RespondentActive = true;
            this.RespondentOnline = false;
        }
    }
}
