using Evsano.API.Entities;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The condition editor (Views/Shared/Logic/_LogicEditor): the conditions shown and whether they are a lookup
    /// table's. Written from its callers (the advanced analytics response filter) and its view.
    /// </summary>
    public class LogicEditorModel
    {
        public ISkipLogic SkipLogic { get; set; }

        public bool IsLookupTable { get; set; }
    }
}
