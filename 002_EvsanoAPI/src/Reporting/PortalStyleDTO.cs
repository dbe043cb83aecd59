/*
 * Holds a portal's header and footer styling: optional logo and background image ids, colors,
 * alignments, repeat mode, footer HTML and the owning portal id.
 */
using Evsano.API.Interfaces;

namespace Evsano.API.Reporting
{
    public class PortalStyleDTO
    {
        public int? HeaderLogoImageId { get; set; }
        /// <summary>
        /// Alignments, colors and repeat modes are plain strings; nothing here checks their format.
        /// </summary>
        public string HeaderLogoAlign { get; set; }
        public string HeaderBackgroundColor { get; set; }
        public int? HeaderBackgroundImageId { get; set; }
        public string HeaderBackgroundImageRepeat { get; set; }
        public string FooterHtml { get; set; }
        public string FooterTextAlignment { get; set; }
        public string FooterTextColor { get; set; }
        public string FooterLinkColor { get; set; }
        public string FooterBackgroundColor { get; set; }
        public int PortalId { get; set; }
    }
}
