/*
 * Runs either Once (0, the default) or Every (1).
 */
namespace Evsano.API.Enums
{
	public enum RunTypeEnum
	{
		Once = 0,
		Every = 1
	}
}
