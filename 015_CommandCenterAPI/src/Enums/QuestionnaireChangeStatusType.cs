/*
 * Change states; Pending is zero, so an unset value reads as Pending.
 */
namespace CommandCenter.API.Enums
{
	public enum QuestionnaireChangeStatusType
	{
		Pending = 0,
		Done = 1,
		Rejected = 2,
		Error = 3
    }
}
