/*
 * Response subsets: None 0, Completed 1 and Filter 2.
 */
namespace Evsano.API.Enums
{
    public enum ResponsesSubsetType
    {
        None = 0,
		Completed = 1,
		Filter = 2
	}
}
