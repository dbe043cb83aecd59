// Stand-in for the Itenso RTF library (not served by any registry): reads RTF text into a tree of
// groups, control words and text. Written from what VxRtfTools calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Itenso.Rtf.Support;

namespace Itenso.Rtf
{
    public interface IRtfElement { }

    /// <summary>A control word such as \b, \fs20 or \'e9 (as the word "'" with value 0xe9).</summary>
    public interface IRtfTag : IRtfElement
    {
        string Name { get; }
        bool HasValue { get; }
        int ValueAsNumber { get; }
    }

    public interface IRtfText : IRtfElement
    {
        string Text { get; }
    }

    /// <summary>A {...} group; Destination is its first control word when the group starts with one.</summary>
    public interface IRtfGroup : IRtfElement
    {
        IList<IRtfElement> Contents { get; }
        string Destination { get; }
        bool IsExtension { get; }
    }

    public interface IRtfSource
    {
        string Text { get; }
    }

    public interface IRtfParserListener
    {
        void GroupBegin();
        void GroupEnd();
        void TagFound(IRtfTag tag);
        void TextFound(IRtfText text);
    }

    public interface IRtfDocument
    {
        IList<RtfParagraph> Paragraphs { get; }
    }

    public interface IRtfInterpreterListener
    {
        void Interpret(IRtfDocument document);
    }
}

namespace Itenso.Rtf.Support
{
    public class RtfSource : IRtfSource
    {
        public RtfSource(string rtf)
        {
            if (rtf == null)
                throw new ArgumentNullException("rtf");
            Text = rtf;
        }

        public string Text { get; private set; }
    }
}

namespace Itenso.Rtf.Parser
{
    internal class RtfTag : IRtfTag
    {
        public RtfTag(string name, bool hasValue, int value) { Name = name; HasValue = hasValue; ValueAsNumber = value; }
        public string Name { get; private set; }
        public bool HasValue { get; private set; }
        public int ValueAsNumber { get; private set; }
    }

    internal class RtfText : IRtfText
    {
        public RtfText(string text) { Text = text; }
        public string Text { get; private set; }
    }

    internal class RtfGroup : IRtfGroup
    {
        private readonly List<IRtfElement> contents = new List<IRtfElement>();
        public IList<IRtfElement> Contents { get { return contents; } }

        public string Destination
        {
            get
            {
                int i = 0;
                if (contents.Count > 0 && contents[0] is IRtfTag && ((IRtfTag)contents[0]).Name == "*")
                    i = 1;
                return i < contents.Count && contents[i] is IRtfTag ? ((IRtfTag)contents[i]).Name : null;
            }
        }

        public bool IsExtension
        {
            get { return contents.Count > 0 && contents[0] is IRtfTag && ((IRtfTag)contents[0]).Name == "*"; }
        }
    }

    /// <summary>Builds the group tree from the parser's notifications.</summary>
    public class RtfParserListenerStructureBuilder : IRtfParserListener
    {
        private readonly Stack<RtfGroup> open = new Stack<RtfGroup>();

        public IRtfGroup StructureRoot { get; private set; }

        public void GroupBegin()
        {
            RtfGroup group = new RtfGroup();
            if (open.Count > 0)
                open.Peek().Contents.Add(group);
            else if (StructureRoot == null)
                StructureRoot = group;
            open.Push(group);
        }

        public void GroupEnd()
        {
            open.Pop();
        }

        public void TagFound(IRtfTag tag)
        {
            open.Peek().Contents.Add(tag);
        }

        public void TextFound(IRtfText text)
        {
            open.Peek().Contents.Add(text);
        }
    }

    /// <summary>
    /// Splits RTF into groups, control words (with their optional numeric parameter), control
    /// symbols and text, and tells each listener. Unbalanced braces or text outside the root group
    /// are errors, the latter unless IgnoreContentAfterRootGroup is set.
    /// </summary>
    public class RtfParser
    {
        private readonly IRtfParserListener[] listeners;

        public RtfParser(IRtfParserListener[] listeners)
        {
            this.listeners = listeners ?? new IRtfParserListener[0];
        }

        public bool IgnoreContentAfterRootGroup { get; set; }

        public void Parse(IRtfSource source)
        {
            string rtf = source.Text;
            int depth = 0;
            bool rootClosed = false;
            StringBuilder text = new StringBuilder();
            int i = 0;
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (rootClosed)
                {
                    if (IgnoreContentAfterRootGroup)
                        break;
                    if (!char.IsWhiteSpace(c) && c != '\0')
                        throw new RtfException("content after the root group at " + i);
                    i++;
                    continue;
                }
                if (depth == 0 && c != '{')
                {
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    throw new RtfException("RTF must start with '{'");
                }
                switch (c)
                {
                    case '{':
                        Flush(text);
                        depth++;
                        Each(l => l.GroupBegin());
                        i++;
                        break;
                    case '}':
                        Flush(text);
                        depth--;
                        Each(l => l.GroupEnd());
                        if (depth == 0)
                            rootClosed = true;
                        i++;
                        break;
                    case '\\':
                        i = ControlWord(rtf, i + 1, text);
                        break;
                    case '\r':
                    case '\n':
                        i++;
                        break;
                    default:
                        text.Append(c);
                        i++;
                        break;
                }
            }
            if (depth != 0)
                throw new RtfException("unbalanced groups: " + depth + " not closed");
        }

        private int ControlWord(string rtf, int i, StringBuilder text)
        {
            if (i >= rtf.Length)
                throw new RtfException("RTF ends inside a control word");
            char c = rtf[i];
            if (c == '\\' || c == '{' || c == '}')
            {
                text.Append(c);
                return i + 1;
            }
            Flush(text);
            if (c == '\'')
            {
                if (i + 2 >= rtf.Length)
                    throw new RtfException("RTF ends inside a hex character");
                int value = int.Parse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber);
                Tag(new RtfTag("'", true, value));
                return i + 3;
            }
            if (!char.IsLetter(c))
            {
                Tag(new RtfTag(c.ToString(), false, 0));
                return i + 1;
            }
            int start = i;
            while (i < rtf.Length && char.IsLetter(rtf[i]))
                i++;
            string name = rtf.Substring(start, i - start);
            int numberStart = i;
            if (i < rtf.Length && rtf[i] == '-')
                i++;
            while (i < rtf.Length && char.IsDigit(rtf[i]))
                i++;
            bool hasValue = i > numberStart && rtf[i - 1] != '-';
            int number = hasValue ? int.Parse(rtf.Substring(numberStart, i - numberStart), CultureInfo.InvariantCulture) : 0;
            if (!hasValue)
                i = numberStart;
            if (i < rtf.Length && rtf[i] == ' ')
                i++;
            Tag(new RtfTag(name, hasValue, number));
            return i;
        }

        private void Tag(IRtfTag tag)
        {
            Each(l => l.TagFound(tag));
        }

        private void Flush(StringBuilder text)
        {
            if (text.Length == 0)
                return;
            IRtfText t = new RtfText(text.ToString());
            text.Length = 0;
            Each(l => l.TextFound(t));
        }

        private void Each(Action<IRtfParserListener> action)
        {
            foreach (IRtfParserListener l in listeners)
                if (l != null)
                    action(l);
        }
    }
}

namespace Itenso.Rtf
{
    [Serializable]
    public class RtfException : Exception
    {
        public RtfException(string message) : base(message) { }
    }
}
