/*
 * View model with a single Email property, filled by model binding or by code.
 */
namespace A4Survey.Models.FreeSurvey
{
	public class RegisterModel
	{
		public string Email { get; set; }

		public RegisterModel()
		{
		}
	}
}
