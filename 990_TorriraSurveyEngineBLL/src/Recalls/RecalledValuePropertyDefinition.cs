/*
 * Holds a recall property name and its parameters, turning a null parameter array into an empty
 * one.
 */
namespace Torrira.SurveyEngine.BLL.Recalls
{
	public class RecalledValuePropertyDefinition
	{
		public string Name { get; private set; }
		public string[] Parameters { get; private set; }

		public RecalledValuePropertyDefinition(string _name, params string[] _parameters)
		{
			Name = _name;
			Parameters = _parameters ?? new string[] { };
		}
	}
}
