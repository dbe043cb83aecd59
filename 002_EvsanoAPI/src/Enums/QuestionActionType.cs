/*
 * Question action kinds. Implicit numbering gives BranchTo 0 through ParseTextVariable 14, and the
 * explicit values 15 to 24 follow.
 */
namespace Evsano.API.Enums
{
	public enum QuestionActionType
	{
		BranchTo,
		ComputeVariable,
		ExitSurvey,
		SendEmail,
		SetLoopRow,
		SetVariableValue,
		Selection,
		SetPanelistData,
		ExecuteSQL,
		PanelistReward,
		ResumeLastSession,
		CreatePanelist,
		MobileAudioRecording,
		ExecUrl,
		ParseTextVariable,
		/// <summary>
		/// ExecuteQueryBuilder is declared before SetMultipleVariables but holds the higher number,
		/// 16.
		/// </summary>
		ExecuteQueryBuilder = 16,
		SetMultipleVariables = 15,
		ClientSideScript = 17,
		Deprecated = 18,
		None = 19,
		SelectOption = 20,
		UncheckOption = 21,
		LookUpVariableValue = 22,
		Pause = 23,
		DisplayMessage = 24
	}
}
