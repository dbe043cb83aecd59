/*
 * Sources an action's value can take, stored as a byte and numbered 0 to 5.
 */
namespace Evsano.API.Enums
{
	public enum QuestionActionValueType : byte
	{
		Absolute = 0,
		Variable = 1,
		Formula = 2,
		AdvancedSkipLogic = 3,
		LoopingResponse = 4,
		SetText = 5
	}
}
