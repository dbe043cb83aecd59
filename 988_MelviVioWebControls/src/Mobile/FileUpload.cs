/*
 * Renders a file input per variable and turns the posted file into an answer whose value is the
 * JSON of the saved file's info. RenderFileUpload shows the input with a size limit from the
 * variable's upload validator. When a stored answer exists and the page has no errors, it
 * deserialises that JSON to show a link, a clear button and a hidden delete flag.
 * GetAnswerFromForm reads that flag together with any uploaded file to decide whether to replace,
 * remove or keep the stored file.
 */
using Evsano.API;

using Evsano.API.Entities;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
	[ToolboxData("<{0}:FileUpload AccessibleHeaderText=\"\" Alignment=\"Left\" BackImageUrl=\"\" Runat=\"server\"></{0}:FileUpload>")]
	public class FileUpload : BaseSimpleControl
	{
		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			var variables = Provider.GetVariables().ToArray();

			foreach (var variable in variables)
			{
				RenderFileUpload(htmlWriter, variable);
			}
		}

		public void RenderFileUpload(HtmlTextWriter htmlWriter, IVariable variable)
		{
			var controlName = GetValidControlName(variable);
			// Stays 0 when the variable has no upload validator, and that 0 is what the client
			// receives as the limit.
			var maxFileSize = 0;
			var currentMention = GetFirstMention(variable);
			var currentValidator = Provider.GetFileUploadValidator(variable);

			if (currentValidator != null)
			{
				maxFileSize = currentValidator.GetMaxFileSize();
			}

			htmlWriter.AddAttribute("data-maxfilesize", maxFileSize.ToString());
			htmlWriter.AddAttribute("data-maxfilesizemessage", Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.InvalidFileSize));

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "inputFileContainer");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetTitle());
			htmlWriter.AddAttribute("data-clear-btn", "true");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "file");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
			htmlWriter.RenderEndTag();
			htmlWriter.RenderEndTag();

			// The existing file is shown only when the stored value is non-blank and the provider
			// reports no errors.
			if (currentMention != null &&
				!String.IsNullOrWhiteSpace(currentMention.Value) &&
				!Provider.HasErrors())
			{
				try
				{
					// Stored values are the JSON written by GetAnswerFromForm; one that fails to
					// deserialise is logged and no link or delete control is rendered, though the
					// input above is already written.
					var fileInfo = JsonConvert.DeserializeObject<Evsano.API.SurveyEngine.FileUploadInfo>(currentMention.Value);
					if (fileInfo != null)
					{
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "fileLink");
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, Provider.GetRespondentFileLink(variable, fileInfo.FileName));
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
						htmlWriter.Write(fileInfo.FileName);
						htmlWriter.RenderEndTag();
						htmlWriter.AddAttribute("data-role", "button");
						htmlWriter.AddAttribute("data-icon", "delete");
						htmlWriter.AddAttribute("data-iconpos", "notext");
						htmlWriter.AddAttribute("data-theme", "c");
						htmlWriter.AddAttribute("data-inline", "true");
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, "#");
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "clearFileButton");
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
						htmlWriter.Write(GetThemeText("FileUploadClear"));
						htmlWriter.RenderEndTag();

						// This hidden input carries the delete flag that GetAnswerFromForm reads
						// back under the same name.
						var deleteControlName = GetDeleteFileControlName(variable);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "deleteFile");
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, deleteControlName);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, deleteControlName);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
						htmlWriter.RenderEndTag();

						htmlWriter.RenderEndTag();
					}
				}
				catch (Exception ex)
				{
					Torrira.Diagnostic.Logger.Error(ex, "Unable to deserialize FileInfo");
				}
			}
		}

		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			// A null variable yields a null answer.
			Answer answer = null;
			if (variable != null)
			{
				var controlName = GetValidControlName(variable);
				var markedForDelete = this.HttpContextProvider.GetFormValue(GetDeleteFileControlName(variable));

				var fileUploadValidator = Provider.GetFileUploadValidator(variable);
				// A newly uploaded file takes priority: it is saved to the respondent's temp path
				// under the validator, and its info is serialised as the answer value even if the
				// delete flag is also set.
				var fileInfo = this.HttpContextProvider.SaveFormFile(controlName, Provider.GetRespondentTempFilePath(variable), fileUploadValidator);
				if (fileInfo != null)
				{
					answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, JsonConvert.SerializeObject(fileInfo));
				}
				else
				{
					// With no new file and a non-blank delete flag, the answer is emptied and the
					// stored temp file removed.
					if (!String.IsNullOrWhiteSpace(markedForDelete))
					{
						//Delete Existing file, and no new file was uploaded!
						answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);
						Provider.DeleteRespondentTempFile(variable);
					}
					else
					{
						// Otherwise the stored answer is kept, or an empty one is created when
						// none exists, so re-posting without touching the control preserves the
						// earlier upload.
						var currentAnswer = Provider.GetAnswer(variable);
						answer = currentAnswer ?? new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);
					}
				}
			}
			return answer;
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
		{
			// Simulation ignores the choice probabilities and answers with a fixed comment text.
			return this.CreateSimulatedAnswer(variable, "Comment generated by Simulation Engine", null);
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{this.ScriptsBaseDirectory}FileUpload.js";
		}

		/// <summary>
		/// A control name "Q1" gives "Q1_DELETE", used both when rendering the hidden input and
		/// when reading the form.
		/// </summary>
		private string GetDeleteFileControlName(IVariable variable)
		{
			string validControlName = GetValidControlName(variable);
			return $"{validControlName}_DELETE";
		}
	}
}
