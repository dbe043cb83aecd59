/*
 * Panelist import modes: ImportNew is 0 and UpdateExisting is 1.
 */
namespace Evsano.API.Enums.Panel
{
    public enum PanelistImportationType
    {
        ImportNew,
        UpdateExisting
    }
}
