/*
 * View model for one IVR script row, with a required DNIS and script name and a line cap of 0 to
 * 999. Its ObjectState is stored as a raw byte in State.
 */
using Evsano.API.Enums;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Model binding never sets ObjectState directly; it follows from the bound State byte.
    /// </summary>
    [Bind(Exclude = nameof(ObjectState))]
    public class IvrScriptModel
    {
        [Required]
        public string Dnis { get; set; }

        [Required]
        public string ScriptName { get; set; }

        [Range(0, 999, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RangeValidation")]
        public int MaxLines { get; set; }

        public byte State { get; set; }

        public int Id { get; set; }

        public int Position { get; set; }

        public ObjectState ObjectState
        {
            get { return (ObjectState)State; }
            set { State = (byte)value; }
        }

        /// <summary>
        /// A new row starts with the default label as DNIS, state New and the full 999 lines.
        /// </summary>
        public IvrScriptModel()
        {
            Dnis = Resources.Labels.Default;
            ObjectState = ObjectState.New;
            MaxLines = 999;
        }
        public IvrScriptModel(int id, int postion) : this()
        {
            Id = id;
            Position = postion;
        }
    }
}
