/*
 * Builds WorkStation objects by joining each row of a workstation table with directory-server data
 * for the same ID. The output is lazy, and each row costs two directory lookups: one for the
 * workstation and one for its parent folder.
 */
using CommandCenter.API.Definition.WorkStations;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters
{
	public class WorkstationsConverter
	{
		public static IEnumerable<WorkStation> Convert(DataTable dt, DirectoryServer.DirectoryServerClient directoryServerClient)
		{
			return dt.Rows.Cast<DataRow>().Select(row =>
			{
				// The ID column must hold uint values, or Field<uint> throws InvalidCastException.
				var workstation = directoryServerClient.GetWorkStation(row.Field<uint>("ID"));
				return new
				{
					row = row,
					workstation = workstation
				};
			}).Select(a =>
			{
				// Name and Status come from the row; computer, station, Pronto and folder details
				// come from the directory record, and the folder name needs a second lookup on
				// ParentID.
				return new WorkStation()
				{
					Id = (int)a.row.Field<uint>("ID"),
					Name = a.row.Field<string>("Name"),
					Status = a.row.Field<int>("Status"),
					ComputerName = a.workstation.ComputerName,
					StationNo = a.workstation.StationNo,
					ProntoId = a.workstation.ProntoId,
					ProntoName = ModulesHelper.GetProntoName(a.workstation.ProntoId),
					FolderId = (int)a.workstation.ParentID,
					FolderName = directoryServerClient.GetItem(a.workstation.ParentID).Name
				};
			});
		}

	}
}
