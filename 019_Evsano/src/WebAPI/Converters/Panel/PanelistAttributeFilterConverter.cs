/*
 * Turns a web API panelist attribute filter into the panel layer's filter definition.
 * ConvertPanelistAttributeFilter numbers each condition from 1 and hands it to
 * ConvertFilterCondition, which rewrites the attribute name and value. Built-in attributes keep
 * their name, except Active, which becomes Status with a numeric value; Gender gets its stored
 * value. Any other name is looked up on the panel and replaced by that attribute's id. The client
 * id given at construction and the panel id are set on the resulting definition.
 */
using Evsano.API.Panel;
using Evsano.API.WebAPI.Definition.Panel;
using System;
using System.Collections.Generic;
using System.Linq;
using PFD = Evsano.API.Panel.PanelistFilterDefinition;

namespace Evsano.WebAPI.Converters.Panel
{
	public class PanelistAttributeFilterConverter
	{
		/// <summary>
		/// Names matched case-insensitively as built-in panelist fields; any name not listed here
		/// is treated as a custom panel attribute and needs a lookup.
		/// </summary>
		private static readonly string[] systemAttributes = { "Email", "Username", "FirstName", "LastName", "DateOfBirth", "Gender", "Language", "Active", "Phone", "CreatedOn", "ConfirmedOn" };
		private readonly Torrira.A4Panel.Services.PanelServicesFacade panelService;
		private readonly int clientId;

		public PanelistAttributeFilterConverter(Torrira.A4Panel.Services.PanelServicesFacade panelService, int clientId)
		{
			this.panelService = panelService;
			this.clientId = clientId;
		}

		/// <summary>
		/// The index is copied unchanged into the result and the operator is passed through as
		/// given; only attribute and value are rewritten.
		/// </summary>
		public PanelistFilterDefinition.PanelistAttributeFilterCondition ConvertFilterCondition(int panelId, int index, PanelistAttributeFilterCondition condition)
		{
			string attribute = condition.Name;
			string value = condition.Value;

			if (systemAttributes.Contains(attribute, StringComparer.InvariantCultureIgnoreCase))
			{
				if (attribute.Equals("Active", StringComparison.InvariantCultureIgnoreCase))
				{
					attribute = "Status";
					// A null value skips the mapping, and text other than true/yes/1 or false/no/0
					// is left as given, so "maybe" stays "maybe".
					if (value.IsNotNull())
					{
						// Acuity 4's A/D filter uses Status so we have to convert
						if (value.Equals("true", StringComparison.InvariantCultureIgnoreCase) || value.Equals("yes", StringComparison.InvariantCultureIgnoreCase) || value.Equals("1", StringComparison.InvariantCultureIgnoreCase))
						{
							value = "0"; // Active
						}
						else if (value.Equals("false", StringComparison.InvariantCultureIgnoreCase) || value.Equals("no", StringComparison.InvariantCultureIgnoreCase) || value.Equals("0", StringComparison.InvariantCultureIgnoreCase))
						{
							value = "6";
						}
					}
				}
				else
				{
					// Gender is stored as an integer value, so we need to convert here.
					if (value.IsNotNull() && attribute.Equals("Gender", StringComparison.InvariantCultureIgnoreCase))
					{
						// This TryParse overload is case-sensitive and also accepts numeric text;
						// if parsing fails, the raw text is kept.
						if (Enum.TryParse<Gender>(value, out var gender))
						{
							value = gender.ToValueString();
						}
					}
				}
			}
			else
			{
				// Custom attributes are resolved per panel, so the same name can map to a
				// different id on another panel; an unknown name aborts the whole filter
				// conversion.
				PanelAttributeDTO panelAttribute = panelService.PanelAttribute.GetAttributeByName(panelId, attribute);
				if (panelAttribute.IsNull())
					throw new ArgumentException($"Attribute {attribute} does not exist for panel {panelId}");
				// Custom attributes are referred to by their numeric id as text, not by name.
				attribute = panelAttribute.Id.ToString();
			}


			var filter = new PFD.PanelistAttributeFilterCondition
			{
				Index = index,
				Attribute = attribute,
				Operator = condition.Operator,
				Value = value
			};

			return filter;
		}

		public PanelistFilterDefinition ConvertPanelistAttributeFilter(int panelId, API.WebAPI.Definition.Panel.PanelistAttributeFilter filter)
		{
			// An empty condition list is rejected before any attribute lookup is made.
			if (!filter.Conditions.Any())
			{
				throw new ArgumentException("Filter must have at least 1 condition.");
			}

			var conditions = new List<PFD.PanelistAttributeFilterCondition>(filter.Conditions.Count);
			// Numbering starts at 1, so three conditions get indexes 1, 2 and 3 in list order.
			int index = 1;
			foreach (var condition in filter.Conditions)
			{
				conditions.Add(ConvertFilterCondition(panelId, index++, condition));
			}

			API.Enums.ConditionType conditionType = filter.ConditionType;
			// The custom expression is kept only for the Custom condition type; for any other type
			// it becomes an empty string, so text sent with it is dropped.
			string customCondition = conditionType.Equals(API.Enums.ConditionType.Custom) ? filter.CustomCondition : string.Empty;

			var filterDef = new PFD.PanelistAttributeFilter
			{
				ConditionType = conditionType,
				CustomCondition = customCondition,
				Conditions = conditions
			};

			var result = new PFD(clientId, panelId, filterDef);
			return result;
		}
	}
}
