/*
 * Renders a lookup-table question as hidden inputs plus an empty table shell, presumably filled in
 * by the DataTables scripts it lists. One hidden input per variable holds its current values as a
 * JSON array and is tagged with its column name. The column definitions, sort, page size and an
 * optional SQL filter built from the skip-logic setting travel in data attributes. On post, each
 * JSON array is split back into separate mentions.
 */
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Logic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveySimulator;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.Security.AntiXss;
using System.Web.UI;
using MelviVio.Web.Controls;

namespace MelviVio.Web.Controls.Standard
{
	public class LookupTable : BaseSimpleControl
	{
		public override string Render()
		{
			return base.Render();
		}

		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			// Nothing is rendered unless the "LookupTable" setting holds an id.
			int? lookupId = Provider.GetSetting<int?>("LookupTable");

			if (lookupId.HasValue)
			{
				var columns = new List<LookupTableDataTableRow>();

				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "lookup-variables");
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

				foreach (IVariable variable in Provider.GetVariables())
				{
					string columnName = variable.GetSetting<string>("ColumnName");
					string width = variable.GetSetting<string>("Width");
					if (!string.IsNullOrEmpty(width))
					{
						// A width setting of "120" becomes "120px". An empty or missing width is
						// left unchanged.
						width += "px";
					}
					// The "InternalId" column is flagged as the key, both here and with data-keys
					// on its hidden input.
					columns.Add(new LookupTableDataTableRow { Key = columnName == "InternalId", Data = columnName, Title = Provider.GetVariableTranslatableSetting(variable, "Text"), Visible = variable.GetSetting<bool>("Visible"), Searchable = variable.GetSetting<bool>("Searchable"), Width = width });

					string validControlName = GetValidControlName(variable);

					var answer = GetAnswerForRender(variable);
					// Non-null mention values are serialized as a JSON array, for example
					// ["3","7"], or [] when there is no answer.
					var value = JsonConvert.SerializeObject(answer != null ? answer.Mentions.Where(a => a.Value != null).Select(a => a.Value.Value) : Enumerable.Empty<string>());

					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, validControlName);
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, validControlName);
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, value);
					htmlWriter.AddAttribute("data-column", columnName);
					if (columnName == "InternalId")
					{
						htmlWriter.AddAttribute("data-keys", "true");
					}
					htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
					htmlWriter.RenderEndTag();
				}
				htmlWriter.RenderEndTag();

				string minRequired = Provider.GetSetting<string>("MinRequiredAnswers");
				string maxAllowed = Provider.GetSetting<string>("MaxAllowedAnswers");
				var filter = string.Empty;

				var lookupTableName = Provider.GetSetting<string>("Name");
				// The filter is generated only when both the Filter and Name settings are
				// non-empty. The filter JSON is read as skip logic and turned into a SQL
				// condition, which is HTML-encoded into data-filter.
				if (!string.IsNullOrEmpty(Provider.GetSetting<string>("Filter")) && !string.IsNullOrEmpty(lookupTableName))
				{
					var skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(Provider.GetSetting<string>("Filter"), new JsonSkipLogicConverter());

					var whereSqlGenerator = new LookupTableSqlFilter(Provider.GetVariables(), lookupTableName, skipLogic, 1);
					filter = whereSqlGenerator.GenerateSql();
				}

				bool columnFilters = Provider.GetSetting<bool?>("ColumnFilters") ?? false;

				// The search template joins one clause per searchable column with " OR ". For
				// columns A and B this gives "[A] Like '%{0}%'  OR [B] Like '%{0}%' ". The {0}
				// stays literal because it sits inside an argument, not in the format string.
				string divHtml = string.Format("<div class='question-table h-questionTable' data-tableId='{0}' {1} {2} data-sortColumn='{3}' data-sortDirection='{4}' data-pageSize='{5}' data-advanced-filters='{6}' data-filter='{7}' data-columns='{8}' data-searchColumns='{9}'>"
					, lookupId
					, string.IsNullOrEmpty(minRequired) ? string.Empty : "data-minRequired=" + minRequired
					, string.IsNullOrEmpty(maxAllowed) ? string.Empty : "data-maxAllowed=" + maxAllowed
					, Provider.GetSetting<string>("SortColumn")
					, Provider.GetSetting<string>("SortDirection")
					, Provider.GetSetting<string>("PageSize"),
					columnFilters.ToString().ToLowerInvariant(),
					AntiXssEncoder.HtmlEncode(filter, false),
					JsonConvert.SerializeObject(columns.ToArray()),
					AntiXssEncoder.HtmlEncode(string.Join(" OR ", (from x in columns where x.Searchable == true select "[" + x.Data + "] Like '%{0}%' ")), false));

				htmlWriter.Write(divHtml);

				string isMobile = Provider.GetSetting<bool>("EnableMobileRendering") ? "class='ui-responsive ui-table-reflow'" : string.Empty;

				// The shell has a leading empty cell, one cell per column and a trailing
				// advanced-filter cell, in both the header row and the single body row.
				var tableHtml = new StringBuilder($"<table {isMobile} data-role='table' data-mode='reflow'><thead><tr class='header-row'><th></th>");
				tableHtml.Append(string.Join("", columns.Select(x => $"<th>{x.Title}</th>")));
				tableHtml.Append("<th class='advanced-filter'></th></tr></thead><tbody><tr><td></td>");
				tableHtml.Append(string.Join("", columns.Select(x => "<td></td>")));
				tableHtml.Append("<td class='advanced-filter'></td></tr></tbody></table>");

				htmlWriter.Write(tableHtml);
				htmlWriter.Write("</div>");
			}
		}

		/// <summary>
		/// Reverses the render encoding. A posted mention '["3","7"]' is replaced by two mentions,
		/// "3" and "7". Null or empty answers are returned unchanged.
		/// </summary>
		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			var answer = base.GetAnswerFromForm(variable);

			if (answer != null && !answer.IsEmpty)
			{
				var serializedMention = answer.Mentions.Where(a => a.Value != null).Select(a => a.Value.Value).ToArray();
				answer.ClearMentions();

				foreach (var deserializedMention in serializedMention.SelectMany(v => JsonConvert.DeserializeObject<IEnumerable<string>>(v)))
				{
					answer.AddMention(deserializedMention);
				}
			}

			return answer;
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			return new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, "Comment generated by Simulation Engine");
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"jquery.dataTables.js";
			yield return $"a4.datatables.js";
			yield return $"{ScriptsBaseDirectory}LookupTable.js";
		}

		private class LookupTableDataTableRow
		{
			public string Data { get; set; }

			public string Title { get; set; }

			public bool Visible { get; set; }

			public bool Searchable { get; set; }

			public bool Key { get; set; }

			public string Width { get; set; }
		}
	}
}
