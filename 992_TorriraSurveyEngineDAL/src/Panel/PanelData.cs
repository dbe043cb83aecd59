/*
 * Holds one panel's settings as plain properties behind IPanel; PanelManager.GetPanel fills it
 * from one stored-procedure row, and it does no work of its own.
 */
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelData : IPanel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public ImportAutoResolveOptions ImportAutoResolveOptions { get; set; }

        public ImportDuplicateOptions ImportDuplicateOptions { get; set; }

        public int RequiredFields { get; set; }
    }
}
