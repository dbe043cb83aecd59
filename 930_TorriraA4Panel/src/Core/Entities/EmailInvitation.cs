using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
	/// <summary>
	/// Represents an email invitation being sent to panelists.
	/// </summary>
	public class EmailInvitation
	{

		#region Attributes specific to this entity

		/// <summary>
		/// Email invitation identifier.
		/// </summary>
		[Required]
		public int Id { get; set; }

		/// <summary>
		/// Survey identifier.
		/// </summary>
		[Required]
		public int SurveyId { get; set; }

		/// <summary>
		/// Email invitation name.
		/// </summary>
		[Required(AllowEmptyStrings = true)]
		[MaxLength(50)]
		[StringLength(50)]
		public string Name { get; set; }

		/// <summary>
		/// Template ID
		/// </summary>
		public int? TemplateId { get; set; }

		/// <summary>
		/// Template name.
		/// </summary>
		[MaxLength(255)]
		[StringLength(255)]
		public string TemplateName { get; set; }

		/// <summary>
		/// UTC date and time when the invitation should be sent.
		/// </summary>
		[DataType(DataType.DateTime)]
		public DateTime? SendDateTime { get; set; }

		/// <summary>
		/// Status of an email that's being sent to recipients.
		/// </summary>
		[MaxLength(50)]
		[StringLength(50)]
		public string Status { get; set; }

		#endregion
	}

}
