using System.Globalization;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Utilities;

namespace Torrira.SurveyEngine.BLL.Recalls
{
	/// <summary>
	/// Represent a choice of a variable (for question with choices list - single choice / multiple choice...)
	/// </summary>
	internal class ChoiceRecalledValue : IRecalledValue
	{
		IQuestion question;
		IChoice choice;
		Mention mention;

		/// <summary>
		/// An empty choice recall returns "0" as code and an empty string as text or image.
		/// </summary>
		public ChoiceRecalledValue()
		{
		}

		public ChoiceRecalledValue(IQuestion question, IChoice choice) :
			this (question, choice, null)
		{
		}

		public ChoiceRecalledValue(IQuestion question, IChoice choice, Mention mention)
		{
			this.question = question;
			this.choice = choice;
			this.mention = mention;
		}

		/// <summary>
		/// Evaluate a recall property translating the property name and parameters received from language parser to property / object
		/// </summary>
		/// <param name="mode">Expected recall value mode (code or text)</param>
		/// <param name="property">Property name that has been received</param>
		/// <param name="parameters">Property parameters</param>
		/// <returns>An object representing the recalled value</returns>
		public object EvaluateProperty(RecallMode mode, string property, params string[] parameters)
		{
			switch (property.ToLowerInvariant())
			{
				case "openend":
					if (mention == null)
					{
						return string.Empty;
					}
					// Returns the stored open-end as it is, which may be null when the mention has
					// none.
					return mention.OpenEnd;
				case "code":
					return EvaluateCodeProperty();
				case "text":
					return EvaluateTextProperty();
				case "image":
					return EvaluateImageProperty(mode);
				default: // If none matched, no recalled value / property on that value
					throw new InvalidRecallProperty("Choice", property);
			}
		}

		public string ToString(RecallMode mode)
		{
			if (mode == RecallMode.Code)
				return EvaluateCodeProperty();

			return EvaluateTextProperty();
		}

		public override string ToString()
		{
			return ToString(RecallMode.Code);
		}

		/// <summary>
		/// The choice value takes priority over the mention value; with neither, the shared default
		/// code "0" is used.
		/// </summary>
		string EvaluateCodeProperty()
		{
			if (choice != null)
			{
				return choice.Value;
			}
			else if (mention != null)
			{
				return mention.Value;
			}

			return AnswerRecalledValue.DEFAULT_CODE_VALUE;
		}

		internal string EvaluateTextProperty()
		{
			if (choice != null)
			{
				// Unlike the answer recall, only the current culture is tried before falling back
				// to the choice value.
				return choice.GetText(CultureInfo.CurrentCulture.Name) ?? //fallback on current culture
					choice.Value;//If there is no text for this choice we use its value IR-11423
			}
			return string.Empty;
		}

		internal string EvaluateImageProperty(RecallMode mode)
		{
			if (choice != null)
			{
				// Code mode returns the choice value instead of markup.
				if (mode == RecallMode.Code)
				{
					return choice.Value;
				}
				else if (question != null)
				{
					// Width and height are added to the style only when they are set, e.g. "100px"
					// and empty give "width:100px;".
					string imageUrl = choice.GetTranslatableSetting("ImageUrl", CultureInfo.CurrentCulture.Name) ?? string.Empty;
					string width = question.GetSetting<string>("ImageWidth");
					string height = question.GetSetting<string>("ImageHeight");
					string imageStyle = string.Empty;

					if (!string.IsNullOrWhiteSpace(width))
						imageStyle += $"width:{width};";

					if (!string.IsNullOrWhiteSpace(height))
						imageStyle += $"height:{height};";

					return $"<img src=\"{imageUrl}\" style=\"{imageStyle}\">";
				}
			}
			return string.Empty;
		}
	}
}
