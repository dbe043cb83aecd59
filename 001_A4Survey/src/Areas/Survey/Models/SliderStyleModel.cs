/*
 * Builds the data for choosing a slider style. Each question type style becomes a
 * SliderTypeStyleModel holding its name, its id, a dictionary of the visual properties that are
 * set and an editable flag. The selector can load the "Slider" type's styles itself through a
 * management context for the session's client, or take styles from a caller.
 * SliderStyleContentModel uses the second path with the question's own type styles and stored
 * StyleId, and also works out width and height without units.
 */
namespace A4Survey.Areas.Survey.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API.Entities;
    using Evsano.API.SAT;

    using A4Survey.StateManagement;

    using Torrira.SAT.BLL;

    public class SliderStyleSelectorModel
    {
        /// <summary>
        /// Loads the styles of the "Slider" question type for the current session's client, with no
        /// style selected (id 0) and options hidden; the using block disposes the context once the
        /// styles are copied into the model.
        /// </summary>
        public SliderStyleSelectorModel()
        {
            using (IQuestionnaireManagementContext context = ContextProvider.GetQuestionnaireManagementContext(Context.Current.Session.ClientId, false))
            {
                this.SetSliderStyles(context.QuestionTypes.GetByName("Slider").QuestionTypeStyles, 0, false);
            }
        }

        /// <summary>
        /// Takes the given styles and selected style id and shows options.
        /// </summary>
        public SliderStyleSelectorModel(IEnumerable<IQuestionTypeStyle> styles, int styleId)
        {
            this.SetSliderStyles(styles, styleId, true);
        }

        /// <summary>
        /// Keeps the order of the styles. For each style, each of seven named properties is copied
        /// under a camel-case key only when it exists and is not blank; when a style has several
        /// properties with the same name, FirstOrDefault takes the first.
        /// </summary>
        private void SetSliderStyles(IEnumerable<IQuestionTypeStyle> styles, int styleId, bool showOptions)
        {
            this.StyleId = styleId;
            this.ShowOptions = showOptions;
            // A new list on each call, so the model holds only the styles from this call.
            this.TypeStyles = new List<SliderTypeStyleModel>();
            foreach (var style in styles)
            {
                SliderTypeStyleModel sliderTypeStyleModel = new SliderTypeStyleModel();
                sliderTypeStyleModel.Text = style.Name;
                sliderTypeStyleModel.Value = style.Id.ToString();
                sliderTypeStyleModel.Id = style.Id;
                //cursorColor
                var cursorColorProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "CursorColor");
                if (cursorColorProp != null && !string.IsNullOrWhiteSpace(cursorColorProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("cursorColor", cursorColorProp.Value);
                }
                //cursorUrl
                var cursorUrlProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "CursorURL");
                if (cursorUrlProp != null && !string.IsNullOrWhiteSpace(cursorUrlProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("cursorUrl", cursorUrlProp.Value);
                }
                //LeftAnchorUrl
                var leftAnchorUrlProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "LeftAnchorURL");
                if (leftAnchorUrlProp != null && !string.IsNullOrWhiteSpace(leftAnchorUrlProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("leftAnchorUrl", leftAnchorUrlProp.Value);
                }
                //RightAnchorUrl
                var rightAnchorUrlProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "RightAnchorURL");
                if (rightAnchorUrlProp != null && !string.IsNullOrWhiteSpace(rightAnchorUrlProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("rightAnchorUrl", rightAnchorUrlProp.Value);
                }
                //SliderBarColor
                var sliderBarColorProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "SliderBarColor");
                if (sliderBarColorProp != null && !string.IsNullOrWhiteSpace(sliderBarColorProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("sliderBarColor", sliderBarColorProp.Value);
                }
                //SliderBarTrailingColor
                var sliderBarTrailingColorProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "SliderBarTrailingColor");
                if (sliderBarTrailingColorProp != null && !string.IsNullOrWhiteSpace(sliderBarTrailingColorProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("sliderBarTrailingColor", sliderBarTrailingColorProp.Value);
                }
                //SliderBarUrl
                var sliderBarUrlProp = style.QuestionTypeStyleProperties.FirstOrDefault(s => s.Name == "SliderBarURL");
                if (sliderBarUrlProp != null && !string.IsNullOrWhiteSpace(sliderBarUrlProp.Value))
                {
                    sliderTypeStyleModel.StylesProperties.Add("sliderBarUrl", sliderBarUrlProp.Value);
                }


                // Added for every style: "1" when the style's ContextId is nonzero and "0" when it
                // is zero.
                sliderTypeStyleModel.StylesProperties.Add("editable", style.ContextId != 0 ? "1" : "0");

                this.TypeStyles.Add(sliderTypeStyleModel);
            }
        }

        /// <summary>
        /// Gets or sets the style id.
        /// </summary>
        public int StyleId { get; set; }

        /// <summary>
        /// Gets or sets the slider styles.
        /// </summary>
        public List<SliderTypeStyleModel> TypeStyles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show options].
        /// </summary>
        public bool ShowOptions { get; set; }
    }

    public class SliderStyleContentModel
    {
        public SliderStyleContentModel(IQuestion question)
        {
            // Uses the question's own type styles and its StyleId setting, which takes the
            // constructor path that shows options.
            this.SliderStyleSelectorModel = new SliderStyleSelectorModel(question.Type.QuestionTypeStyles, question.GetSetting<int>("StyleId"));

            // Null size settings become empty strings.
            WidthValue = question.GetSetting<string>("Width") != null ? question.GetSetting<string>("Width") : "";
            HeightValue = question.GetSetting<string>("Height") != null ? question.GetSetting<string>("Height") : "";
            // Cuts 1 trailing character if the value contains '%', 2 if it contains "px", and none
            // otherwise: "90%" gives "90" and "250px" gives "250".
            int lenghtoffset = WidthValue.Contains('%') ? 1 : WidthValue.Contains("px") ? 2 : 0;

            this.WidthValueNoUnit = WidthValue.Substring(0, WidthValue.Length - lenghtoffset);
            lenghtoffset = HeightValue.Contains('%') ? 1 : HeightValue.Contains("px") ? 2 : 0;
            this.HeightValueNoUnit = HeightValue.Substring(0, HeightValue.Length - lenghtoffset);
        }

        public SliderStyleSelectorModel SliderStyleSelectorModel { get; set; }

        public string WidthValue { get; set; }

        public string HeightValue { get; set; }

        public string WidthValueNoUnit { get; set; }

        public string HeightValueNoUnit { get; set; }
    }
}
