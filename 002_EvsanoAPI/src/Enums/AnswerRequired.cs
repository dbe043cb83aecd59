/*
 * Byte-backed answer requirement modes with codes 0 to 13 and no gaps; Yes (1) is declared before
 * No (0).
 */
namespace Evsano.API.Enums
{
    public enum AnswerRequired : byte
    {
        Yes = 1,
        No = 0,
        SoftPrompt = 2,
        UniquePrompt = 3,
        MandatoryExceptSoftChoice = 4,
        Both = 5,
        AlwaysPrompt = 6,
        AlwaysSoft = 7,
        HardPrompt = 8,
        HardWithWarning = 9,
        NativePrompt = 10,
        PseudoHard = 11,
        ANY = 12,
        SoftMessageBox = 13
    }
}
