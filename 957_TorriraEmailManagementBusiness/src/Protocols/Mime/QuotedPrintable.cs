using System.Text;

namespace Torrira.EmailManagement.Business.Protocols.Mime
{
    /// <summary>
    /// Quoted-printable decoding of MIME bodies and encoded words: "=XX" becomes the character of
    /// that byte, a soft line break ("=" at the end of a line) is removed.
    /// </summary>
    public static class QuotedPrintable
    {
        public static string Decode(string _input)
        {
            StringBuilder output = new StringBuilder(_input.Length);
            for (int i = 0; i < _input.Length; i++)
            {
                char c = _input[i];
                if (c != '=')
                {
                    output.Append(c);
                }
                else if (i + 1 < _input.Length && (_input[i + 1] == '\r' || _input[i + 1] == '\n'))
                {
                    i += _input[i + 1] == '\r' && i + 2 < _input.Length && _input[i + 2] == '\n' ? 2 : 1;
                }
                else if (i + 2 < _input.Length && IsHex(_input[i + 1]) && IsHex(_input[i + 2]))
                {
                    output.Append((char)System.Convert.ToByte(_input.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    output.Append(c);
                }
            }
            return output.ToString();
        }

        private static bool IsHex(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }
    }
}
