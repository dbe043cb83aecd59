/*
 * Tells the view whether diagnostics may be cleared.
 */
namespace A4Survey.Areas.Settings.Models
{
    public class DiagnosticsModel
    {
        public bool CanClearDiagnostics { get; set; }
    }
}
