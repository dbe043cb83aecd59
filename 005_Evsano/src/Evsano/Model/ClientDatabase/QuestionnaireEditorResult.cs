/*
 * Carries an optional block id and block item id, both null on a new instance.
 */
namespace Evsano.Model.ClientDatabase
{
	public class QuestionnaireEditorResult
	{
		public QuestionnaireEditorResult()
		{
			BlockId = default(int?);
			BlockItemId = default(int?);
		}

		public int? BlockId { get; set; }
		public int? BlockItemId { get; set; }
	}
}
