namespace Evsano.API.Projects
{
	/// <summary>
	/// Browse is 0, OpenEnd 1, Callback 2.
	/// </summary>
	public enum CaseFilterTypeEnum
	{
		Browse,
		OpenEnd,
		Callback
	}
}
