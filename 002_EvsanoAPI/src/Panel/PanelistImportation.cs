/*
 * Parameters for processing one panelist importation, with ',' as the default separator.
 */
using Evsano.API.Enums.Panel;
using Evsano.API.Panel.Enums;
using Evsano.API.Schedule;

namespace Evsano.API.Panel
{
    public class PanelistImportationDTO
    {
        public int PanelId { get; set; }
        public int ImportationId { get; set; }
        public int UserId { get; set; }
        public char Separator { get; set; } = ',';
    }

    public class ProcessPanelistImportationDTO : PanelistImportationDTO
    {
        /// <summary>
        /// Hides the inherited Separator; through a reference typed as the base class the base
        /// property is used, which holds a separate value.
        /// </summary>
        public char Separator { get; set; } = ',';

    }
}
