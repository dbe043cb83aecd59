/*
 * Turns HTML into plain text or into a restricted HTML subset, and offers two unrelated text and
 * color helpers. Tag stripping uses regular expressions. Script and style blocks are located with
 * HtmlAgilityPack and cut out of the raw input. Both the full strip and the sanitizer remove those
 * blocks first, so their contents are not left behind as text. The sanitizer then walks the text
 * character by character, rebuilding a few allowed tags, keeping only allowed link schemes, and
 * escaping every other '<'.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Evsano.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evsano.Utilities
{
    public static class Html
    {
        /// <summary>
        /// Null or empty input is returned as is. When asked, &lt;br&gt; variants become spaces
        /// first, since the next pass would otherwise delete them and join the words:
        /// "a&lt;br/&gt;b" gives "a b" with brAsSpaces and "ab" without. Only &amp;nbsp; is
        /// decoded.
        /// </summary>
        public static string StripHtmlTags(string html, bool trim = false, bool brAsSpaces = false)
        {
            if (!string.IsNullOrEmpty(html))
            {
                if (brAsSpaces)
                {
                    html = Regex.Replace(html, "<br\\s*[\\/]?>", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.Compiled);
                }

                // Deletes each run from '<' to the next '>'. A '<' with no later '>' is kept, so
                // "a < b" is unchanged.
                html = Regex.Replace(html, "<[^>]*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.Compiled);
                html = Regex.Replace(html, "&nbsp;", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.Compiled);
                if (trim)
                {
                    html = html.Trim();
                }
            }

            return html;
        }

        /// <summary>
        /// The parsed document only finds the elements. Each element's OuterHtml is then cut from
        /// the original string with string.Replace, which removes every identical copy and leaves
        /// the rest of the markup as given. SelectNodes yields null when nothing matches, hence the
        /// null checks.
        /// </summary>
        public static string RemoveHtmlScriptAndStyleTags(string html)
        {
            if (!string.IsNullOrEmpty(html))
            {
                var htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(html);

                // get the script tag and remove it
                var scriptNodes = htmlDoc.DocumentNode.SelectNodes("//script");
                if (scriptNodes != null && scriptNodes.Count > 0)
                {
                    foreach (HtmlNode scriptNode in scriptNodes)
                    {
                        if (!string.IsNullOrEmpty(scriptNode.OuterHtml))
                        {
                            html = html.Replace(scriptNode.OuterHtml, "");
                        }
                    }
                }

                // get the style tag and remove it
                var styleNodes = htmlDoc.DocumentNode.SelectNodes("//style");
                if (styleNodes != null && styleNodes.Count > 0)
                {
                    foreach (var styleNode in styleNodes)
                    {
                        if (!string.IsNullOrEmpty(styleNode.OuterHtml))
                        {
                            html = html.Replace(styleNode.OuterHtml, "");
                        }
                    }
                }
            }

            return html;
        }

        public static string StripHtmlTagsComplete(string html, bool trim = false, bool brAsSpaces = false)
        {
            // Script and style blocks go first so their contents are not left as text:
            // "<style>p{}</style>Hi" gives "Hi", not "p{}Hi".
            return StripHtmlTags(RemoveHtmlScriptAndStyleTags(html), trim, brAsSpaces);
        }

        /// <summary>
        /// Splits characters into base letters plus combining marks (FormD), drops the non-spacing
        /// marks and recomposes, so "é" becomes "e". A null input throws NullReferenceException.
        /// </summary>
        public static string RemoveDiacritics(string stIn)
        {
            string stFormD = stIn.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Validates a string color and returns true if it is valid, false if not
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static bool IsColorValid(string color)
        {
            // The rgba pattern is tried only when FromHtml throws. Alpha is scaled by 255, so
            // "rgba(0,0,0,2)" gives 510 and Color.FromArgb throws. The inner catch swallows that,
            // and the method returns false.
            var ccolor = Color.Empty;
            try
            {
                ccolor = System.Drawing.ColorTranslator.FromHtml(color);
            }
            catch (Exception) // string not valid
            {
                //try RGBA with regex
                try
                {
                    string RGBAbasic = "^rgba\\((?<r>\\d+),(?<g>\\d+),(?<b>\\d+),(?<a>[0-9]([.,][0-9]{1,3})?)\\)$";
                    Regex RGBARegex = new Regex(RGBAbasic, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

                    Match m = RGBARegex.Match(color);
                    if (m.Success)
                    {
                        // alpha
                        int r = int.Parse(m.Groups["r"].Value);
                        int g = int.Parse(m.Groups["g"].Value);
                        int b = int.Parse(m.Groups["b"].Value);
                        float a = float.Parse(m.Groups["a"].Value);

                        ccolor = Color.FromArgb((int)(255f * a), r, g, b);
                    }
                }
                catch (Exception)
                {

                }

            }
            return ccolor != Color.Empty;
        }

        private static readonly string[] s_whitelistedTags = new[] { "i", "b", "a", "br" };

        /// <summary>
        /// \G pins the match to the index passed to Match, so only a tag starting exactly at the
        /// current '&lt;' counts. Attributes must begin with whitespace or '/': "&lt;br/&gt;"
        /// matches, "&lt;b1&gt;" does not.
        /// </summary>
        private static readonly Regex s_tagRegex = new Regex("\\G<(?<close>/)?(?<name>[a-zA-Z]+)(?<attrs>(?:[\\s/][^<>]*)?)>", RegexOptions.CultureInvariant | RegexOptions.Compiled);

        /// <summary>
        /// Accepts double-quoted, single-quoted or bare values. Requiring start, whitespace or '/'
        /// before href keeps attributes such as data-href from matching.
        /// </summary>
        private static readonly Regex s_hrefRegex = new Regex("(?:^|[\\s/])href\\s*=\\s*(?:\"(?<value>[^\"]*)\"|'(?<value>[^']*)'|(?<value>[^\\s\"'>]+))", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled);

        /// <summary>
        /// Rebuilds the tag from its name alone, so every attribute except an allowed href on
        /// &lt;a&gt; is dropped: "&lt;b class=x&gt;" becomes "&lt;b&gt;". Quotes in the href become
        /// entities, so the value cannot end the single-quoted attribute early.
        /// </summary>
        private static string BuildWhitelistedTag(string tagName, bool isClosing, string attributes)
        {
            if (isClosing)
            {
                return "</" + tagName + ">";
            }

            if (tagName == "a")
            {
                Match href = s_hrefRegex.Match(attributes);
                if (href.Success && IsAllowedLink(href.Groups["value"].Value))
                {
                    string value = href.Groups["value"].Value.Replace("\"", "&quot;").Replace("'", "&#39;");
                    return "<a href='" + value + "'>";
                }

                return "<a>";
            }

            return "<" + tagName + ">";
        }

        private static bool IsAllowedLink(string href)
        {
            // Entities are decoded and control and whitespace characters removed before the scheme
            // is read. Example: "java&#x09;script:" becomes "javascript:".
            string value = new string(HtmlEntity.DeEntitize(href).Where(c => !char.IsControl(c) && !char.IsWhiteSpace(c)).ToArray());
            int colon = value.IndexOf(':');
            if (colon == -1)
            {
                return true;
            }

            int delimiter = value.IndexOfAny(new[] { '/', '?', '#' });
            if (delimiter != -1 && delimiter < colon)
            {
                return true;
            }

            string scheme = value.Substring(0, colon).ToLowerInvariant();
            return scheme == "http" || scheme == "https" || scheme == "mailto";
        }

        /// <summary>
        /// Removes unwanted html tags, escaping the '<' in <example> to &lt;. Keeps whitelisted tags nested in inputted HTML
        /// </summary>
        /// <param name="textToSanitize">The html that needs to be sanitized</param>
        /// <returns></returns>
        public static string SanitizeHtmlFromTags(string textToSanitize)
        {

            // Null input throws at the Length read, because the removal returns null unchanged.
            // '>' is never escaped: "<p>Hi <b onclick=x>yo</b></p>" gives "&lt;p>Hi
            // <b>yo</b>&lt;/p>".
            textToSanitize = RemoveHtmlScriptAndStyleTags(textToSanitize);

            var sanitized = new StringBuilder(textToSanitize.Length);
            int i = 0;
            while (i < textToSanitize.Length) // We are checking for character['<'] so we can proceed to check whether a whitelisted tag starts there
            {
                if (textToSanitize[i] == '<')
                {
                    Match tag = s_tagRegex.Match(textToSanitize, i);
                    string tagName = tag.Success ? tag.Groups["name"].Value.ToLowerInvariant() : null;
                    if (tagName != null && s_whitelistedTags.Contains(tagName))
                    {
                        sanitized.Append(BuildWhitelistedTag(tagName, tag.Groups["close"].Success, tag.Groups["attrs"].Value));
                        i += tag.Length;
                        continue;
                    }

                    sanitized.Append("&lt;"); // if '<' does not start a whitelisted opening or closing tag, escape it
                    i++;
                    continue;
                }

                sanitized.Append(textToSanitize[i]);
                i++;
            }
            // Applies to all text, not only attributes. Rebuilt href values already use single
            // quotes and entity-encoded quotes, so they pass through unchanged.
            textToSanitize = sanitized.ToString().Replace("\"", "'"); // Replace double quotes with Single quotes, to not interfere with HTML.
            return textToSanitize;
        }

    }
}
