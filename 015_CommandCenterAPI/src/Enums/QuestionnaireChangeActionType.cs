/*
 * Seven change kinds are numbered one to seven, with NotSet at zero as the default.
 */
namespace CommandCenter.API.Enums
{
	public enum QuestionnaireChangeActionType
	{		
		NotSet = 0,
		ChangeCodeLabel = 1,
        ChangeShortLabel = 2,
        ChangeLongLabel = 3,
		ChangeMessage = 4,
        ChangeScreenText = 5,
        ChangeErrorMessageText = 6,
        AddNewCode = 7
    }	
}
