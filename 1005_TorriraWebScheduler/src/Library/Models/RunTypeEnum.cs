/*
 * Defines two run kinds, Once and Every, with no further logic.
 */
namespace Torrira.WebScheduler.Library.Models {
    public enum RunTypeEnum {
        Once,
        Every
    }
}
