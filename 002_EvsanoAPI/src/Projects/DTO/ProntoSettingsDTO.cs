/*
 * Holds project-wide settings: a caller id alias, a priority-9 drop flag, and read-ahead and
 * threshold ints.
 */
namespace Evsano.API.Projects.DTO
{
    public class ProntoSettingsDTO
    {
        public string OriginatingCallerIdAlias { get; set; }
        public bool NoDropOnPriority9 { get; set; }
        public int ReadAhead { get; set; }
        public int Threshold { get; set; }
    }
}
