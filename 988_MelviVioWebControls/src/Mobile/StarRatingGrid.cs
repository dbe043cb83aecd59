/*
 * Mobile hybrid grid that supports question CSS and loads the base grid scripts together with the
 * star-rating script, with duplicates removed.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelviVio.Web.Controls.Mobile
{
    internal class StarRatingGrid : HybridGrid
    {
        public override bool SupportQuestionCss
        {
            get
            {
                return true;
            }
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            var scripts = new List<string>(base.GetJavascriptPrerequisites());
            // A temporary StarRating instance supplies its script list.
            var starRatingControl = new StarRating();
            scripts.AddRange(starRatingControl.GetJavascriptPrerequisites());

            return scripts.Distinct();
        }
    }
}
