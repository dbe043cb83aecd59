/*
 * Renders a file-upload field for each variable the provider supplies, and turns the posted form
 * back into an answer. The rendered markup hides the real file input behind a styled label, and
 * carries the maximum size and the messages in data attributes, presumably for FileUpload.js, the
 * script this control lists. When a previous upload is stored in the first mention as
 * FileUploadInfo JSON, a download link and a hidden "_DELETE" input follow. On post, a newly saved
 * file takes precedence over a delete request, and a delete request takes precedence over keeping
 * the stored answer.
 */
using MelviVio.Web.Controls;
using Torrira.Diagnostic;
using MelviVio.Web.Controls;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.API.SurveySimulator;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
	public class FileUpload : BaseSimpleControl
	{
		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			foreach (IVariable variable in Provider.GetVariables())
			{
				RenderFileUpload(htmlWriter, variable);
			}
		}
		
		/// <summary>
		/// Writes one container div per variable, then, outside it, the link to the existing file
		/// and the delete input only when a stored value is present.
		/// </summary>
		public void RenderFileUpload(HtmlTextWriter htmlWriter, IVariable variable)
		{
			string validControlName = GetValidControlName(variable);
			int maxFileSize = 0;
			Mention mention = GetFirstMention(variable);
			// A stored value counts only if the first mention exists, its value is not blank and
			// the provider reports no errors, so after a failed post the clear button and file
			// link are hidden.
			bool hasValue = (mention != null) && !string.IsNullOrWhiteSpace(mention.Value) && !Provider.HasErrors();
			var fileUploadValidator = Provider.GetFileUploadValidator(variable);
			if (fileUploadValidator != null)
			{
				// Without a validator the size stays 0 and is still emitted as
				// data-maxfilesize="0".
				maxFileSize = fileUploadValidator.GetMaxFileSize();
			}
			// HtmlTextWriter queues these attributes and applies them to the next RenderBeginTag,
			// so each group of AddAttribute and AddStyleAttribute calls must come directly before
			// the tag it belongs to.
			htmlWriter.AddAttribute("data-maxfilesize", maxFileSize.ToString());
			htmlWriter.AddAttribute("data-maxfilesizemessage", Provider.GetDefaultErrorMessage(MessageCodeType.InvalidFileSize));
			htmlWriter.AddAttribute("data-nofilechosenmessage", Resources.Labels.NoFileChosen);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "inputFileContainer");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "file-input-area");
			htmlWriter.AddStyleAttribute("border", "1px solid #77767C");
			htmlWriter.AddStyleAttribute("border-radius", "2px");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "inline-block");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Height, "33px");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

			// The label targets the hidden input's id, so clicking the visible "choose file" area
			// opens the browser's file picker.
			htmlWriter.AddAttribute("for", validControlName);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);

			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "flex");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Padding, "3px 11px");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#D9D9D9");
			htmlWriter.AddStyleAttribute("border-radius", "3px");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Margin, "5px");
			htmlWriter.AddStyleAttribute("float", "left");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choose-file-area");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);

			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "flex");
			htmlWriter.AddStyleAttribute("line-height", "18px");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choose-file-text");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
			htmlWriter.Write(Resources.Labels.ChooseFile);
			// These three calls close the text span, the choose-file span and the label, in that
			// order.
			htmlWriter.RenderEndTag();
			htmlWriter.RenderEndTag();
			htmlWriter.RenderEndTag();

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "file-name-section");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "flex");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Height, "33px");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, "5px");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.PaddingRight, "20px");
			htmlWriter.AddStyleAttribute("line-height", "18px");
			htmlWriter.AddStyleAttribute("align-items", "center");
			htmlWriter.AddStyleAttribute("float", "left");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
			htmlWriter.Write(Resources.Labels.NoFileChosen);
			htmlWriter.RenderEndTag();
			htmlWriter.RenderEndTag();

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, validControlName);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, validControlName);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetTitle());
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "file");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "v-fileInput");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);

			htmlWriter.RenderEndTag();

			// The clear button is rendered in every case but is only displayed when a stored value
			// exists.
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, hasValue ? "inline-block" : "none");
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, GetThemeText("FileUploadClear"));
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "clearFileButton");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
			htmlWriter.RenderEndTag();

			htmlWriter.RenderEndTag();



			// Show link to delete file if any
			if (hasValue)
			{
				// Use answer already uploaded
				try
				{
					// The stored mention value is expected to be JSON for FileUploadInfo, and its
					// FileName is used both for the link target and, HTML-encoded, as the link
					// text.
					var fileInfo = JsonConvert.DeserializeObject<FileUploadInfo>(mention.Value);
					if (fileInfo != null)
					{
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "fileLink");
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, Provider.GetRespondentFileLink(variable, fileInfo.FileName));
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
						htmlWriter.WriteEncodedText(fileInfo.FileName);
						htmlWriter.RenderEndTag();

						// The hidden input is named after the control plus "_DELETE", which
						// GetAnswerFromForm reads to detect a delete request.
						string deleteControlName = GetDeleteFileControlName(variable);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "deleteFile");
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, deleteControlName);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, deleteControlName);
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
						htmlWriter.RenderEndTag();
					}
				}
				catch (Exception ex)
				{
					// A malformed stored value is logged and not rethrown, so the rest of the page
					// still renders, just without the link and delete input.
					Logger.Error(ex, "Unable to deserialize FileInfo");
				}
			}
		}

		/// <summary>
		/// Returns null for a null variable. Otherwise the upload is saved to the respondent's temp
		/// path first, so a new file wins even if the delete field was also posted. A non-blank
		/// delete value gives an empty answer and removes the temp file. Failing both, the
		/// provider's existing answer is kept, or an empty one is built.
		/// </summary>
		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			Answer result = null;

			if (variable != null)
			{
				string controlName = GetValidControlName(variable);
				string deletedFile = HttpContextProvider.GetFormValue(GetDeleteFileControlName(variable));

				var fileUploadValidator = Provider.GetFileUploadValidator(variable);
				// Save uploaded file to temp folder
				FileUploadInfo fileInfo = HttpContextProvider.SaveFormFile(controlName, Provider.GetRespondentTempFilePath(variable), fileUploadValidator);

				// New file uploaded in the form
				if (fileInfo != null)
				{
					// Build answer
					result = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, JsonConvert.SerializeObject(fileInfo));

				}
				else if (!string.IsNullOrWhiteSpace(deletedFile))
				{
					// The answer is built before the temp file is deleted, so it does not depend
					// on the file still existing.
					result = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
					Provider.DeleteRespondentTempFile(variable);
				}
				else
				{
					// When nothing was uploaded and nothing was deleted, the previously stored
					// answer is reused so that a re-post does not lose the file.
					result = Provider.GetAnswer(variable) ?? new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
				}
			}

			return result;
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			// Simulation does not upload anything; it records an empty string value.
			return CreateSimulatedAnswer(variable, string.Empty);
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{ScriptsBaseDirectory}FileUpload.js";
		}

		#region Private Methods

		/// <summary>
		/// For a valid control name "Q5", this gives "Q5_DELETE".
		/// </summary>
		private string GetDeleteFileControlName(IVariable variable)
		{
			string validControlName = GetValidControlName(variable);

			return string.Format("{0}_DELETE", validControlName);
		}
		#endregion Private Methods
	}
}
