/*
 * Base class for definition-file writers, with a helper that removes angle-bracket tags and
 * curly-brace blocks from label text when HTML stripping is requested.
 */
using System;
using Torrira.DTS.Adaptor;
using Torrira.Common;
using System.Text.RegularExpressions;

namespace Torrira.DTS.Adaptor.SEQ
{
    public class DefinitionFileExport
    {
        public string StripHTMLFromText(string _label)
        {
            string newValue = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(_label, "<(.|\\n)*?>", string.Empty), "{(.|\\n)*?}", string.Empty);
            return newValue;
        }
    }
}
