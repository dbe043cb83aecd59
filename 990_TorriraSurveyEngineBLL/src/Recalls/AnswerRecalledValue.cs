/*
 * Wraps one variable's answer so the recall parser can ask it for properties such as code, text,
 * count, open-end text, image, or a single mention or choice. EvaluateProperty switches on the
 * lower-cased property name. The "answers" and "choices" cases return new AnswerRecalledValue or
 * ChoiceRecalledValue objects, which the parser can query further. Code and text rendering read
 * the first mention and map it through the variable's choice list when there is one. Date-typed
 * variables are handed to the date, datetime or time recall types through
 * TryParseRecalledDateValue. Unanswered values fall back to GetDefaultValue: "0" in code mode and
 * an empty string otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Script.Serialization;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using Newtonsoft.Json;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.BLL.Recalls
{
	/// <summary>
	/// Represent an answer of a variable (text answer / numeric answer...)
	/// </summary>
	internal class AnswerRecalledValue : IRecalledValue
	{
		/// <summary>
		/// Values returned when nothing was answered; ChoiceRecalledValue reuses DEFAULT_CODE_VALUE
		/// for a choice with neither choice nor mention.
		/// </summary>
		public const string
			DEFAULT_CODE_VALUE = "0",
			DEFAULT_TEXT_VALUE = "";

		public bool IsSecuredTemporaryVariable => variable.Question.Type.Id == 36;

		public bool Answered { get; set; }

		/// <summary>
		/// Never null after construction: it holds every mention of the Answer, a single mention,
		/// or an empty sequence when the Answer was null.
		/// </summary>
		IEnumerable<Mention> mentions;
		IVariable variable;
		/// <summary>
		/// Copied from the variable at construction and null when the variable is null, which is
		/// why most branches test it before use.
		/// </summary>
		IChoiceList choiceList;

		public AnswerRecalledValue(Answer value, int currentMatrix, IVariable variable)
		{
			// A non-null but empty Answer still supplies its mentions, yet counts as unanswered,
			// so code and text fall back to the defaults.
			Answered = value != null && !value.IsEmpty;
			mentions = value == null ? Enumerable.Empty<Mention>() : value.GetMentions();
			this.variable = variable;
			if (this.variable != null)
			{
				choiceList = this.variable.ChoiceList;
			}
		}
		public AnswerRecalledValue(Mention mention, IVariable variable)
		{
			// Used by "answers" with an index, so the one-mention wrapper is always answered and
			// keeps the same variable and choice list.
			Answered = true;
			this.mentions = new Mention[] { mention };
			this.variable = variable;
			if (variable != null)
			{
				this.choiceList = variable.ChoiceList;
			}
		}

		/// <summary>
		/// Evaluate a recall property translating the property name and parameters received from language parser to property / object
		/// </summary>
		/// <param name="property">Property name that has been received</param>
		/// <param name="parameters">Property parameters (0 or 1 expected : index)</param>
		/// <returns>An object representing the recalled value</returns>
		public object EvaluateProperty(RecallMode mode, string property, params string[] parameters)
		{
			int tmpIndex;
			//
			switch (property.ToLowerInvariant())
			{
				case "answers":
					// With no index the parser keeps working on this same object, so
					// "answers.text" behaves like "text".
					if (parameters.Length == 0)
					{
						return this;
					}
					//
					if (Answered) //if during edit variable dont have any answer recall it doesn't work
					{
						int index;
						// The index is 1-based: "2" with three mentions takes ElementAt(1). "0",
						// "4" or a non-number throw instead of returning a default.
						if (int.TryParse(parameters[0], out index) && index > 0 && index <= mentions.Count())
						{
							return new AnswerRecalledValue(mentions.ElementAt(index - 1), this.variable);
						}
						else
							throw new InvalidRecallPropertyArgument("Answer", "Answers", parameters[0]);
					}
					// Unanswered with an index does not throw; it drops to the default value
					// below.
					break;
				case "choices": //IR-10134 : Recall with choice code value is not working
					if (parameters.Length == 0 ||
						choiceList == null)
					{
						return new ChoiceRecalledValue();
					}
					// The choice code is matched ignoring case, so "a" finds choice "A". The
					// mention with the same value is attached when the respondent picked it,
					// otherwise null.
					var selectedChoice = choiceList.Choices.FirstOrDefault(c => string.Equals(c.Value, parameters[0], StringComparison.InvariantCultureIgnoreCase));
					if (selectedChoice != null)
						return new ChoiceRecalledValue(this.variable.Question, selectedChoice, mentions.FirstOrDefault(m => String.Equals(m.Value, selectedChoice.Value, StringComparison.InvariantCultureIgnoreCase)));
					else
						return new ChoiceRecalledValue();
				case "choicebyindex"://9.2 IR-9874 : User able to recall answer by values instead of Index.
					// Position is 1-based in the choice list: "3" with five choices takes
					// ElementAt(2). A missing list, a non-number, or a position of 0 or above the
					// count each give an empty ChoiceRecalledValue.
					if (!(parameters.Length == 0 ||
						  choiceList == null ||
						  !(int.TryParse(parameters[0], out tmpIndex) &&
							tmpIndex > 0 &&
							choiceList.Choices.Count() >= tmpIndex)))
					{
						var choiceAtIndex = choiceList.Choices.ElementAt(tmpIndex - 1);
						if (choiceAtIndex != null)
							return new ChoiceRecalledValue(this.variable.Question, choiceAtIndex, mentions.FirstOrDefault(m => string.Equals(m.Value, choiceAtIndex.Value, StringComparison.InvariantCultureIgnoreCase)));
					}
					return new ChoiceRecalledValue();
				case "count":
					// Works even when unanswered, giving 0 for a null Answer.
					return mentions.Count();
				case "openend":
					if (Answered)
					{
						// Takes the first mention that has non-empty open-end text, not
						// necessarily the first mention.
						Mention openEndMention = mentions.FirstOrDefault(m => !string.IsNullOrEmpty(m.OpenEnd));
						return openEndMention == null ? string.Empty : (string)openEndMention.OpenEnd;
					}
					return string.Empty;
				case "code":
					return EvaluateCodeProperty();
				case "text":
					return EvaluateTextProperty();
				case "plaintext":
					return Html.StripHtmlTags(EvaluateTextProperty(), false, false);
				case "image":
					return EvaluateImageProperty(mode);
				default: // Otherwise, we may have a special property for a specialized variable type (if the user selected a date as answer, the DateRecalledValue)
					// Any other name is tried as a date property such as year or day, but only
					// when there is exactly one mention. An answered value that is not a parsable
					// date throws, while an unanswered one returns the default.
					if (Answered)
					{
						if (mentions.Count() == 1)
						{
							List<string> args = new List<string>();
							IRecalledValue recall;
							if (TryParseRecalledDateValue(mentions.First().Value, out recall, args.ToArray()))
								return recall.EvaluateProperty(mode, property, parameters);
						}
						// If none matched, no recalled value / property on that value
						throw new InvalidRecallProperty("Answer", property);
					}

					break;
			}

			// Reached only when unanswered, from "answers" with an index or from an unknown
			// property.
			return GetDefaultValue(mode);
		}

		/// <summary>
		/// Returns false for a null or non-date variable. The question's "Type" setting chooses
		/// DateTime, Date or Time parsing; any other setting, or a failed parse, leaves recall null
		/// and gives false.
		/// </summary>
		bool TryParseRecalledDateValue(string value, out IRecalledValue recall, params string[] parameters)
		{
			recall = null;
			if (variable == null ||
				variable.DataTypeEnum != VariableDataType.Date)
				return false;

			string format = Evsano.API.SurveyEngine.DateTimeAnswerConverter.GetDateTimeStringFormat(variable);
			string dateType = variable.Question.GetSetting<string>("Type");

			switch (dateType)
			{
				case "DateTime":
					DateTimeRecalledValue datetimeResult;
					DateTimeRecalledValue.TryParse(value, format, out datetimeResult);
					recall = datetimeResult;
					break;
				case "Date":
					DateRecalledValue dateResult;
					DateRecalledValue.TryParse(value, format, out dateResult);
					recall = dateResult;
					break;
				case "Time":
					TimeRecalledValue timeResult;
					TimeRecalledValue.TryParse(value, format, out timeResult);
					recall = timeResult;
					break;
			}
			return recall != null;
		}
		internal static string GetDefaultValue(RecallMode mode)
		{
			return mode == RecallMode.Code ? DEFAULT_CODE_VALUE : DEFAULT_TEXT_VALUE;
		}

		public override string ToString()
		{
			return ToString(RecallMode.Code);
		}
		/// <summary>
		/// Image and file variables render the same way in both modes; the variable must be
		/// non-null here.
		/// </summary>
		public string ToString(RecallMode mode)
		{
			if ((variable.DataTypeEnum == VariableDataType.Image))
				return this.EvaluateImageProperty(mode);
			else if (variable.DataTypeEnum == VariableDataType.File)
				return this.EvaluateFilePropperty();
			else if (mode == RecallMode.Text)
				return EvaluateTextProperty();
			return EvaluateCodeProperty();
		}

		/// <summary>
		/// Returns the first mention's raw value, or the date recall's code form when the variable
		/// is a date and the value parses. If the value is answered but has no mentions, it returns
		/// an empty string.
		/// </summary>
		string EvaluateCodeProperty()
		{
			if (Answered)
			{
				IRecalledValue recall;
				var mention = mentions.FirstOrDefault();
				string value = string.Empty;
				if (mention != null)
					value = mention.Value;
				if (!TryParseRecalledDateValue(value, out recall))
				{
					return value;
				}
				return recall.ToString(RecallMode.Code);
			}

			return GetDefaultValue(RecallMode.Code);
		}

		string EvaluateTextProperty()
		{
			if (Answered)
			{
				var firstMention = mentions.FirstOrDefault();
				IRecalledValue recall;

				var text = string.Empty;
				var isOpenEnd = false;
				// True for non-helper variables on an "OpenEndAnswer" question. The open-end text
				// then replaces the choice text when the matched choice allows an open end, when
				// no choice matches, or when there is no choice list.
				var checkNullChoice = variable.VariableTypeEnum != VariableType.Helper && variable.Question.Type.Name == "OpenEndAnswer";
				if (firstMention != null)
				{
					text = firstMention.Value;
					if (choiceList != null)
					{
						// Unlike the "choices" property, this match is case-sensitive.
						var choice = choiceList.Choices.FirstOrDefault(c => c.Value == firstMention.Value);
						if (choice != null)
						{
							// Falls back from current culture to respondent language to project
							// language, then to the raw code.
							text = choice.GetText(System.Globalization.CultureInfo.CurrentCulture.Name)
								   ?? choice.GetText(RespondentContext.Current.Session.Respondent.Language)
								   ?? choice.GetText(RespondentContext.Current.Project.Settings.Language)
								   ?? choice.Value; // If there is no text for this choice we use its value IR-11423
							// Choice text is stored HTML-encoded, so entities such as &amp; are
							// decoded before display.
							text = System.Web.HttpUtility.HtmlDecode(text); // IR-12948: Fix issue with &amp; is shown instead of & in a recall
							if (checkNullChoice &&
								choice.OpenEnd != OpenEndType.None)
							{
								isOpenEnd = true;
							}
						}
						else if (checkNullChoice)
						{
							isOpenEnd = true;
						}
 					}
					else if (checkNullChoice)
					{
						isOpenEnd = true;
					}
				}

				// IR-11473 : [Phase 2] Incorrect Recall when Open End contains double quote
				if (isOpenEnd)
				{
					Mention openEndMention = mentions.FirstOrDefault(m => !string.IsNullOrEmpty(m.OpenEnd)); // get Open End mention
					if (openEndMention != null)
					{
						text = openEndMention.OpenEnd; // Open End should have priority over Choice text
					}
				}

				// A number stored with '.' is parsed invariantly, then shown in the current
				// culture: "1234.5" with 2 decimals in en-US gives "1,234.50". If parsing fails,
				// the text goes on to the date check.
				if (variable.DataTypeEnum == VariableDataType.Number)
				{
					this.variable.Question.GetQuestionTypeSettings();
					int decimals = GetNumericQuestionDecimals();

					double answerValue;
					//Parse number using variable data type
					if (double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out answerValue))
					{
						return answerValue.ToString($"N{decimals}", System.Globalization.CultureInfo.CurrentCulture);
					}
				}

				// Date variables get the long text form from the matching recall type.
				if (TryParseRecalledDateValue(text, out recall))
				{
					return recall.ToString(RecallMode.Text);
				}


				return text;
			}

			return GetDefaultValue(RecallMode.Text);
		}

		/// <summary>
		/// Get the decimal number on question
		/// </summary>
		/// <returns></returns>
		private int GetNumericQuestionDecimals()
		{
			// Any exception, such as a missing setting or an unexpected JSON shape, ends in 0
			// decimals.
			try
			{
				if (this.variable.Question.Type.Name == "NumericAnswer")
					return variable.Question.GetSetting<int?>("NumberOfDecimals") ?? default(int);
				if (this.variable.Question.Type.Name == "Slider")
				{
					// Counts the digits after '.' in the slider step: "0.25" gives 2 and "5" gives
					// 0.
					var stepValue = this.variable.Question.GetSetting<string>("StepValue").Split('.');
					return stepValue.Length > 1 ? stepValue[1].Length : 0;
				}
				JavaScriptSerializer ser = new JavaScriptSerializer();

				// For grids, this finds the variable's index in a RowSettings "VariableNames"
				// array, then reads the ColumnSettings whose "Position" equals that index.
				int position = -1;
				foreach (var rowSettings in this.variable.Question.Settings.Where(s => s.QuestionSettingDefinition.Name == "RowSettings").Select(s => s.Value))
				{
					Dictionary<string, Object> RowData = ser.Deserialize<Dictionary<string, Object>>(rowSettings);
					if (RowData.ContainsKey("VariableNames"))
					{
						ArrayList data = (ArrayList)RowData["VariableNames"];
						if (data.Contains(variable.Name))
						{
							position = data.IndexOf(variable.Name);
							break;
						}
					}
				}
				if (position >= 0)
				{
					foreach (var rowSettings in this.variable.Question.Settings.Where(s => s.QuestionSettingDefinition.Name == "ColumnSettings").Select(s => s.Value))
					{
						Dictionary<string, Object> ColumnData = ser.Deserialize<Dictionary<string, Object>>(rowSettings);

						if (Convert.ToInt32(ColumnData["Position"]) == position)
						{
							Dictionary<string, Object> Data = (Dictionary<string, Object>)ColumnData["TypeSettings"];

							if (Data.ContainsKey("NumberOfDecimals"))
							{
								return Convert.ToInt32(Data["NumberOfDecimals"]);
							}
							else if (Data.ContainsKey("SplitStarIn"))
							{
								// When the column has no NumberOfDecimals, a SplitStarIn above 1
								// gives one decimal; otherwise the search stops and 0 is returned.
								if (Convert.ToInt32(Data["SplitStarIn"]) > 1)
									return 1;
								else
									break;
							}
						}
					}
				}
			}
			catch (Exception) { }
			return 0;
		}

		/// <summary>
		/// When answered and the first mention matches a choice, this uses ChoiceRecalledValue's
		/// rendering: the code in code mode, an img tag in text mode. An answered value with no
		/// match gives an empty string.
		/// </summary>
		string EvaluateImageProperty(RecallMode mode)
		{
			if (Answered)
			{
				if (choiceList != null)
				{
					Mention recallMention = mentions.FirstOrDefault();
					if (recallMention != null)
					{
						IChoice choice = choiceList.Choices.FirstOrDefault(c => c.Value == recallMention.Value);
						if (choice != null)
						{
							ChoiceRecalledValue choiceRecall = new ChoiceRecalledValue(variable.Question, choice, recallMention);
							return choiceRecall.EvaluateImageProperty(mode);
						}
					}
				}
				return string.Empty;
			}
			return GetDefaultValue(mode);
		}

		/// <summary>
		/// The mention value is FileUploadInfo JSON; only the part after the last backslash is
		/// returned, so "C:\dir\a.pdf" gives "a.pdf". A name with no backslash is returned whole,
		/// and bad JSON gives an empty string.
		/// </summary>
		string EvaluateFilePropperty()
		{
			if (Answered)
			{
				var mention = mentions.FirstOrDefault();
				if (mention != null)
				{
					try
					{
						var fileUploadInfo = JsonConvert.DeserializeObject<FileUploadInfo>(mention.Value);
						if (fileUploadInfo != null)
						{
							string fileName = fileUploadInfo.FileName;
							return fileName.Substring(fileName.LastIndexOf('\\') + 1);
						}
					}
					catch { }
				}
			}
			return string.Empty;
		}
	}
}
