using System.IO;
using System.Text;

namespace Torrira.Common.EncodingTools.Utils
{
    /// <summary>
    /// Opens the text files that the import readers read, in the encoding they were written in.
    /// </summary>
    public static class EncodingTools
    {
        /// <summary>
        /// A byte order mark names the encoding; without one, text that is valid UTF-8 is read as
        /// UTF-8 and any other text in the system's ANSI code page.
        /// </summary>
        public static StreamReader OpenTextFile(string fileName)
        {
            Encoding encoding = Encoding.Default;
            using (FileStream probe = File.OpenRead(fileName))
            {
                byte[] bytes = new byte[(int)System.Math.Min(probe.Length, 64 * 1024)];
                int read = probe.Read(bytes, 0, bytes.Length);
                try
                {
                    new UTF8Encoding(false, true).GetCharCount(bytes, 0, TrimIncompleteUtf8(bytes, read));
                    encoding = Encoding.UTF8;
                }
                catch (DecoderFallbackException)
                {
                }
            }
            return new StreamReader(fileName, encoding, true);
        }

        /// <summary>
        /// Length of the bytes without a UTF-8 sequence cut at the end of the sample.
        /// </summary>
        private static int TrimIncompleteUtf8(byte[] bytes, int length)
        {
            for (int back = 1; back <= 3 && back <= length; back++)
            {
                byte b = bytes[length - back];
                if ((b & 0xC0) == 0xC0)
                {
                    int needed = (b & 0xE0) == 0xC0 ? 2 : (b & 0xF0) == 0xE0 ? 3 : 4;
                    return needed > back ? length - back : length;
                }
                if ((b & 0x80) == 0)
                {
                    return length;
                }
            }
            return length;
        }
    }
}
