#region using

#endregion
namespace Evsano.API.Projects
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Selection mode for the LinkedToA4S state. 
	/// </summary>
	public enum LinkedToA4SEnum
	{
		All = 1,
		Linked,
		NotLinked
	}
}
