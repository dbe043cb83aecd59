/*
 * Converts an event into a destination type, also given the server's name.
 */
namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IProntoEventEventDataMapper<TSource, TDestination>
	{
		TDestination Map(TSource prontoEvent, string serverName);
	}

}
