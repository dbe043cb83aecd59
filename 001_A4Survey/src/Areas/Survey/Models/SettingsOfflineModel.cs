/*
 * Collects a survey's offline settings, including contact ids, a closed-strata rule and respondent
 * columns, and rejects more than five live columns when MVC validates the model.
 */
using A4Survey.Helpers;
using Evsano.API.Enums;
using Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Survey.Models
{
    #region Entities
    public class SettingsOfflineModel : IValidatableObject
    {
        public int SurveyId { get; set; }

        public bool IsReadonly { get; set; }

        public bool AllowCaseCreation { get; set; }

        #region Contacts

        public List<int> Contacts { get; set; }

        /// <summary>
        /// Contacts round-trip through AutoCompleteHelper as a single string, and setting the
        /// string replaces the whole list.
        /// </summary>
        public string ContactsJson
        {
            get { return AutoCompleteHelper.ToString( Contacts ); }
            set { Contacts = AutoCompleteHelper.FromString( value ).ToList(); }
        }

        #endregion

        public ClosedStrataRule ClosedStrataRule { get; set; }

        public IEnumerable<RespondentColumnModel> RespondentColumns { get; set; }

        /// <summary>
        /// Returns a new blank column on each call.
        /// </summary>
        public RespondentColumnModel GetRespondentColumnEmptyTemplate()
        {
            return new RespondentColumnModel();
        }

        #region IValidatableObject implementation

        public IEnumerable<ValidationResult> Validate( ValidationContext validationContext )
        {
            if ( this.RespondentColumns != null )
            {
                // Columns marked Deleted are not counted, so six rows with one deleted pass, while
                // six live rows fail with an error on RespondentColumns. A null collection yields
                // no errors.
                if ( RespondentColumns.Count( c => !( c.ObjectState == ObjectState.Deleted ) ) > 5 )
                    yield return new ValidationResult( ErrorMessages.MaxRespondentColumnsExceeded, new[] { "RespondentColumns" } );
            }
        }
        #endregion
    }
    #endregion
}
