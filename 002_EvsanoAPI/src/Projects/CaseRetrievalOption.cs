/*
 * Codes case retrieval as Blocked 1, Unrestricted 2 or Restricted 3; no member is 0.
 */
namespace Evsano.API.Projects
{
	#region System
	#endregion

	#region Libraries
	#endregion

	#region Application
	#endregion
	
	public enum CaseRetrievalOption
	{
		Blocked = 1,
		Unrestricted,
		Restricted
	}
}
