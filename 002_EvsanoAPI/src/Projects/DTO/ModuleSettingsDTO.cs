/*
 * Base class for the CATI and CAWI settings, holding the idle timeout and connection limit.
 */
namespace Evsano.API.Projects.DTO
{
    public class ModuleSettingsDTO
    {
        public int IdleTimeout { get; set; }
        public int SimultaneousConnections { get; set; }
    }
}
