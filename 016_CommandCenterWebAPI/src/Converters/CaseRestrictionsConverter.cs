/*
 * Maps case access restriction rows from DataTables into CaseRestriction objects. The table
 * overload joins each restriction to its user row to fill in UserName, while the single-row
 * overload copies the restriction columns alone.
 */
using CommandCenter.API.Definition.Settings;
using DirectoryServer;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace CommandCenter.WebAPI.Converters
{
	public class CaseRestrictionsConverter
	{
		public static IEnumerable<CaseRestriction> Convert(DataTable dt, DataTable users)
		{
			// This is an inner join on UserId = k_Id, so a restriction with no matching user row
			// is dropped, and duplicate k_Id rows repeat the restriction. The query is not
			// materialized, so both tables are read only when the result is enumerated.
			return dt.AsEnumerable().Select(restriction => new
			{
				restriction,
				userId = restriction.Field<int>("UserId"),
			})
				.Join(
					users.AsEnumerable(),
					a => a.userId,
					user => user.Field<int>("k_Id"),
					(a, user) =>
						new CaseRestriction
						{
							Id = a.restriction.Field<int>("CaseAccessRestrictionId"),
							UserId = a.userId,
							UserName = user.Field<string>("UserName"),
							Criterion = a.restriction.Field<string>("Criterion"),
							Comment = a.restriction.Field<string>("Comment"),
							Enabled = a.restriction.Field<bool>("Enabled")
						}
					)
				;
		}

		/// <summary>
		/// No user table is given, so UserName keeps its default value.
		/// </summary>
		public static CaseRestriction Convert(DataRow row)
		{
			return new CaseRestriction
			{
				Id = row.Field<int>("CaseAccessRestrictionId"),
				UserId = row.Field<int>("UserId"),
				Criterion = row.Field<string>("Criterion"),
				Comment = row.Field<string>("Comment"),
				Enabled = row.Field<bool>("Enabled")
			};
		}
	}
}
