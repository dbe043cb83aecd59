using System.Security.Cryptography;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// Session ids as the session id managers hand them out: 24 characters from a-z and 0-5,
    /// each carrying 5 of 120 random bits.
    /// </summary>
    internal static class SessionId
    {
        private const string Alphabet = "abcdefghijklmnopqrstuvwxyz012345";
        private const int Length = 24;

        /// <summary>A new random id; the generator is created on first use.</summary>
        internal static string Create(ref RandomNumberGenerator randgen)
        {
            if (randgen == null)
                randgen = RandomNumberGenerator.Create();
            byte[] bytes = new byte[Length * 5 / 8];
            randgen.GetBytes(bytes);
            char[] id = new char[Length];
            for (int i = 0; i < Length; i++)
            {
                int bit = i * 5;
                int value = (bytes[bit / 8] << 8 | (bit / 8 + 1 < bytes.Length ? bytes[bit / 8 + 1] : 0)) >> (11 - bit % 8);
                id[i] = Alphabet[value & 31];
            }
            return new string(id);
        }

        /// <summary>True for an id of that length and alphabet, whoever made it.</summary>
        internal static bool IsLegit(string id)
        {
            if (id == null || id.Length != Length)
                return false;
            foreach (char c in id)
                if (Alphabet.IndexOf(c) < 0)
                    return false;
            return true;
        }
    }
}
