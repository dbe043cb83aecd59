/*
 * Byte-backed import modes, numbered 0 to 4 in declaration order.
 */
namespace Torrira.SAT.BLL.DataServices
{
    public enum QuestionnaireImportMode : byte
    {
        Append = 0,
        Overwrite,
        AppendNew,
        Update,
        Questions,
    }
}
