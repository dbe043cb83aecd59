/*
 * Checks and cleans URLs, emails, phone numbers, SQL object names, HTML fragments and reserved
 * names. Email and phone matching share the validateTimeouts limit, and on a timeout or any other
 * exception they log the input and return false, so callers get a plain yes or no. HTML checks go
 * through ValidateHtmlFragmentWithAgilityPack, which can also strip script-bearing content and
 * reports parse errors by throwing; IsHtmlFragmentValid turns that throw into false.
 */
using Evsano.API.Enums;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Security.AntiXss;
using System.Xml;
using Torrira.Diagnostic;

namespace Evsano.Utilities
{
    public static class Validator
    {
        /// <summary>
        /// Matches any character other than a digit or plus; StripPhone deletes these.
        /// </summary>
        const string NonNumericExpression = @"[^0-9\+]";

        public static string UrlRegularExpression = @"(((ht|f)tp(s?):\/\/)|(www\.[^ \[\]\}\{\(\)\n\r\t]+)|(([012]?[0-9]{1,2}\.){3}[012]?[0-9]{1,2})\/)([^ \}\{\(\),;'<>\n\r\t]+)([^\. \(\),;'<>\n\r\t])|(([012]?[0-9]{1,2}\.){3}[012]?[0-9]{1,2})";
        /// <summary>
        /// Public and mutable, so a change affects every later email and phone check.
        /// </summary>
        public static TimeSpan validateTimeouts = TimeSpan.FromSeconds(4);

        public static bool IsUrlValid(string input)
        {
            // No timeout is given here, unlike the email and phone checks.
            return Regex.IsMatch(input, UrlRegularExpression, RegexOptions.IgnoreCase);
        }

        public static string EmailRegularExpression = @"^['a-z0-9.&_%+-]+@[a-z0-9.-]+\.[a-z]{2,32}$";
        /// <summary>
        /// Each repetition holds exactly one digit with optional separators around it, so 5 to 15
        /// digits are required; (555) 123-4567 forms 10 groups and matches.
        /// </summary>
        public static string PhoneRegularExpression = @"^([(\-\s\.\+]*[0-9][)\-\s\.]*){5,15}$";
        /// <summary>
        /// Matches a bracketed tag such as [#name], [$x_1] or even [], accepted in place of an
        /// address when piping is allowed.
        /// </summary>
        public static string PipingRegularExpression = @"^\[[#$]?[a-z0-9_]*\]$";

        public static string SQLObjectNameRegularExpression = @"[^a-zA-Z0-9_\[\]\.]+";

        public static string SanitizeSQLObjectName(this string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            // Deletes every run of characters outside letters, digits, underscore, brackets and
            // dots: dbo.[My Table];-- becomes dbo.[MyTable].
            return Regex.Replace(name, SQLObjectNameRegularExpression, "");
        }

        public static bool ValidateEmail(this string input, bool allowPiping = false)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }
            try
            {
                bool regReturn = Regex.IsMatch(input, EmailRegularExpression, RegexOptions.IgnoreCase, validateTimeouts);
                //required for piping tags
                if (!regReturn && allowPiping)
                {
                    regReturn = Regex.IsMatch(input, PipingRegularExpression, RegexOptions.IgnoreCase, validateTimeouts);
                }
                return regReturn;
            }
            catch (RegexMatchTimeoutException rte)
            {
                // pattern matching exceded the limited time out constrains.
                Logger.Info(string.Format("Validate email Match Timeout. Email {0}, Message {1}", input, rte.Message), null, null);
                return false;
            }
            catch (Exception e)
            {
                Logger.Info(string.Format("Validate email exception. Email {0}, Message {1}", input, e.Message), null, null);
                return false;
            }
        }

        public static bool ValidatePhone(string input)
        {
            bool returnResult = false;
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }
            try
            {
                returnResult = Regex.IsMatch(input, PhoneRegularExpression, RegexOptions.IgnoreCase, validateTimeouts);
            }
            catch (RegexMatchTimeoutException rte)
            {
                // pattern matching exceded the limited time out constrains.
                Logger.Info(string.Format("Validate phone Match Timeout. Phone {0}, Message {1}", input, rte.Message), null, null);
            }
            catch (Exception e)
            {
                Logger.Info(string.Format("Validate phone exception. Phone {0}, Message {1}", input, e.Message), null, null);
            }
            return returnResult;
        }

        public static string StripPhone(string input)
        {
            Regex Nonnumeric = new Regex(NonNumericExpression);
            if (!string.IsNullOrWhiteSpace(input))
            {
                // Example: +1 (555) 123-4567 becomes +15551234567.
                return Nonnumeric.Replace(input, string.Empty);
            }
            return string.Empty;
        }

        public static bool IsHtmlFragmentValid(ref string html)
        {
            try
            {
                // Runs without removeScripts, so html is not rewritten and the ref argument comes
                // back unchanged.
                ValidateHtmlFragment(ref html);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void ValidateHtmlFragment(ref string html, bool removeScripts = false)
        {
            ValidateHtmlFragmentWithAgilityPack(ref html, removeScripts);
        }

        public static string SanitizeHtml(string html)
        {
            string returnValue = html;
            // Works on a copy, so the caller's string stays as given; parse errors still throw
            // from here.
            ValidateHtmlFragmentWithAgilityPack(ref returnValue, true);
            return returnValue;
        }

        public static void ValidateHtmlFragmentWithAgilityPack(ref string html, bool removeScripts = false)
        {
            if (html == null)
            {
                // A null fragment counts as valid and stays null.
                return;
            }
            var document = new HtmlDocument();
            document.LoadHtml(html);

            if (removeScripts)
            {
                // Removing an element takes its whole subtree with it; ToList snapshots the
                // matches first so removals do not disturb the walk.
                document.DocumentNode.Descendants()
                    .Where(n => n.Name.Equals("script", StringComparison.OrdinalIgnoreCase) || n.Name.Equals("style", StringComparison.OrdinalIgnoreCase) || n.Name.Equals("link", StringComparison.OrdinalIgnoreCase))
                    .ToList()
                    .ForEach(n => n.Remove());

                foreach (var node in document.DocumentNode.Descendants().ToList())
                {
                    foreach (var attribute in node.Attributes.ToList())
                    {
                        // Drops each event-handler attribute, meaning any name starting with on,
                        // and each attribute whose value is a script URL, on every remaining node.
                        if (attribute.Name.StartsWith("on", StringComparison.OrdinalIgnoreCase) || IsScriptUrl(attribute.Value))
                        {
                            attribute.Remove();
                        }
                    }
                }
                // Only the cleaned form is written back; without removeScripts html is untouched.
                html = document.DocumentNode.InnerHtml;
            }

            // Parse errors come from the markup as first loaded, so a fragment can fail even after
            // cleaning.
            if (document.ParseErrors != null && document.ParseErrors.Any())
            {
                var errors = document.ParseErrors;
                string message = "";

                foreach (var error in errors)
                {
                    // Reason and source text are HTML-encoded and entries are joined with <br>, so
                    // the message can be shown as HTML.
                    message += string.Format("HTML parse error: {0} on line {1}, column {2}. source text: \"{3}\"", AntiXssEncoder.HtmlEncode(error.Reason, false), error.Line, error.LinePosition, AntiXssEncoder.HtmlEncode(error.SourceText, false)) + "<br>";
                }
                throw new Exception(message);
            }
        }

        private static bool IsScriptUrl(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // Entities, whitespace and control characters are removed first, so tricks like
            // "java&#x09;script:" are still found.
            var normalized = new string(HtmlEntity.DeEntitize(value).Where(c => !char.IsWhiteSpace(c) && !char.IsControl(c)).ToArray());
            // Whitespace is dropped but case is kept, and the comparison ignores case, so a value
            // like "  JavaScript:alert(1)" is caught.
            return normalized.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)
                || normalized.StartsWith("vbscript:", StringComparison.OrdinalIgnoreCase);
        }

        public static void ValidateHtmlFragmentWithXMLReader(string html)
        {
            XmlParserContext context = new XmlParserContext(null,
                new XmlNamespaceManager(new NameTable()), null, XmlSpace.Preserve);

            // Void elements are rewritten as self-closing so an XML reader accepts them: <br>
            // becomes <br />, <img src=a> becomes <img src=a />, and <br/> stays self-closing. The
            // whole text is then lowercased and read as element content.
            using (XmlTextReader reader = new XmlTextReader(
                Regex.Replace(
                html,
                @"<(?<tag>(" + string.Join("|", voidTags) + "))(?<attributes>\\s[^>]*)?\\s*(?<endtag>/?>)",
                (match) =>
                {
                    // When the captured attributes already end in a slash, only > is added, so the
                    // tag stays self-closing without gaining a second slash.
                    return "<" + match.Groups["tag"].Value + match.Groups["attributes"].Value + (match.Groups["attributes"].Value.TrimEnd().EndsWith("/") ? ">" : " />");
                },
                RegexOptions.Multiline | RegexOptions.IgnoreCase).ToLowerInvariant(),
                XmlNodeType.Element, context))
            {
                reader.Normalization = false;
                // DTDs are refused and no resolver is set; reading to the end throws XmlException
                // on malformed markup, which is the whole check.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;

                while (reader.Read())
                { }
            }
        }

        /// <summary>
        /// HTML elements that have no closing tag, joined into the alternation of the rewrite
        /// pattern above.
        /// </summary>
        private static string[] voidTags = new string[]{
           "area",
           "br",
           "col",
           "embed",
           "hr",
           "img",
           "input",
           "link",
           "meta",
           "param" };

        public static bool CheckAllowOrDenyHtmlForMessage(MessageCodeType messageCodeType)
        {
            var excludeList = new List<MessageCodeType>()
            {
                MessageCodeType.Standard,
                MessageCodeType.Err_Other,
                MessageCodeType.Err_Response,
                MessageCodeType.Err_Option_Required,
                MessageCodeType.Err_Logic,
                MessageCodeType.Err_PageFailure,
                MessageCodeType.Notification
            };

            // Returns true only for the seven codes listed and false for every other code.
            if (!excludeList.Contains(messageCodeType))
            {
                return false;
            }
            return true;
        }

        public static bool IsDirectoryServerReservedName(string name)
        {
            // Compared case-insensitively with the invariant culture, so sysadmin and SYSADMIN
            // both match.
            return directoryServerReservedNames.Contains(name, StringComparer.InvariantCultureIgnoreCase);
        }

        private static string[] directoryServerReservedNames = new string[]{
            @"SysAdmin",
            @"System",
            @"Servers",
            @"SqlServer01",
            @"Global Schedules",
            @"Workstation List",
            @"System Config",
            @"Pronto Call Result",
            @"SysAdmins",
            @"Interviewers",
            @"Administrators",
            @"Administrator",
            @"Phone Templates",
            @"Permissions",
            @"SysAdmin_Template",
            @"SysAdmin_Profile",
            @"_Reserved_Torrira_Users_PG_1963_",
        };

        public static bool HasInvalidCharacter(string value)
        {
            // Any one of / \ ; % = $ > < ( ) * makes the value invalid; null or empty is never
            // invalid.
            const string BadCharactersPattern = @"[/\\;%=$><()*]+";
            var regex = new Regex(BadCharactersPattern, RegexOptions.Multiline);
            return !string.IsNullOrEmpty(value) && regex.IsMatch(value);
        }
    }
}
