/*
 * Turns parameter rows into QuestionnaireChangeParameter objects, resolving each type by its name.
 */
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters
{
	public class QuestionnaireChangeParametersConverter
	{
		public static IEnumerable<QuestionnaireChangeParameter> Convert(DataTable dt)
		{
			// Enum.Parse ignores case, so "Foo" and "foo" resolve to the same member. An unknown
			// name throws ArgumentException, but only when the lazy result is enumerated.
			return dt.Rows.Cast<DataRow>()
				.Select(row => new QuestionnaireChangeParameter()
				{
					Id = row.Field<int>("parameterId"),
					Type = (QuestionnaireChangeParameterType)Enum.Parse(typeof(QuestionnaireChangeParameterType), row.Field<string>("parameterName"), true),
					Value = row.Field<string>("parameterValue")
				});
		}
	}
}
