/*
 * View model for a folder, filled either by model binding through the empty constructor or from a
 * FolderDTO. The DTO constructor copies ids, name, status and authors. It also converts creation
 * and change times from UTC into the session's time zone.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using A4Survey.StateManagement;
using A4Survey.ValidationAttributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Models.MultiMode
{
	public class FolderModel
	{

		public FolderModel()
		{
		}

		public FolderModel(FolderDTO folder)
		{
			Id = folder.Id;
			ParentId = folder.ParentId;
			Name = folder.Name;
			Status = folder.StatusEnum;
			CreatedBy = folder.CreatedBy;
			ModifiedBy = folder.ModifiedBy;

			// A missing date stays null; a present date needs Context.Current.Session to be
			// available.
			if (folder.CreatedOn.HasValue)
			{
				CreatedOn = TimeZoneInfo.ConvertTimeFromUtc(folder.CreatedOn.Value, Context.Current.Session.TimeZone);
			}

			if (folder.ModifiedOn.HasValue)
			{
				ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(folder.ModifiedOn.Value, Context.Current.Session.TimeZone);
			}
		}

		public int Id { get; set; }

		public int ParentId { get; set; }

		[Required]
		[DirectoryServerName]
		public string Name { get; set; }

		public SurveyStatus Status { get; set; }
		public string StatusName
		{
			get
			{
				// The key is "SurveyStatus" followed by the enum member name, and an unknown key
				// gives null.
				return Resources.Types.ResourceManager.GetString("SurveyStatus" + Status);
			}
		}

		public string CreatedBy { get; set; }

		public DateTime? CreatedOn { get; set; }

		public string ModifiedBy { get; set; }

		public DateTime? ModifiedOn { get; set; }

		public bool CanBeModified { get; set; }

		public FolderTypes FolderType { get; set; }
	}
}
