/*
 * Request execution modes; Asynchronous is 0 and is therefore the default.
 */
namespace Evsano.API.Enums
{
    public enum RequestMode
    {
		Asynchronous = 0,
		Synchronous = 1
	}
}
