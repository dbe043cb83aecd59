/*
 * Defines view models for image-based questions (area selection, heat map and area evaluation)
 * plus shared parts for the image and for area rectangles. Each question model builds a choice
 * list for the given variable, randomization and a selector, and each selector builds an
 * ImageAreaMediaModel holding the question's translated image URL and size. Missing settings
 * become empty strings or fixed defaults, so views receive text instead of null. ImageAreaModel
 * and EvaluatorImageAreaModel hold one rectangle's position, size and color, read from a choice or
 * from a variable.
 */
using System;
using System.Collections.Generic;

using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Questionnaire_Model;
using Evsano.API.Enums;
using System.Linq;


namespace A4Survey.Areas.Survey.Models
{

    /// <summary>
    /// View model for choosing areas on an image; the areas come from the variable's choices.
    /// </summary>
    public class ImageAreaQuestionModel : QuestionModelBase
    {

        public ImageAreaQuestionModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
            : base(context, question, language)
        {

            ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            Randomization = new QuestionRandomizationModel(question, true);
            Selector = new ImageAreaSelectorModel(question, variable, language);
            // ToString on a missing nullable count gives "", e.g. 2 becomes "2".
            MaxAllowedAnswers = question.GetSetting<int?>("MaxAllowedAnswers").ToString();
            MinRequiredAnswers = question.GetSetting<int?>("MinRequiredAnswers").ToString();
        }

        public ChoiceListModel ChoiceList { get; set; }


        public QuestionRandomizationModel Randomization { get; set; }

        public ImageAreaSelectorModel Selector { get; set; }
        public string MaxAllowedAnswers { get; set; }
        public string MinRequiredAnswers { get; set; }
    }

    /// <summary>
    /// View model for a heat map on an image, adding an outline weight, color and CSS class name to
    /// the choice list and selector.
    /// </summary>
    public class HeatMapModel : QuestionModelBase
    {

        public HeatMapModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
            : base(context, question, language)
        {

            ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            Randomization = new QuestionRandomizationModel(question, true);
            Selector = new HeatMapSelectorModel(question, variable, language);
            MaxAllowedAnswers = question.GetSetting<int?>("MaxAllowedAnswers").ToString();
            MinRequiredAnswers = question.GetSetting<int?>("MinRequiredAnswers").ToString();
            // A missing weight defaults to "1", e.g. 3 becomes "3".
            OutlineWeight = question.GetSetting<int?>("OutlineWeight") == null ? "1" : question.GetSetting<int?>("OutlineWeight").ToString();
            // A missing color defaults to "#000000".
            OutlineColor = question.GetSetting<string>("OutlineColor") == null ? "#000000" : question.GetSetting<string>("OutlineColor").ToString();
            // Must run after OutlineWeight is set, because the class name comes from it.
            ClassName = OutLineWeightClassName(this.OutlineWeight);
        }


        public string MaxAllowedAnswers { get; set; }
        public string MinRequiredAnswers { get; set; }
        public ChoiceListModel ChoiceList { get; set; }
        public QuestionRandomizationModel Randomization { get; set; }
        public HeatMapSelectorModel Selector { get; set; }
        public string OutlineWeight { get; set; }
        public string OutlineColor { get; set; }
        public string ClassName { get; set; }
        /// <summary>
        /// Maps "1" through "5" to word class names; any other text, such as "0" or "7", gets
        /// "five".
        /// </summary>
        private string OutLineWeightClassName(string outlineWeight)
        {
            var ClassName = "";
            switch (outlineWeight)
            {
                case "1":
                    ClassName = "one";
                    break;
                case "2":
                    ClassName = "two";
                    break;
                case "3":
                    ClassName = "three";
                    break;
                case "4":
                    ClassName = "four";
                    break;
                case "5":
                    ClassName = "five";
                    break;
                default:
                    ClassName = "five";
                    break;
            }
            return ClassName;
        }




    }
    /// <summary>
    /// View model for rating image areas, where each area is one of the question's variables.
    /// </summary>
    public class ImageAreaEvaluatorQuestionModel : QuestionModelBase
    {
        public ImageAreaEvaluatorQuestionModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
            : base(context, question, language)
        {

            // The area list is built from the question and language alone.
            this.Areas = new AreaListModel(question,language);
            ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            // Unlike the other image models, this uses the choice randomization labels and passes
            // false.
            Randomization = new QuestionRandomizationModel(question, Resources.Labels.ChoiceRandomizationOptions, false);
            Selector = new ImageAreaEvaluatorModel(question, variable, language);
            MaxAllowedAnswers = question.GetSetting<int?>("MaxAllowedAnswers").ToString();
            MinRequiredAnswers = question.GetSetting<int?>("MinRequiredAnswers").ToString();
        }

        public AreaListModel Areas { get; set; }

        public ChoiceListModel ChoiceList { get; set; }

        public QuestionRandomizationModel Randomization { get; set; }

        public ImageAreaEvaluatorModel Selector { get; set; }
        public string MaxAllowedAnswers { get; set; }
        public string MinRequiredAnswers { get; set; }
    }

    /// <summary>
    /// Holds the question's variables and the image for the evaluator view.
    /// </summary>
    public class ImageAreaEvaluatorModel
    {
        public ImageAreaEvaluatorModel(IQuestion question, IVariable variable, string language)
        {

            // The variable must be non-null. Variables is filled from the question only when the
            // given variable has a choice list; otherwise it stays null.
            if (variable.ChoiceList != null)
            {
                this.Variables = question.Variables;
            }

            this.Media = new ImageAreaMediaModel(question, language);

        }

        public IEnumerable<IVariable> Variables { get; set; }

        public ImageAreaMediaModel Media { get; set; }

    }

    /// <summary>
    /// Holds the selectable choices and the image for area selection.
    /// </summary>
    public class ImageAreaSelectorModel
    {

        public ImageAreaSelectorModel(IQuestion question, IVariable variable, string language)
        {
            // Uses an empty sequence when the variable has no choice list, so views can still
            // enumerate Choices.
            Choices = variable.ChoiceList != null ? variable.ChoiceList.Choices : Enumerable.Empty<IChoice>();
            Media = new ImageAreaMediaModel(question, language);
        }

        public IEnumerable<IChoice> Choices { get; set; }

        public ImageAreaMediaModel Media { get; set; }
    }

    /// <summary>
    /// Holds only the image; no choices are read.
    /// </summary>
    public class HeatMapSelectorModel
    {

        public HeatMapSelectorModel(IQuestion question, IVariable variable, string language)
        {
            Media = new ImageAreaMediaModel(question, language);
        }


        public ImageAreaMediaModel Media { get; set; }
    }

    /// <summary>
    /// Resolves the question's image URL for a language and its width and height settings.
    /// </summary>
    public class ImageAreaMediaModel
    {
        public ImageAreaMediaModel(IQuestion question, string language)
        {
            ImageURL = question.GetTranslatableSetting<string>(language, "ImageUrl");
            ImageURL = question.GetTranslatableSetting<string>(language, "ImageUrl");
            // A null or empty URL is replaced by a default image path so the view always has a
            // source.
            if (ImageURL == null || ImageURL.Equals(""))
            {
                ImageURL = "/media/default/img.png";
                HasImage = false;
            }
            // A missing size becomes "", so the view receives text instead of null.
            this.ImageWidth = question.GetSetting<string>("Width") == null ? "" : question.GetSetting<string>("Width").ToString();
            this.ImageHeight = question.GetSetting<string>("Height") == null ? "" : question.GetSetting<string>("Height").ToString();
        }
        public string ImageURL { get; set; }

        public string ImageWidth { get; set; }

        public string ImageHeight { get; set; }
        public bool HasImage { get; set; }
    }


    public class ImageAreaModel
    {
        /// <summary>
        /// rowIndex is stored as Position. Each missing geometry or color setting becomes "".
        /// </summary>
        public ImageAreaModel(IChoice choice, int rowIndex)
        {
            this.Position = rowIndex;
            this.Top = choice.GetSetting<string>("Top") == null ? "" : choice.GetSetting<string>("Top").ToString();
            this.Left = choice.GetSetting<string>("Left") == null ? "" : choice.GetSetting<string>("Left").ToString();
            this.Height = choice.GetSetting<string>("Height") == null ? "" : choice.GetSetting<string>("Height").ToString();
            this.Width = choice.GetSetting<string>("Width") == null ? "" : choice.GetSetting<string>("Width").ToString();
            this.Color = choice.GetSetting<string>("Color") == null ? "" : choice.GetSetting<string>("Color").ToString();
        }

        public int Position { get; set; }

        public string Top { get; set; }

        public string Left { get; set; }

        public string Height { get; set; }

        public string Width { get; set; }

        public string Color { get; set; }
    }

    /// <summary>
    /// Same shape as ImageAreaModel, but reads the rectangle from a variable's settings.
    /// </summary>
    public class EvaluatorImageAreaModel
    {
        public EvaluatorImageAreaModel(IVariable variable, int rowIndex)
        {
            this.Position = rowIndex;
            // Missing values become "".
            this.Top = variable.GetSetting<string>("Top") != null ? variable.GetSetting<string>("Top").ToString() : "";
            this.Left = variable.GetSetting<string>("Left") != null ? variable.GetSetting<string>("Left").ToString() : "";
            this.Height = variable.GetSetting<string>("Height") != null ? variable.GetSetting<string>("Height").ToString() : "";
            this.Width = variable.GetSetting<string>("Width") != null ? variable.GetSetting<string>("Width").ToString() : "";
            this.Color = variable.GetSetting<string>("Color") == null ? "" : variable.GetSetting<string>("Color").ToString();
        }

        public int Position { get; set; }

        public string Top { get; set; }

        public string Left { get; set; }

        public string Height { get; set; }

        public string Width { get; set; }

        public string Color { get; set; }
    }
}
