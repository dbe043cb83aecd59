using System;
using System.Text;

namespace Torrira.Business.DataProcessing.Importation
{
    /// <summary>
    /// PINs made from a mask: A gives a letter, 9 a digit, Z a letter or a digit (case of the mask
    /// ignored); any other character of the mask stands as it is.
    /// </summary>
    public static class RespondentHelper
    {
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string Digits = "0123456789";
        private const string LettersAndDigits = Letters + Digits;

        public static string GeneratePIN(string mask, Random random)
        {
            var pin = new StringBuilder();
            foreach (char c in mask ?? string.Empty)
            {
                string set = GetCharacterSet(c);
                pin.Append(set == null ? c : set[random.Next(set.Length)]);
            }
            return pin.ToString();
        }

        /// <summary>
        /// Number of different PINs the mask gives (1 for a mask with no A, 9 or Z).
        /// </summary>
        public static long MaskPossibilitiesCount(string mask)
        {
            long count = 1;
            foreach (char c in mask ?? string.Empty)
            {
                string set = GetCharacterSet(c);
                if (set != null)
                {
                    count = count > long.MaxValue / set.Length ? long.MaxValue : count * set.Length;
                }
            }
            return count;
        }

        private static string GetCharacterSet(char c)
        {
            switch (char.ToUpperInvariant(c))
            {
                case 'A':
                    return Letters;
                case '9':
                    return Digits;
                case 'Z':
                    return LettersAndDigits;
                default:
                    return null;
            }
        }
    }
}
