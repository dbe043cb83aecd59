/*
 * Codes a task log as Active (0) or History (1).
 */
namespace Evsano.API.Projects
{
    public enum TaskLogTypesEnum
    {
        Active = 0,
        History
    }
}
