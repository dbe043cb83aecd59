/*
 * Pairs a language string with an integer row count, both freely settable.
 */
namespace Torrira.SAT.BLL.DataServices
{
    public class TranslationEntry
    {
        public int RowCount { get; set; }
        public string Language { get; set; }
    }
}
