/*
 * Exposes panel attribute definitions: lookups pass straight through to the repository, while
 * create and update first normalise and check the name. Both write paths run ValidateAttributeName
 * and then the repository's per-panel uniqueness check before anything is stored. The CSV import
 * reuses CreateAttribute row by row, so imported names get the same checks. FilterPIIs uses the
 * panel's attribute definitions to mask personal values on panelist attribute objects in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Framework.Utilities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
	public class PanelAttributeService : IPanelAttributeService
	{
		private IPanelAttributeRepository panelAttributeRepository;
		private ISecurityFacade securityFacade;
		private ILicenseFacade licenseFacade;
		private TaskFacade taskFacade;

		public PanelAttributeService(
			IPanelAttributeRepository repository,
			ISecurityFacade securityFacade,
			ILicenseFacade licenseFacade,
			TaskFacade taskFacade)
		{
			this.panelAttributeRepository = repository;
			this.licenseFacade = licenseFacade;
			this.taskFacade = taskFacade;
			this.securityFacade = securityFacade;
		}

		public DataTableResultDTO GetPanelAttributes(int panelId, DataTableParamsDTO tableParams, bool includeSystemAttributes = false)
		{
			return panelAttributeRepository.GetPanelAttributes(panelId, tableParams, includeSystemAttributes);
		}

		public PanelAttributeDTO[] GetPanelAttributes(int? panelId = null)
		{
			return panelAttributeRepository.GetPanelAttributes(panelId, false);
		}

		public PanelAttributeDTO[] GetPanelAttributes(int pageStart, int pageLength, int? panelId = null)
		{
			return panelAttributeRepository.GetPanelAttributes(pageStart, pageLength, panelId);
		}

		/// <summary>
		/// Unlike GetAttributeByName, a missing attribute is turned into ItemNotFoundException here
		/// rather than returned as null.
		/// </summary>
		public PanelAttributeDTO GetAttribute(int id)
		{
			var item = panelAttributeRepository.GetAttribute(id);
			if (item == null)
			{
				throw new ItemNotFoundException(id, "AttributeDefinition");
			}
			return item;
		}

		public PanelAttributeDTO GetAttributeByName(int panelId, string attributeName)
		{
			return panelAttributeRepository.GetAttributeByName(panelId, attributeName);
		}

		/// <summary>
		/// Returns the normalised name that callers must store: it is trimmed and inner spaces
		/// become underscores, so " first name " is returned as "first_name".
		/// </summary>
		private string ValidateAttributeName(string name)
		{
			name = name.Trim().Replace(' ', '_');

			if (name.Length == 0)
			{
				throw new DuplicatedNameException();
			}

			var parsingKeywords = new string[]
			{
				"ABS", "AND", "CAN", "CIN", "CMN", "CMP", "CMR", "CMX", "COR", "CSM", "DAY", "EXP", "IF", "IND", "JUL",
				"LN", "LOG", "MAX", "MEQ", "MIN", "MLB", "MNB", "MOD", "MON", "MOV", "MST", "MVC", "NBC", "NBL", "NBR",
				"OR", "PRJ", "QTA", "QTC", "QTF", "RAN", "RNB", "RNG", "RNK", "RXY", "SGN", "SM2", "SMR", "SOM", "SQR",
				"STR", "TRC", "V01", "WKD", "YEA", "X"
			};

			var systemFields = new string[]
			{
				"FIRSTNAME", "LASTNAME", "USERNAME", "GENDER", "DATEOFBIRTH", "PANELISTGROUPS"
			};

			var keywords = parsingKeywords.Union(systemFields);

			// Underscores are allowed at any position. Any other first character must be a letter,
			// and later characters must be letters or digits. So "2nd" fails, "_2" passes because
			// the digit is not at index 0, and "a-b" fails on the hyphen.
			if (name.Where((ch, i) => ch != '_' && (i == 0 && !char.IsLetter(ch) || !char.IsLetterOrDigit(ch))).Any())
			{
				throw new InvalidAttributeNameSyntaxException();
			}

			// The comparison ignores case and runs on the normalised name, so "max" and "Gender"
			// are rejected. "first name" becomes "first_name", which matches no entry and is
			// accepted.
			if (keywords.Any(keyword => string.Equals(keyword, name, StringComparison.InvariantCultureIgnoreCase)))
			{
				throw new InvalidAttributeNameKeywordException();
			}

			return name;
		}

		public PanelAttributeDTO[] GetAttributes(int panelId, bool includeSystemAttributes = false)
		{
			return panelAttributeRepository.GetPanelAttributes(panelId, includeSystemAttributes);
		}

		public void UpdateAttribute(int panelId, int attributeId, string name, AttributeType type, bool allowMerge, bool isAnonymizable, bool isRequired, bool enableAutoUpdate, string picklistItems, int userId)
		{
			name = ValidateAttributeName(name);
			// Passes the attribute's own id so the check can tell the attribute being edited apart
			// from another one with the same name.
			panelAttributeRepository.ValidateAttributeNameUnicity(panelId, name, attributeId);

			// A user without permission to read personal data cannot mark an attribute as
			// anonymizable; the flag is forced to false whatever the caller sent.
			if (!securityFacade.CanReadPII(userId))
			{
				isAnonymizable = false;
			}

			panelAttributeRepository.UpdateAttribute(panelId, attributeId, name, type, allowMerge, isAnonymizable, isRequired, enableAutoUpdate, picklistItems);
		}

		public int CreateAttribute(int panelId, string name, AttributeType type, bool allowMerge, bool isAnonymizable, bool isRequired, bool enableAutoUpdate, string picklistItems, int userId)
		{
			name = ValidateAttributeName(name);

			// Uses 0 as the attribute id here, where UpdateAttribute passes the id of the
			// attribute being edited.
			panelAttributeRepository.ValidateAttributeNameUnicity(panelId, name, 0);

			return panelAttributeRepository.CreateAttribute(panelId, name, type, allowMerge, isAnonymizable, isRequired, enableAutoUpdate, picklistItems);
		}

		public void DeleteAttributes(int panelId, int[] ids)
		{
			panelAttributeRepository.DeleteAttributes(panelId, ids);
		}

		public PanelImportResult ImportPanelAttributes(int panelId, int userId, System.IO.Stream file, char separator)
		{
			IList<string> errors = new List<string>();

			// Rows are mapped by the Name and Type headers, and the parser's problems start off
			// the error list that failed rows are appended to.
			var attributes = CsvHelper.ParseCSV<PanelAttributeDTO>(new System.IO.StreamReader(file), separator, new string[] { "Name", "Type" }, out errors);
			int count = 0;

			foreach (var attribute in attributes)
			{
				try
				{
					CreateAttribute(panelId, attribute.Name, attribute.Type, attribute.ImportMergeAllowed, attribute.IsAnonymizable, attribute.IsRequired, attribute.EnableAutoUpdate, attribute.PickListFields, userId);
					count++;
				}
				catch (ApplicationException ex)
				{
					errors.Add(ex.Message);
				}
			}

			return new PanelImportResult { Errors = errors, ImportedCount = count };
		}

		public IEnumerable<PanelistAttributeDTO> FilterPIIs(int panelId, IEnumerable<PanelistAttributeDTO> attributes)
		{
			// The personal-data set is the names of this panel's anonymizable attributes. Matching
			// with Contains is exact, so a differently cased name is not masked.
			var piis = GetPanelAttributes(panelId).Where(attribute => attribute.IsAnonymizable).Select(attribute => attribute.Name);
			foreach (var att in attributes)
			{
				if (piis.Contains(att.Name))
				{
					// Changes the passed objects themselves; the method returns the same sequence
					// it was given rather than copies.
					att.ReplacePersonalDataWithPlaceholder();
				}
			}

			return attributes;
		}
	}
}
