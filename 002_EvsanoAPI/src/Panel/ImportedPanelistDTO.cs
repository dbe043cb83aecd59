/*
 * Holds one imported panelist row; StatusName and ResolutionName turn its two enums into display
 * text.
 */
using Evsano.API.DTO;
using Evsano.API.Enums.Panel;
using System;
using System.Text;

namespace Evsano.API.Panel
{
    public class ImportedPanelistDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Email { get; set; }
        [DataTableSearchable]
        public string FirstName { get; set; }
        [DataTableSearchable]
        public string LastName { get; set; }
        public PanelistStatus Status { get; set; }

        public string StatusName
        {
            get
            {
                return String.Format("##ImportedPanelistStatusType_{0}##", Status.ToString());
            }
        }
        public PanelistResolution Resolution { get; set; }
        public string ResolutionName
        {
            get
            {
                // Looks up the resource named after the Resolution member; GetString gives null
                // when no such entry exists, whereas StatusName above always builds a ## token.
                return Resources.Types.ResourceManager.GetString(Resolution.ToString());
            }
        }
        public string Errors { get; set; }
    }
}
