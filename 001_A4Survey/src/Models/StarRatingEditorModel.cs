/*
 * Resolves the star rating editor's image paths and clear-rating text from a theme for one
 * language. Five text items are looked up and each is stored as its own string. No theme property
 * values are kept on the model.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class StarRatingEditorModel
    {
        public StarRatingEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            var Properties = manager.GetThemeProperties(ThemeElementType.StarRating);
            // The plain, selected and highlighted star images are separate items, so each star
            // state can have its own image path.
            StarRatingImage = GetTranslatableText(theme, ThemeDefaultTextItem.StarRatingImage, language);
            StarRatingSelectedImage = GetTranslatableText(theme, ThemeDefaultTextItem.StarRatingSelectedImage, language);
            StarRatingHighlightedImage = GetTranslatableText(theme, ThemeDefaultTextItem.StarRatingHighlightedImage, language);
            StarRatingClearRating = GetTranslatableText(theme, ThemeDefaultTextItem.StarRatingClearRating, language);
            StarRatingClearRatingHoverImage = GetTranslatableText(theme, ThemeDefaultTextItem.StarRatingClearRatingHoverImage, language);
        }
        public string StarRatingImage { get; set; }
        public string StarRatingSelectedImage { get; set; }
        public string StarRatingHighlightedImage { get; set; }
        public string StarRatingClearRating { get; set; }
        public string StarRatingClearRatingHoverImage { get; set; }
    }
}
