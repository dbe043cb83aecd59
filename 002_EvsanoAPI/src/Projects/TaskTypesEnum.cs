/*
 * Codes a task type: Import 0, Export 1, Both 2, Survey 3.
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

	/// <summary>
	/// Task type
	/// </summary>
	public enum TaskTypesEnum
	{
		Import = 0,
		Export,
		Both,
		Survey
	}
}
