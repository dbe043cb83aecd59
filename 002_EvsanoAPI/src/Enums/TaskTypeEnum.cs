/*
 * Task direction: Import is 0 and the default, Export is 1.
 */
namespace Evsano.API.Enums
{
	public enum TaskTypeEnum
	{
		Import = 0,
		Export = 1
	}
}
