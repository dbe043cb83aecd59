/*
 * Adds HtmlTextWriter extension overloads that emit HTML5 data attributes from a
 * HtmlTextWriterDataAttribute value. The two shorter overloads fill in a null prefix or encode =
 * true and pass on to the four-argument overload.
 */
namespace System.Web.UI
{
    public static class HtmlTextWriter_Extensions
    {
        public static void AddAttribute(this HtmlTextWriter htmlTextWriter, HtmlTextWriterDataAttribute attribute, object value, bool encode = true)
        {
            htmlTextWriter.AddAttribute(attribute, value, null, encode);
        }

        public static void AddAttribute(this HtmlTextWriter htmlTextWriter, HtmlTextWriterDataAttribute attribute, object value, string prefix)
        {
            htmlTextWriter.AddAttribute(attribute, value, prefix, true);
        }

        public static void AddAttribute(this HtmlTextWriter htmlTextWriter, HtmlTextWriterDataAttribute attribute, object value, string prefix, bool encode)
        {
            // The name is "data-", then "prefix-" when a prefix is given, then the attribute's
            // description; prefix "grid" with description "id" gives "data-grid-id". The value is
            // converted with Convert.ToString.
            htmlTextWriter.AddAttribute(String.Format("data-{0}{1}", (String.IsNullOrEmpty(prefix) ? string.Empty : prefix + "-"), attribute.GetDescription()), Convert.ToString(value), encode);
        }
    }
}
