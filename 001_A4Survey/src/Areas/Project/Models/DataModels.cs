/*
 * View models and filter objects for the project data pages: open-end coding, respondent browsing,
 * respondent detail tabs, sample sorting, case listings, find-and-recode and data views.
 * Controller actions fill them with the project id, permission flags and JavaScript option lists,
 * then hand them to views. FilterBrowseDataModel is the only type here with logic. Its constructor
 * sets wide defaults, and Convert maps its flags and strings onto a CaseFilterDTO that the data
 * services take as a query filter.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web;

using Evsano.API;
using Evsano.API.MultiMode.DTO;
using Resources;
using Evsano.API.DTO;
using A4Survey.Filters;
using Evsano.API.Projects.DTO;
using Evsano.API.Projects;
using Resources;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.Data;
using System.Web.Mvc;

#endregion

namespace A4Survey.Areas.Project.Models
{
	public class ResponsesModel
	{
		public int ProjectId { get; set; }
		public string RespondentId { get; set; }
	}

	public class OpenEndCodingModel
	{
		/// <summary>
		/// CanDelete starts true while every other permission flag starts false; the OpenEndCoding
		/// action overwrites all of them from permission checks anyway.
		/// </summary>
		public OpenEndCodingModel()
		{
			CanDelete = true;
		}

		public int ProjectId { get; set; }
		public bool ContainsOpenEndQuestion { get; set; }
		public bool CanCreate { get; set; }
		public bool CanModify { get; set; }
		public bool CanDelete { get; set; }
		public bool CanFindAndReplace { get; set; }
		public bool CanImport { get; set; }
		public bool CanExport { get; set; }

		public string LanguageOptions { get; set; }
	}

	public class FilterBrowseDataModel
	{
		public int ProjectId { get; set; }

		public DateTime? DateStart { get; set; }

		public DateTime? DateEnd { get; set; }

		public string Location { get; set; }

		public bool IsActive { get; set; }

		public bool IsInactive { get; set; }

		public bool IsLocked { get; set; }

		public bool IsUnlocked { get; set; }

		public bool IsBlocked { get; set; }

		public bool IsWaiting { get; set; }

		public bool IsInactiveDaysBefore { get; set; }

		public int InactiveDaysBefore { get; set; }

		public string Equation { get; set; }

		public bool NonDNC { get; set; }

		public string Filter { get; set; }

		public string LastVariablesFiltered { get; set; }

		/// <summary>
		/// The defaults show every case state, and the date range runs 100 years either side of
		/// now, so a new filter excludes nothing by state or date. resetLocked=true is the one way
		/// to start with locked cases hidden.
		/// </summary>
		public FilterBrowseDataModel(bool includeRespondFilter = false, bool resetLocked = false)
		{
			IsActive = true;
			IsInactive = true;
			IsLocked = !resetLocked;
			IsUnlocked = true;
			IsBlocked = true;
			IsWaiting = true;
			DateStart = DateTime.UtcNow.AddYears(-100);
			DateEnd = DateTime.UtcNow.AddYears(100);
			NonDNC = true;
			// ResponseSection is set only when asked; otherwise it keeps the enum's default value.
			if (includeRespondFilter)
			{
				ResponseSection = CaseEnumeration.AnyCase;
			}
		}

		public CaseEnumeration ResponseSection { get; set; }

		/// <summary>
		/// Location is matched case-insensitively by substring: "ServerSide" gives Server, "Client"
		/// gives Local, and anything else or empty gives None. Filter must match "pre", "sample",
		/// "post" or "all" exactly and case-sensitively, so "Pre" gives None. Null dates fall back
		/// to the application min/max dates. IsBlocked feeds both DisplayFromWeb and ShowBlocked,
		/// and IsWaiting feeds both waiting flags. LastVariablesFiltered "a,b" becomes ["a","b"],
		/// and a blank value becomes an empty array.
		/// </summary>
		public CaseFilterDTO Convert()
		{
			return new CaseFilterDTO
			{
				DisplayActive = IsActive,
				DisplayInactive = IsInactive,
				DisplayWaiting = IsWaiting,
				DisplayLocked = IsLocked,
				DisplayUnlocked = IsUnlocked,
				DisplayFromWeb = IsBlocked,
				RespondentCase = ResponseSection,
				StartDate = DateStart ?? ApplicationSqlMin.ApplicationMinDate,
				EndDate = DateEnd ?? ApplicationSqlMax.ApplicationMaxDate,
				LocationValue = !string.IsNullOrEmpty(Location) ? (Location.ToLower().Contains("server") ? CaseLocations.Server : (Location.ToLower().Contains("client") ? CaseLocations.Local : CaseLocations.None)) : CaseLocations.None,
				SampleSet = !string.IsNullOrEmpty(Filter) ? (Filter.Equals("pre") ? SampleSets.PreList : (Filter.Equals("sample") ? SampleSets.Sample : Filter.Equals("post") ? SampleSets.PostList : (Filter.Equals("all") ? SampleSets.All : SampleSets.None))) : SampleSets.None,
				Equation = Equation,
				DisplayOnlyNonDNC = NonDNC,
				ShowBlocked = IsBlocked,
				ShowWaiting = IsWaiting,
				ShowInactiveBefore = IsInactiveDaysBefore,
				NbOfDaysSinceLastMoved = InactiveDaysBefore,
				LastVariablesFiltered = !string.IsNullOrWhiteSpace(LastVariablesFiltered) ? LastVariablesFiltered.Split(',') : new string[0],
			};
		}
	}

	public class BrowseModel
	{
		public int ProjectId { get; set; }

		public int StratumId { get; set; }

		public string Criterion { get; set; }

		public bool CanModify { get; set; }

		public bool CanUseDataProcessing { get; set; }

		public bool CanFindAndReplace { get; set; }

		public bool HasA4S { get; set; }

		public bool HasA4SActive { get; set; }

		public bool HasCAPI { get; set; }

		public bool HasCATI { get; set; }
		public bool IsInterviewerActive { get; set; }
		public string LocationOptions { get; set; }
	}

	/// <summary>
	/// The Respondent action casts the tab to int for RespondentViewModel.CurrentTab, so member
	/// order fixes the numbers the view sees: Summary is 0 and Files is 4.
	/// </summary>
	public enum RespondentTab
	{
		Summary,
		History,
		NotesRecordings,
		Logs,
		Files
	}


	public class RespondentViewModel
	{
		public int ProjectId { get; set; }

		public string RespondentId { get; set; }

		public int RowIndex { get; set; }

		public int CurrentTab { get; set; }

		public string Result { get; set; }

		public string CallbackDate { get; set; }

		public bool Blocked { get; set; }

		public bool Online { get; set; }

		public bool Locked { get; set; }

		public string Location { get; set; }

		public string Interviewers { get; set; }
	}

	public class SortSampleModel
	{
		public int ProjectId { get; set; }

		public BrowseSortEnum BrowseSortEnumValue { get; set; }

		public string BrowseSortQuestion { get; set; }

		public bool BrowseSortOrderAsc { get; set; }
	}

	public class CaseListingsModel
	{
		public int ProjectId { get; set; }

		public List<SelectListItem> CaseListings { get; set; }

		public List<string> CaseListingSelected { get; set; }

		public int CaseListingFormat { get; set; }

		public int NumberOfCases { get; set; }
	}

	public class FindRecodeModel
	{
		public bool ApplyToSelection { get; set; }

		public int CaseResultFilter { get; set; }

		public int SearchInType { get; set; }

		public int ProjectId { get; set; }

		public bool IsOpenEnd { get; set; }
	}

	public class DataViewsModel
	{
		public int ProjectId { get; set; }
		public int DataViewId { get; set; }
	}
}
