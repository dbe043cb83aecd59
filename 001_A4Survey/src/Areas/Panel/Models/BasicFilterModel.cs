/*
 * Turns the basic section of a panelist filter definition into plain integer lists for the filter
 * editor. The exclusion options are held as enum values cast to int. With a null filterDefinition,
 * all four lists stay null.
 */
using Evsano.API.Panel;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Panel.Models
{
    public class BasicFilterModel
    {
        #region Constructors
        public BasicFilterModel(PanelistFilterDefinition filterDefinition, bool isPopupEditor)
        {

            if (filterDefinition != null)
            {
                Imports = filterDefinition.Basic.PanelistImportIds;
                Samples = filterDefinition.Basic.SampleIds;
                Groups = filterDefinition.Basic.GroupIds;
                if (filterDefinition.Basic.ExclusionParameters != null)
                {
                    // Each ExclusionParameter enum value is stored as its underlying int, so the
                    // view works with numbers only.
                    ExclusionParameters = filterDefinition.Basic.ExclusionParameters.Select(x => (int)x).ToList();
                }

                // The separate ExcludePanelistsInSample flag is folded into the same list. The
                // list is created when missing, and the enum's int value is added only when it is
                // absent, so it never appears twice even if ExclusionParameters already held it.
                if (filterDefinition.Basic.ExcludePanelistsInSample)
                {
                    ExclusionParameters = ExclusionParameters ?? new List<int>();
                    if (!ExclusionParameters.Contains((int)Evsano.API.Enums.Panel.ExclusionParameter.ExcludePanelistsInSample))
                    {
                        ExclusionParameters.Add(((int)Evsano.API.Enums.Panel.ExclusionParameter.ExcludePanelistsInSample));
                    }
                }
            }

            // The true initializer on IsPopupEditor is always replaced here by the argument.
            IsPopupEditor = isPopupEditor;
        }

        #endregion

        #region Properties

        public List<int> Imports { get; set; }
        public List<int> Samples { get; set; }
        public List<int> Groups { get; set; }
        public List<int> ExclusionParameters { get; set; }
        public bool IsPopupEditor { get; set; } = true;

        #endregion
    }
}
