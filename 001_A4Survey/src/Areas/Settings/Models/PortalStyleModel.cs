using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using Resources;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Portal style model
    /// </summary>
    public class PortalStyleModel
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public PortalStyleModel()
        {
            // The Value strings are CSS keywords. The stored alignment values must be one of these
            // for the dropdown to preselect them.
            this.AlignmentOptions = new SelectList(
                new[] {
                    new { Value = "left", Label = Labels.Left },
                    new { Value = "center", Label = Labels.Center },
                    new { Value = "right", Label = Labels.Right}
                }, "Value", "Label"
            );

            // These options are the CSS background-repeat keywords, with localized labels for
            // display.
            this.BackgroundRepeatOptions = new SelectList(
                new[]{
                    new { Value = "no-repeat", Label = Labels.NoRepeat },
                    new { Value = "repeat-x", Label = Labels.RepeatX },
                    new { Value = "repeat-y", Label = Labels.RepeatY },
                    new { Value = "repeat", Label = Labels.Repeat }
                }, "Value", "Label"
            );
        }

        /// <summary>
        /// Header logo image Id
        /// </summary>
        public int? HeaderLogoImageId { get; set; }

        /// <summary>
        /// Header logo image
        /// </summary>
        public HttpPostedFileBase HeaderLogoImage { get; set; }

        /// <summary>
        /// Remove header logo image
        /// </summary>
        public bool RemoveHeaderLogoImage { get; set; }

        /// <summary>
        /// Header logo align
        /// </summary>
        [Required]
        public string HeaderLogoAlign { get; set; }

        /// <summary>
        /// Header background color
        /// </summary>
        public string HeaderBackgroundColor { get; set; }

        /// <summary>
        /// Header background image Id
        /// </summary>
        public int? HeaderBackgroundImageId { get; set; }

        /// <summary>
        /// Header background image
        /// </summary>
        public HttpPostedFileBase HeaderBackgroundImage { get; set; }

        /// <summary>
        /// Remove header background image
        /// </summary>
        public bool RemoveHeaderBackgroundImage { get; set; }

        /// <summary>
        /// Header image background repeat
        /// </summary>
        [Required]
        public string HeaderBackgroundImageRepeat { get; set; }

        /// <summary>
        /// Footer html
        /// </summary>
        [AllowHtml]
        public string FooterHtml { get; set; }

        /// <summary>
        /// Footer text alignment
        /// </summary>
        [Required]
        public string FooterTextAlignment { get; set; }

        /// <summary>
        /// Footer text color
        /// </summary>
        public string FooterTextColor { get; set; }

        /// <summary>
        /// Footer link color
        /// </summary>
        public string FooterLinkColor { get; set; }

        /// <summary>
        /// Footer backgrd color
        /// </summary>
        public string FooterBackgroundColor { get; set; }

        /// <summary>
        /// Alignment options
        /// </summary>
        public SelectList AlignmentOptions { get; set; }

        /// <summary>
        /// Background repeat options
        /// </summary>
        public SelectList BackgroundRepeatOptions { get; set; }
    }
}
