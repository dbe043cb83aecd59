/*
 * Checks whether an uploaded file matches an expected extension. It first compares the
 * browser-reported content type against the known types for csv and xml, then falls back to the
 * file name's own extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using Resources;

namespace A4Survey.Helpers
{
	public class ImportHelper
	{
		private static Dictionary<string, string[]> contentTypes = new Dictionary<string, string[]>
		{
			{ "csv",new []{ "text/csv", "application/vnd.ms-excel"} },
			{ "xml",new []{ "text/xml", "text/xml"} },
		};

		public static bool ValidateContentType(HttpPostedFileBase file, string extension)
		{
			bool validContentType = false;
			if (contentTypes.ContainsKey(extension.ToLower()))
			{
				validContentType = contentTypes[extension.ToLower()].Any(c => c.Equals(file.ContentType, StringComparison.InvariantCultureIgnoreCase));
			}

			if (!validContentType)
			{
				// The fallback ignores case and the dot, so "data.CSV" matches "csv" even when its
				// content type is not listed, such as application/octet-stream.
				validContentType = Path.GetExtension(file.FileName).Replace(".", string.Empty).Equals(extension, StringComparison.InvariantCultureIgnoreCase);
			}
			return validContentType;
		}
	}
}
