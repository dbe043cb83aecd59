// Stand-in for the Itenso RTF library (not served by any registry): turns the group tree into a
// document of paragraphs and formatted runs, and the converters that make text or HTML of it.
// Written from what VxRtfTools calls.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Itenso.Rtf
{
    /// <summary>Text with one format. "\n" in Text is a line break, "\t" a tab.</summary>
    public class RtfRun
    {
        public string Text;
        public string FontName;
        public int FontSize;          // in half points, as \fs gives it
        public bool Bold;
        public bool Italic;
        public bool Underline;
        public bool Hidden;
        public string ForeColor;      // #rrggbb, or null for the default
        public string BackColor;
    }

    public class RtfParagraph
    {
        public readonly List<RtfRun> Runs = new List<RtfRun>();
    }
}

namespace Itenso.Rtf.Interpreter
{
    internal class RtfDocument : IRtfDocument
    {
        private readonly List<RtfParagraph> paragraphs = new List<RtfParagraph>();
        public IList<RtfParagraph> Paragraphs { get { return paragraphs; } }
    }

    public static class RtfInterpreterTool
    {
        public static IRtfDocument BuildDoc(IRtfGroup rtfDocument, params IRtfInterpreterListener[] listeners)
        {
            IRtfDocument doc = new Builder().Build(rtfDocument);
            if (listeners != null)
                foreach (IRtfInterpreterListener l in listeners)
                    if (l != null)
                        l.Interpret(doc);
            return doc;
        }

        public static void Interpret(IRtfGroup rtfDocument, params IRtfInterpreterListener[] listeners)
        {
            BuildDoc(rtfDocument, listeners);
        }

        private class State
        {
            /// <summary>
            /// Font starts at -1 and \deff is never read, so text before any \f gets no font name,
            /// while RTF gives such text the \deff font.
            /// </summary>
            public int Font = -1, FontSize = 24, ForeColor, BackColor;
            public bool Bold, Italic, Underline, Hidden;
            public int UnicodeSkip = 1;
            public State Copy() { return (State)MemberwiseClone(); }
        }

        private class Builder
        {
            private static readonly HashSet<string> skipped = new HashSet<string>
            {
                "stylesheet", "info", "pict", "header", "headerl", "headerr", "headerf", "footer", "footerl",
                "footerr", "footerf", "object", "fldinst", "listtable", "listoverridetable", "generator",
                "themedata", "colorschememapping", "datastore", "latentstyles", "rsidtbl", "xmlnstbl",
                "filetbl", "revtbl", "footnote", "nonshppict", "shpinst", "bkmkstart", "bkmkend"
            };

            private readonly RtfDocument doc = new RtfDocument();
            private readonly Dictionary<int, string> fonts = new Dictionary<int, string>();
            private readonly List<string> colors = new List<string>();
            private Encoding encoding = GetEncoding(1252);
            private RtfParagraph paragraph = new RtfParagraph();
            private int toSkip;

            public IRtfDocument Build(IRtfGroup root)
            {
                Walk(root, new State());
                if (paragraph.Runs.Count > 0)
                    doc.Paragraphs.Add(paragraph);
                return doc;
            }

            private static Encoding GetEncoding(int codePage)
            {
                try { return Encoding.GetEncoding(codePage); }
                catch (Exception) { return Encoding.GetEncoding(28591); }
            }

            private void Walk(IRtfGroup group, State state)
            {
                string destination = group.Destination;
                if (destination == "fonttbl") { ReadFonts(group); return; }
                if (destination == "colortbl") { ReadColors(group); return; }
                if (group.IsExtension || (destination != null && skipped.Contains(destination)))
                    return;

                foreach (IRtfElement element in group.Contents)
                {
                    IRtfGroup child = element as IRtfGroup;
                    if (child != null)
                    {
                        Walk(child, state.Copy());
                        continue;
                    }
                    IRtfText text = element as IRtfText;
                    if (text != null)
                    {
                        string s = text.Text;
                        if (toSkip > 0)
                        {
                            int n = Math.Min(toSkip, s.Length);
                            s = s.Substring(n);
                            toSkip -= n;
                        }
                        Add(s, state);
                        continue;
                    }
                    Tag((IRtfTag)element, state);
                }
            }

            private void Tag(IRtfTag tag, State state)
            {
                bool on = !tag.HasValue || tag.ValueAsNumber != 0;
                switch (tag.Name)
                {
                    case "ansicpg": encoding = GetEncoding(tag.ValueAsNumber); break;
                    case "'":
                        if (toSkip > 0) { toSkip--; break; }
                        Add(encoding.GetString(new[] { (byte)tag.ValueAsNumber }), state);
                        break;
                    case "u":
                        int code = tag.ValueAsNumber < 0 ? tag.ValueAsNumber + 65536 : tag.ValueAsNumber;
                        Add(((char)code).ToString(), state);
                        toSkip = state.UnicodeSkip;
                        break;
                    case "uc": state.UnicodeSkip = tag.ValueAsNumber; break;
                    case "par":
                        doc.Paragraphs.Add(paragraph);
                        paragraph = new RtfParagraph();
                        break;
                    case "line": Add("\n", state); break;
                    case "tab": Add("\t", state); break;
                    case "~": Add("\u00a0", state); break;
                    case "_": Add("-", state); break;
                    case "emdash": Add("\u2014", state); break;
                    case "endash": Add("\u2013", state); break;
                    case "bullet": Add("\u2022", state); break;
                    case "lquote": Add("\u2018", state); break;
                    case "rquote": Add("\u2019", state); break;
                    case "ldblquote": Add("\u201c", state); break;
                    case "rdblquote": Add("\u201d", state); break;
                    // RTF's \plain resets all character formatting, but here the font and the
                    // colours carry on unchanged.
                    case "plain":
                        state.Bold = state.Italic = state.Underline = state.Hidden = false;
                        state.FontSize = 24;
                        break;
                    case "b": state.Bold = on; break;
                    case "i": state.Italic = on; break;
                    case "ul": state.Underline = on; break;
                    case "ulnone": state.Underline = false; break;
                    case "v": state.Hidden = on; break;
                    case "f": state.Font = tag.ValueAsNumber; break;
                    case "fs": state.FontSize = tag.ValueAsNumber; break;
                    case "cf": state.ForeColor = tag.ValueAsNumber; break;
                    case "cb":
                    case "highlight":
                    case "chcbpat": state.BackColor = tag.ValueAsNumber; break;
                }
            }

            private void Add(string text, State state)
            {
                if (text.Length == 0)
                    return;
                RtfRun last = paragraph.Runs.Count > 0 ? paragraph.Runs[paragraph.Runs.Count - 1] : null;
                RtfRun run = new RtfRun
                {
                    Text = text,
                    FontName = fonts.ContainsKey(state.Font) ? fonts[state.Font] : null,
                    FontSize = state.FontSize,
                    Bold = state.Bold,
                    Italic = state.Italic,
                    Underline = state.Underline,
                    Hidden = state.Hidden,
                    ForeColor = Color(state.ForeColor),
                    BackColor = Color(state.BackColor)
                };
                if (last != null && SameFormat(last, run))
                    last.Text += text;
                else
                    paragraph.Runs.Add(run);
            }

            private static bool SameFormat(RtfRun a, RtfRun b)
            {
                return a.FontName == b.FontName && a.FontSize == b.FontSize && a.Bold == b.Bold && a.Italic == b.Italic
                    && a.Underline == b.Underline && a.Hidden == b.Hidden && a.ForeColor == b.ForeColor && a.BackColor == b.BackColor;
            }

            private string Color(int index)
            {
                return index > 0 && index < colors.Count ? colors[index] : null;
            }

            /// <summary>{\fonttbl{\f0\fswiss Arial;}{\f1 Times;}}: the name is the text before ';'.</summary>
            private void ReadFonts(IRtfGroup table)
            {
                foreach (IRtfElement element in table.Contents)
                {
                    IRtfGroup font = element as IRtfGroup;
                    if (font == null)
                        continue;
                    int index = -1;
                    StringBuilder name = new StringBuilder();
                    foreach (IRtfElement part in font.Contents)
                    {
                        if (part is IRtfTag && ((IRtfTag)part).Name == "f")
                            index = ((IRtfTag)part).ValueAsNumber;
                        else if (part is IRtfText)
                            name.Append(((IRtfText)part).Text);
                    }
                    if (index >= 0)
                        fonts[index] = name.ToString().TrimEnd(';').Trim();
                }
            }

            /// <summary>{\colortbl;\red255\green0\blue0;}: each ';' closes one entry, the first being the default.</summary>
            private void ReadColors(IRtfGroup table)
            {
                int r = 0, g = 0, b = 0;
                bool any = false;
                foreach (IRtfElement part in table.Contents)
                {
                    IRtfTag tag = part as IRtfTag;
                    if (tag != null)
                    {
                        if (tag.Name == "red") { r = tag.ValueAsNumber; any = true; }
                        else if (tag.Name == "green") { g = tag.ValueAsNumber; any = true; }
                        else if (tag.Name == "blue") { b = tag.ValueAsNumber; any = true; }
                        continue;
                    }
                    IRtfText text = part as IRtfText;
                    if (text == null)
                        continue;
                    foreach (char c in text.Text)
                    {
                        if (c != ';')
                            continue;
                        colors.Add(any ? string.Format("#{0:x2}{1:x2}{2:x2}", r, g, b) : null);
                        r = g = b = 0;
                        any = false;
                    }
                }
            }
        }
    }
}

namespace Itenso.Rtf.Converter.Image
{
    /// <summary>Would save the document's pictures; pictures are skipped by this stand-in's interpreter.</summary>
    public class RtfImageConverter : IRtfInterpreterListener
    {
        public void Interpret(IRtfDocument document) { }
    }
}

namespace Itenso.Rtf.Converter.Text
{
    /// <summary>The visible text: paragraphs end with a new line, hidden text is left out.</summary>
    public class RtfTextConverter : IRtfInterpreterListener
    {
        private readonly StringBuilder text = new StringBuilder();

        public string PlainText { get { return text.ToString(); } }

        public void Interpret(IRtfDocument document)
        {
            text.Length = 0;
            for (int p = 0; p < document.Paragraphs.Count; p++)
            {
                foreach (RtfRun run in document.Paragraphs[p].Runs)
                    if (!run.Hidden)
                        text.Append(run.Text.Replace("\n", Environment.NewLine));
                if (p < document.Paragraphs.Count - 1)
                    text.Append(Environment.NewLine);
            }
        }
    }
}

namespace Itenso.Rtf.Converter.Html
{
    public enum RtfHtmlConvertScope
    {
        Document,
        Content
    }

    public class RtfHtmlConvertSettings
    {
        public string CharacterSet { get; set; }
        public RtfHtmlConvertScope ConvertScope { get; set; }
        public string Title { get; set; }
        public string ImagesPath { get; set; }
        public bool IsShowHiddenText { get; set; }
        public bool UseNonBreakingSpaces { get; set; }
        public bool ConvertVisualHyperlinks { get; set; }
        /// <summary>What a tab becomes.</summary>
        public string SpecialCharsRepresentation { get; set; }
    }

    /// <summary>
    /// One &lt;p&gt; per paragraph and one &lt;span&gt; per run, whose style gives font, size and colours
    /// (font-family:Arial;font-size:10pt;); bold, italic and underline become &lt;b&gt;, &lt;i&gt;, &lt;u&gt;.
    /// The Document scope wraps the content in html, head and body.
    /// </summary>
    public class RtfHtmlConverter
    {
        private readonly IRtfDocument document;
        private readonly RtfHtmlConvertSettings settings;

        public RtfHtmlConverter(IRtfDocument rtfDocument, RtfHtmlConvertSettings settings)
        {
            document = rtfDocument;
            this.settings = settings ?? new RtfHtmlConvertSettings();
        }

        public string Convert()
        {
            StringBuilder html = new StringBuilder();
            if (settings.ConvertScope == RtfHtmlConvertScope.Document)
                html.Append("<html><head><meta http-equiv=\"content-type\" content=\"text/html; charset=")
                    .Append(HttpUtility.HtmlAttributeEncode(settings.CharacterSet ?? "utf-8")).Append("\"><title>")
                    .Append(HttpUtility.HtmlEncode(settings.Title ?? "")).Append("</title></head><body>");
            foreach (RtfParagraph paragraph in document.Paragraphs)
            {
                html.Append("<p>");
                foreach (RtfRun run in paragraph.Runs)
                    if (!run.Hidden || settings.IsShowHiddenText)
                        Run(html, run);
                html.Append("</p>");
            }
            if (settings.ConvertScope == RtfHtmlConvertScope.Document)
                html.Append("</body></html>");
            return html.ToString();
        }

        private void Run(StringBuilder html, RtfRun run)
        {
            StringBuilder style = new StringBuilder();
            if (run.FontName != null)
                style.Append("font-family:").Append(run.FontName).Append(';');
            style.Append("font-size:").Append(run.FontSize / 2).Append("pt;");
            if (run.ForeColor != null)
                style.Append("color:").Append(run.ForeColor).Append(';');
            if (run.BackColor != null)
                style.Append("background-color:").Append(run.BackColor).Append(';');
            html.Append("<span style=\"").Append(HttpUtility.HtmlAttributeEncode(style.ToString())).Append("\">");
            if (run.Bold) html.Append("<b>");
            if (run.Italic) html.Append("<i>");
            if (run.Underline) html.Append("<u>");
            string text = HttpUtility.HtmlEncode(run.Text)
                .Replace("\n", "<br />")
                .Replace("\t", settings.SpecialCharsRepresentation ?? "\t");
            if (settings.UseNonBreakingSpaces)
                text = text.Replace(" ", "&nbsp;");
            html.Append(text);
            if (run.Underline) html.Append("</u>");
            if (run.Italic) html.Append("</i>");
            if (run.Bold) html.Append("</b>");
            html.Append("</span>");
        }
    }
}
