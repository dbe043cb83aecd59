/*
 * Holds the header and footer styling of one portal, keyed by PortalId. The header logo and
 * background image are referred to by nullable image ids, so either can be absent. Colors,
 * alignments, the repeat mode and the footer HTML are plain strings that are not checked here.
 */
using System.Runtime.Serialization;
namespace CommandCenter.API.Definition.Portal
{
    [DataContract]
    public class PortalTheme
    {
        [DataMember]
        public int PortalId { get; set; }

        [DataMember]
        public int? HeaderLogoImageId { get; set; }

        [DataMember]
        public string HeaderLogoAlign { get; set; }

        [DataMember]
        public string HeaderBackgroundColor { get; set; }

        [DataMember]
        public int? HeaderBackgroundImageId { get; set; }

        [DataMember]
        public string HeaderBackgroundImageRepeat { get; set; }

        [DataMember]
        public string FooterHtml { get; set; }

        [DataMember]
        public string FooterTextAlignment { get; set; }

        [DataMember]
        public string FooterTextColor { get; set; }

        [DataMember]
        public string FooterLinkColor { get; set; }

        [DataMember]
        public string FooterBackgroundColor { get; set; }
    }
}
