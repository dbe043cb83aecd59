/*
 * Byte-backed panel exclusion options: the first three take 0 to 2 implicitly, and the next three
 * are pinned to 3, 4 and 5.
 */
namespace Evsano.API.Enums.Panel
{
    public enum ExclusionParameter : byte
    {
        ExcludePanelistsInSample,
        PanelistWithoutConfirmationDate,
        PanelistWithConfirmationDate,
        IncludeExculdeParticipatedSamples = 3,
        IncludeOnlyConfirmed = 4,
        IncludeOnlyNotConfirmed = 5,
    }
}
