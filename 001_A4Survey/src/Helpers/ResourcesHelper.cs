/*
 * Writes the current culture's resource entries as comma-joined "key": "value" pairs, for example
 * "A": "x", "B": "y". When a prefix is given, only keys starting with it are included.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Resources;
using System.Threading;


namespace A4Survey.Helpers
{
	public static class ResourcesHelper
	{
		public static MvcHtmlString RenderResources(ResourceManager resourceManager, string prefix = null)
		{
			var resources = from entry in resourceManager.GetResourceSet(Thread.CurrentThread.CurrentCulture, false, true).Cast<DictionaryEntry>()
							where string.IsNullOrWhiteSpace(prefix) || entry.Key.ToString().StartsWith(prefix)
							select string.Format(@"""{0}"": ""{1}""", entry.Key, entry.Value);

			return MvcHtmlString.Create(string.Join(", ", resources));
		}
	}
}
