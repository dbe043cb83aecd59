namespace Torrira.DTS
{
	/// <summary>
	/// The type of exception that was caught during a calculation attempt.
	/// </summary>
	public enum CalculatorExceptionType
	{
		// Summary:
		//	If the error is one of the following:
		//	- Invalid calculation
		//	- There is a general error
		FatalError = 0,

		// Summary:
		//	If the error is one there next evaluation should not fail:
		//	- missing variable
		//	- invalid conversion
		Warning = 1,
	}
}
