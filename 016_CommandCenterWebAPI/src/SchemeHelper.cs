/*
 * Handles appearance schemes whose Data is text of "PropertyName=PropertyValue" lines separated by
 * newlines. It converts that text to and from a two-column DataTable and reads a company's schemes
 * through SchemeManager. It also reads project and module appearance through AppearanceManager.
 * ApplySchemeData ties these together: it fills empty data from the stored scheme, the project or
 * the defaults, then merges appearance edits from the UI through AppearanceConverter. HEADTAG,
 * PHEADER and PFOOTER values are normalized as HTML fragments.
 */
using CommandCenter.API.Definition.Schemes;
using CommandCenter.WebAPI.Converters.Projects;
using DirectoryServer.ProjectManagement;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Common.Collections;
using Torrira.Data;
using Torrira.Data.AppearanceScheme;

namespace CommandCenter.WebAPI
{
    public static class SchemeHelper
    {
        /// <summary>
        /// Does nothing for a null scheme. Otherwise it always sets the user and company ids, then
        /// fills Data only when it is empty.
        /// </summary>
        public static void ApplySchemeData(int schemeId, Scheme scheme, int userId, int companyId)
        {
            DataTable existingAppearance = null;
            if (scheme != null)
            {
                scheme.UserId = userId;
                scheme.CompanyId = companyId;
                //No data so it either exists in the db or needs to be taken from the project and user.
                if (string.IsNullOrEmpty(scheme.Data))
                {
                    if (schemeId > 0)
                    {
                        scheme.Data = SchemeManager.Instance.GetSchemeData(schemeId);
                    }
                    // When both ProjectId and ModuleId are set, project appearance overwrites any
                    // stored scheme data loaded just above. The defaults are used only if the
                    // project has no appearance rows.
                    if (scheme.ProjectId.HasValue && scheme.ModuleId.HasValue)
                    {
                        //get data from the project. If the value comes back null then use the default
                        existingAppearance = GetAppearanceDataTable(scheme.ProjectId.Value, scheme.ModuleId.Value);
                        if (existingAppearance == null)
                        {
                            scheme.Data = GetDefaultSchemeData();
                        }
                        else
                        {
                            scheme.Data = ConvertDataTableToSchemeData(existingAppearance);
                        }
                    }
                }
                //if there has been a change from the UI then modify ragardless, otherwise assume previous settings.
                if (scheme.Appearance != null)
                {
                    // Edits are merged only when there are definitions or CSS to apply. The
                    // project table read above is reused if there was one; otherwise the current
                    // Data text is parsed.
                    if (scheme.Appearance.Definitions.Count > 0 || scheme.Appearance.CSS.Count > 0)
                    {
                        //at this point there are changes to apply
                        if (existingAppearance == null)
                        {
                            existingAppearance = SchemeHelper.ConvertSchemeDataToDataTable(scheme.Data);
                        }
                        var updated = AppearanceConverter.Extract(scheme.Appearance, existingAppearance);
                        scheme.Data = SchemeHelper.ConvertDataTableToSchemeData(updated);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ID of the newly created scheme when it is not supplied and the way it is found is to
        /// query for a scheme with the exact data and return that ID
        /// </summary>
        /// <param name="scheme"></param>
        /// <param name="companyId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static int GetSchemeId(Scheme scheme, int companyId, int userId)
        {
            // A match needs the same company, user, name and exactly the same Data text. Returns 0
            // when nothing matches, and the first match wins if several do.
            IEnumerable<Scheme> schemes = GetSchemes(companyId, userId);
            Scheme settings = null;
            if (schemes.Any())
            {
                settings = schemes.FirstOrDefault(x => x.CompanyId == scheme.CompanyId && x.UserId == scheme.UserId && x.Name == scheme.Name && x.Data == scheme.Data);
            }
            if (settings == null)
            {
                return 0;
            }

            return settings.Id;
        }

        public static Scheme GetScheme(int schemeId, int companyId, int userId)
        {
            IEnumerable<Scheme> schemes = GetSchemes(companyId, userId);
            Scheme settings = null;
            if (schemes.Any())
            {
                settings = schemes.FirstOrDefault(x => x.Id == schemeId);
            }
            return settings;
        }

        /// <summary>
        /// All of the company's schemes are returned whatever the userId. CanModify is true only
        /// where the row's UserId equals userId. The Select is deferred, so the rows are projected
        /// again on each enumeration. The id, companyId and UserId columns must be non-null for
        /// Field&lt;int&gt;.
        /// </summary>
        public static IEnumerable<Scheme> GetSchemes(int companyId, int userId)
        {
            var dt = SchemeManager.Instance.GetSchemesFromCompany((uint)companyId);
            var settings = Enumerable.Empty<Scheme>();
            if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
            {
                settings = dt.Tables[0].Rows.Cast<DataRow>().Select(dr => new Scheme
                {
                    Id = dr.Field<int>("id"),
                    CompanyId = dr.Field<int>("companyId"),
                    UserId = dr.Field<int>("UserId"),
                    Name = dr.Field<string>("name"),
                    Data = dr.Field<string>("data"),
                    CanModify = userId.Equals(dr.Field<int>("UserId"))
                });
            }
            return settings;
        }

        /// <summary>
        /// Falls back to a default AppearanceSettings when there are no rows. Otherwise each
        /// PropertyName and PropertyValue pair goes into a SortedListEx that seeds the settings.
        /// </summary>
        public static AppearanceSettings GetAppearanceSettings(int moduleId, int projectId)
        {
            var generalSettings = new AppearanceSettings();
            var ds = new AppearanceManager().Read(moduleId, projectId);
            var sortedList = new SortedListEx();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sortedList.Add(dr["PropertyName"], dr["PropertyValue"]);
                }
                if (sortedList.Count > 0)
                {
                    generalSettings = new AppearanceSettings(sortedList);
                }
            }
            return generalSettings;
        }
        /// <summary>
        /// Each scheme data item represents a table row with two columns. This method converts
        /// the its Datatble
        /// </summary>
        /// <param name="schemeData"></param>
        /// <returns></returns>
        public static DataTable ConvertSchemeDataToDataTable(string schemeData)
        {
            DataTable result = null;
            if (!string.IsNullOrWhiteSpace(schemeData))
            {
                // Returns null for null or blank input. Empty lines and lines without '=' are
                // skipped, and '\r' is stripped so "\r\n" text also works. The key is the text
                // before the first '=' and the value keeps any later '='. For example, "A=b=c"
                // gives key A and value "b=c".
                var pairs = schemeData.Split('\n');
                if (pairs.Length > 0)
                {
                    result = new DataTable();
                    result.Columns.AddRange(new DataColumn[] { new DataColumn("PropertyName"), new DataColumn("PropertyValue") });
                    foreach (var pair in pairs)
                    {
                        if (pair.Length == 0)
                        {
                            continue;
                        }
                        if (pair.IndexOf("=") != -1)
                        {
                            var key = pair.Split('=')[0];
                            var value = pair.Remove(0, key.Length + 1);
                            value = value.Replace("\r", "");
                            // These three keys hold HTML, so non-blank values are normalized
                            // through FixHtmlFragments.
                            if (key == "HEADTAG" || key == "PFOOTER" || key == "PHEADER")
                            {
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    value = FixHtmlFragments(value);
                                }
                            }
                            result.Rows.Add(new object[] { key, value });
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a schema data string for use by the project creator objects. to create a project.
        /// </summary>
        /// <returns></returns>
        public static string ConvertDataTableToSchemeData(DataTable schemeDataTable)
        {
            // Each value passes through AppearanceConverter.ExtractHtml. The trailing '\n' is
            // removed, so rows A=1 and B=2 give "A=1\nB=2". A null or empty table gives an empty
            // string.
            var data = string.Empty;
            if (schemeDataTable != null && schemeDataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in schemeDataTable.Rows)
                {
                    var value = AppearanceConverter.ExtractHtml(dr["PropertyValue"].ToString());
                    data += (dr["PropertyName"]?.ToString()) + "=" + value + "\n";
                }
                data = data.Remove(data.Length - 1, 1);
            }
            return data;
        }

        public static string GetDefaultSchemeData()
        {
            // Writes the default settings in the same "key=value" line format. A null value
            // produces "key=".
            var defaultAppearanceData = new AppearanceSettings().Settings;
            var defaultData = string.Empty;
            if (defaultAppearanceData != null && defaultAppearanceData.Count > 0)
            {
                foreach (string setting in defaultAppearanceData.Keys)
                {
                    defaultData += setting + "=" + (defaultAppearanceData[setting]?.ToString()) + "\n";
                }
                defaultData = defaultData.Remove(defaultData.Length - 1, 1);
            }
            return defaultData;
        }

        /// <summary>
        /// Returns the first table only when it has rows. The null otherwise is what makes
        /// ApplySchemeData fall back to the defaults.
        /// </summary>
        private static DataTable GetAppearanceDataTable(int projectId, int moduleId)
        {
            var ds = new AppearanceManager().Read(moduleId, projectId);
            DataTable result = null;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0];
            }
            return result;
        }

        /// <summary>
        /// Returns blank input unchanged. Otherwise the text is converted with
        /// AppearanceConverter.ConvertToHtml, parsed and re-serialized by HtmlAgilityPack, and then
        /// empty attribute-free element pairs are removed. For example,
        /// "&lt;b&gt;&lt;/b&gt;&lt;i&gt;x&lt;/i&gt;" becomes "&lt;i&gt;x&lt;/i&gt;". The pattern
        /// makes one pass, so "&lt;div&gt;&lt;p&gt;&lt;/p&gt;&lt;/div&gt;" becomes
        /// "&lt;div&gt;&lt;/div&gt;". An element with attributes, such as "&lt;div
        /// class='x'&gt;&lt;/div&gt;", is kept.
        /// </summary>
        public static string FixHtmlFragments(string html)
        {
            var result = html;
            if (!string.IsNullOrWhiteSpace(result))
            {
                var hd = new HtmlDocument();
                html = AppearanceConverter.ConvertToHtml(html);
                hd.LoadHtml(html);
                result = System.Text.RegularExpressions.Regex.Replace(hd.DocumentNode.OuterHtml, @"<([^>/][^>]*)></\1>", string.Empty);
            }
            return result;
        }
    }
}
