/*
 * Reads quota strata from DataTable rows into Stratum objects and maps a Stratum to its
 * StratumDTO. The table overload feeds each row to the row overload, and the DTO overload works on
 * the result.
 */
using CommandCenter.API.Definition.Quotas;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Data;

namespace CommandCenter.WebAPI.Converters
{
	public class StrataConverter
	{
		/// <summary>
		/// The result is lazy, so each row is converted only as it is enumerated.
		/// </summary>
		public static IEnumerable<Stratum> Convert(DataTable dt)
		{
			return dt.Rows.Cast<DataRow>()
				.Select(row => Convert(row));

		}

		public static Stratum Convert(DataRow row)
		{
			// Checking for the column lets the same converter serve tables with or without
			// ProjectName.
			bool isProjectNameProvided = row.Table.Columns.Contains("ProjectName");

			// Convert.ToInt32 and Math.Round both round to even: a QtQuota of 2.5 gives 2, and 3.5
			// gives 4. The optional period fields test for DBNull first and return null.
			// Non-nullable Field<int> reads such as QtGroup and ValidityPeriod throw on DBNull.
			Stratum stratum = new Stratum
			{
				ProjectId = row.SafeRead<int>("projectId"),
				ProjectName = isProjectNameProvided ? row.Field<string>("ProjectName") : null,
				Id = row.Field<int>("QtQuotaId"),
				Position = row.Field<int>("QtStratum"),
				Criterion = row.Field<string>("QtCriterion"),
				Label = row.Field<string>("QtLabel"),
				Quota = System.Convert.ToInt32(row.SafeRead<double>("QtQuota")),
				Status = (QuotaStatus)row.Field<int>("QtStatus"),
				LastUpdate = row.SafeRead<DateTime?>("QtLastUpdate"),
				Schedule = row.Field<string>("QtSchedule"),
				Group = row.Field<int>("QtGroup"),
				Weight = (long)Math.Round(row.SafeRead<double>("QtWeight")),
				SmoothWeight = row.SafeRead<double?>("QtSmoothedWeight"),
				Unused = (long)Math.Round(row.SafeRead<double>("QtUnused")),
				Online = row.SafeRead<int>("QtOnline"),
				Frequence = System.Convert.ToInt32(row.SafeRead<double>("QtFrequence")),
				ToDo = System.Convert.ToInt32(row.SafeRead<double>("QtToDo")),
				Percentage = row.SafeRead<double>("QtQuotaPercentage"),
				ModifiedBy = row.SafeRead<int>("modifiedBy"),
				ModifiedDate = row.SafeRead<DateTime>("modified"),
				RoleId = row.SafeRead<int>("RoleId"),
				RoleName = row.SafeRead<string>("RoleName"),
				IncrementQuestion = row.Field<string>("IncrementQuestion"),
				ValidityPeriod = row.Field<int>("ValidityPeriod"),
				SurveyStartingMonth = row["SurveyStartingMonth"] == DBNull.Value ? null : row.SafeRead<int?>("SurveyStartingMonth"),
				BreakdownTimeInterval = row.Field<int>("BreakdownTimeInterval"),
				SampleLoadDayOfWeek = row["SampleLoadDayOfWeek"] == DBNull.Value ? null : row.SafeRead<int?>("SampleLoadDayOfWeek"),
				QuotaBuffer = row["QuotaBuffer"] == DBNull.Value ? null : row.SafeRead<int?>("QuotaBuffer"),
				QuotaPeriod = row["QuotaForThePeriod"] == DBNull.Value ? null : row.SafeRead<int?>("QuotaForThePeriod"),
				FrequencyPeriod = row["FrequencyForThePeriod"] == DBNull.Value ? null : row.SafeRead<int?>("FrequencyForThePeriod"),
				ToDoPeriod = System.Convert.ToInt32(row.SafeRead<int>("QtToDoPeriod")),
				PercentagePeriod = row.SafeRead<double>("QtPercPeriod"),
				DefaultStatus = row["DefaultStatus"] == DBNull.Value ? null : row.SafeRead<int?>("DefaultStatus")
			};

			return stratum;
		}

		/// <summary>
		/// A null Label, Schedule or IncrementQuestion becomes an empty string. A RoleId of zero or
		/// less becomes null, so 0 maps to null and 7 maps to 7. Position is carried over as
		/// StratumId.
		/// </summary>
		public static StratumDTO Convert(Stratum stratum)
		{
			return new StratumDTO
			{
				ProjectId = stratum.ProjectId,
				ProjectName = stratum.ProjectName,
				Id = stratum.Id,
				StratumId = stratum.Position,
				Criterion = stratum.Criterion,
				Label = stratum.Label ?? String.Empty,
				Quota = stratum.Quota,
				Status = stratum.Status,
				LastUpdate = stratum.LastUpdate,
				Schedule = stratum.Schedule ?? "",
				Group = stratum.Group,
				Weight = stratum.Weight,
				Unused = stratum.Unused,
				Online = stratum.Online,
				Frequence = stratum.Frequence,
				ToDo = stratum.ToDo,
				Percentage = stratum.Percentage,
				RoleId = stratum.RoleId <= 0 ? null : (int?)stratum.RoleId,
				IncrementQuestion = stratum.IncrementQuestion ?? "",
				ModifiedBy = stratum.ModifiedBy,
				ModifiedDate = stratum.ModifiedDate,
				ValidityPeriod = stratum.ValidityPeriod,
				SurveyStartingMonth = stratum.SurveyStartingMonth,
				BreakdownTimeInterval = stratum.BreakdownTimeInterval,
				SampleLoadDayOfWeek = stratum.SampleLoadDayOfWeek,
				QuotaBuffer = stratum.QuotaBuffer,
				QuotaPeriod = stratum.QuotaPeriod,
				FrequencyPeriod = stratum.FrequencyPeriod,
				ToDoPeriod = stratum.ToDoPeriod,
				PercentagePeriod = stratum.PercentagePeriod,
				DefaultStatus = stratum.DefaultStatus,
			};
		}
	}
}
