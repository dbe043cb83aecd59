/*
 * Four parameter kinds numbered zero to three, with Id as the default.
 */
namespace CommandCenter.API.Enums
{
    public enum QuestionnaireChangeParameterType
	{
		Id = 0,
		Label = 1,
		Message = 2,
		Language = 3
    }
}
