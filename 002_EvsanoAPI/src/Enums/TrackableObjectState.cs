/*
 * Internal, so visible only inside this assembly; implicit values run from Added 0 to Deleted 3.
 */
namespace Evsano.API.Enums
{
	internal enum TrackableObjectState
	{
		Added,
		Unchanged,
		Modified,
		Deleted
	}
}
