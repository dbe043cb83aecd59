/*
 * Holds one setting for manual mode: the originating caller id alias.
 */
namespace Evsano.API.Projects.DTO
{
    public class ManualSettingsDTO
    {
        public string OriginatingCallerIdAlias { get; set; }
    }
}
