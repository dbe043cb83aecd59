/*
 * Holds one respondent column row as edited in a form, with a required title, variable and
 * variable label, a position and an edit state.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Resources;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// ObjectState is excluded from model binding, so a posted value under that name is ignored and
    /// the state arrives through the byte State property instead.
    /// </summary>
    [BindAttribute( Exclude = "ObjectState" )]
    public class RespondentColumnModel
    {
        public byte State { get; set; }

        public int Id { get; set; }

        public int Position { get; set; }

        [Required( ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof( ErrorMessages ) )]
        public string Title { get; set; }

        [Required( ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof( ErrorMessages ) )]
        public string Variable { get; set; }

        [Required( ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof( ErrorMessages ) )]
        public string VariableLabel { get; set; }

        /// <summary>
        /// A view over State: reading casts the stored byte to ObjectState and writing stores the
        /// enum back as a byte, so the two always agree.
        /// </summary>
        public ObjectState ObjectState { get { return (ObjectState)this.State; } set { this.State = (byte)value; } }
    }
}
