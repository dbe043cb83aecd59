/*
 * Holds the core of the partial PanelFacade. The constructor stores the unit of work that the LINQ
 * queries across the class use, and the members here read panels and attribute definitions.
 * Lookups by id either throw ItemNotFoundException or return null or a default, depending on the
 * method, and name lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using Evsano.Model.Panel;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Panel
{
	public partial class PanelFacade : DataContextFacade
	{
		private IUnitOfWork UnitOfWork { get; set; }

		public PanelFacade(DataContext context, IUnitOfWork unitOfWork) : base(context)
		{
			UnitOfWork = unitOfWork;
		}

		public Model.Panel.Panel Get(int id)
		{
			Model.Panel.Panel panel = UnitOfWork.Panels.Where(p => p.Id == id).FirstOrDefault();
			if (panel == null)
			{
				throw new ItemNotFoundException(id, "Panel");
			}

			return panel;
		}

		public int GetPanelsCount()
		{
			// Without the Panel license feature the count is 0, and the database is not queried.
			if (!Context.License.HasFeature(Evsano.API.Enums.Client.FeatureType.Panel))
			{
				return 0;
			}

			return UnitOfWork.Panels.Count();
		}

		public PanelNameDTO GetPanelName(int panelId)
		{
			// Returns null when the panel does not exist, unlike Get, which throws.
			return UnitOfWork.Panels.Where(p => p.Id == panelId)
				.Select(p => new PanelNameDTO() { Id = p.Id, Name = p.Name })
				.FirstOrDefault();
		}

		public PanelDTO GetPanelByName(string name)
		{
			return UnitOfWork.Panels
				.Where(panel => panel.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				.Select(panel => new PanelDTO() { Id = panel.Id, Name = panel.Name })
				.FirstOrDefault();
		}

		public int? GetPanelId(string name)
		{
			// The projection is to int, so no match yields 0 rather than null.
			return UnitOfWork.Panels
				.Where(panel => panel.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				.Select(panel => panel.Id)
				.FirstOrDefault();
		}

		public string[] GetRequiredFields(int panelId)
		{
			List<string> fieldsList = new List<string>();

			var panel = UnitOfWork.Panels
				.Where(p => p.Id == panelId)
				.FirstOrDefault();

			if (panel == null)
			{
				// An unknown panel gives an empty array, not an exception.
				return fieldsList.ToArray();
			}

			// Each check tests one flag bit. For example, with FirstName and Email set the result
			// is ["FirstName", "Email"], always in the order of these checks.
			if ((((int)PanelRequiredFields.FirstName) & panel.RequiredFields) == (int)PanelRequiredFields.FirstName)
				fieldsList.Add(PanelRequiredFields.FirstName.ToString());

			if ((((int)PanelRequiredFields.LastName) & panel.RequiredFields) == (int)PanelRequiredFields.LastName)
				fieldsList.Add(PanelRequiredFields.LastName.ToString());

			if ((((int)PanelRequiredFields.Gender) & panel.RequiredFields) == (int)PanelRequiredFields.Gender)
				fieldsList.Add(PanelRequiredFields.Gender.ToString());

			if ((((int)PanelRequiredFields.Email) & panel.RequiredFields) == (int)PanelRequiredFields.Email)
				fieldsList.Add(PanelRequiredFields.Email.ToString());

			if ((((int)PanelRequiredFields.HomePhone) & panel.RequiredFields) == (int)PanelRequiredFields.HomePhone)
				fieldsList.Add(PanelRequiredFields.HomePhone.ToString());

			if ((((int)PanelRequiredFields.WorkPhone) & panel.RequiredFields) == (int)PanelRequiredFields.WorkPhone)
				fieldsList.Add(PanelRequiredFields.WorkPhone.ToString());

			if ((((int)PanelRequiredFields.CellPhone) & panel.RequiredFields) == (int)PanelRequiredFields.CellPhone)
				fieldsList.Add(PanelRequiredFields.CellPhone.ToString());

			if ((((int)PanelRequiredFields.Comment) & panel.RequiredFields) == (int)PanelRequiredFields.Comment)
				fieldsList.Add(PanelRequiredFields.Comment.ToString());

			if ((((int)PanelRequiredFields.DoNotEmail) & panel.RequiredFields) == (int)PanelRequiredFields.DoNotEmail)
				fieldsList.Add(PanelRequiredFields.DoNotEmail.ToString());

			return fieldsList.ToArray();
		}

		public IEnumerable<PanelDTO> GetPanelNameDTOs(int userId)
		{
			// Panels are loaded and ordered in the database, then filtered by view permission in
			// memory. The final Where is lazy, so permissions are checked again on each
			// enumeration.
			return UnitOfWork.Panels
							 .OrderBy(panel => panel.Name)
							 .Select(panel => new PanelDTO
							 {
								 Id = panel.Id,
								 Name = panel.Name,
								 RequiredFields = panel.RequiredFields
							 })
							 .ToArray()
							 .Where(x => Context.Security.HasPermission(Evsano.API.Enums.Security.PanelPermissions.View, x.Id, userId));
		}

		public AttributeDefinition[] GetPanelAttributes(int? panelId = null)
		{
			// A null panelId returns the definitions of all panels.
			return UnitOfWork.AttributeDefinitions
							 .Where(definition => !panelId.HasValue || definition.PanelId == panelId)
							 .ToArray();
		}

		public AttributeDefinition GetAttributeByName(int panelId, string attributeName)
		{
			// Loads all definitions of the panel, then matches the name ignoring case, returning
			// null when none matches.
			return GetPanelAttributes(panelId)
				.FirstOrDefault(x => x.Name.Equals(attributeName, StringComparison.OrdinalIgnoreCase));
		}

		public AttributeDefinition[] GetAttributes(int panelId)
		{
			// Same as GetPanelAttributes with a value, except that panelId is required here.
			return UnitOfWork.AttributeDefinitions
							 .Where(definition => definition.PanelId == panelId)
							 .ToArray();
		}
	}
}
