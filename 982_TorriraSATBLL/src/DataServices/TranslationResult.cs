/*
 * Keeps one zeroed counter per language given at construction, raises a counter by language or by
 * its position in that list, and reads it back by language; unknown languages and out-of-range
 * indexes change nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torrira.SAT.BLL.DataServices
{
    public class TranslationResult
    {
        private TranslationEntry[] result;

        public TranslationResult(IEnumerable<string> languages)
        {
            // The sequence is walked once here and again by each ElementAt call, so it must yield
            // the same items every time.
            int count = languages.Count();

            this.result = new TranslationEntry[count];

            for (int i = 0; i != count; i++)
            {
                this.result[i] = new TranslationEntry() { Language = languages.ElementAt(i), RowCount = 0 };
            }
        }

        public void IncrementTranslation(string language)
        {
            // If a language appears twice, only its first entry is ever incremented or read.
            TranslationEntry entry = this.result.FirstOrDefault(x => x.Language == language);

            if (entry != null)
            {
                ++entry.RowCount;
            }
        }

        public void IncrementTranslation(int languageIndex)
        {
            // Index i refers to the i-th language of the constructor's sequence, so index 2 with
            // languages a, b, c raises c.
            if (0 <= languageIndex && languageIndex < this.result.Count())
            {
                ++this.result[languageIndex].RowCount;
            }
        }

        public int GetCount(string language)
        {
            TranslationEntry entry = this.result.FirstOrDefault(x => x.Language == language);

            // An unlisted language reads as 0, the same as a listed one never incremented.
            return entry == null ? 0 : entry.RowCount;
        }
    }
}
