/*
 * Provides helper extensions: a get-or-add on dictionaries, and case-filter helpers that turn
 * optional filter dates and times into DateTime values, fill or join
 * WhereConditionStringCollection values, and save a filter's XML definition. The filter save loads
 * the filter by id, reuses the first match or starts a new one, copies the title, project and XML
 * onto it and persists it through a PersistenceManager bound to the system database connection.
 */
namespace CommandCenter.WebAPI
{
    using CommandCenter.API;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq.Expressions;
    using System.Security.Cryptography;
    using System.Web;
    using Torrira.Common.DateAndTime;
    using Torrira.Common.DirectorySystem;
    using Torrira.Common.Sql;
    using Torrira.Data;

    /// <summary>
    /// Extensions Methods
    /// </summary>
    public static class DictionnaryExtensions
    {
        /// <summary>
        /// The factory runs only when the key is missing and its result is stored, so a later call
        /// with the same key returns that value without calling the factory again.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionnary, TKey key, Func<TKey, TValue> valueFactory)
        {
            if (!dictionnary.TryGetValue(key, out var value))
            {
                value = valueFactory(key);
                dictionnary.Add(key, value);
            }

            return value;
        }
    }

}

namespace CommandCenter.WebAPI
{
    using DirectoryServer;
    using Microsoft.Win32.TaskScheduler;
    using System;
    using System.Collections.Generic;
    using Torrira.Common;
    using Torrira.Common.DataAccess;
    using Torrira.Common.Logging;
    using Torrira.Common.Sql;
    using Torrira.Lot.DTS.VTS;
    using Torrira.Service.Configuration;
    using Torrira.Service.DirectoryServer;
    using Torrira.Service.Framework;

    public static class CaseFilterHelper
    {
        public static DateTime GetDateInformation(DateTime? dateFromFilter, bool useCurrentDateControl)
        {
            // When the current-date control is set the filter value is ignored and
            // DateTime.MaxValue is returned; otherwise a missing value becomes
            // Tools.EmptyDateTime().
            if (useCurrentDateControl)
            {
                return DateTime.MaxValue;
            }
            else
            {

                return dateFromFilter.HasValue ? dateFromFilter.Value : Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            }
        }

        public static DateTime GetTimeInformation(DateTime? timeFromFilter)
        {
            return timeFromFilter.HasValue ? timeFromFilter.Value : Torrira.Common.DateAndTime.Tools.EmptyDateTime();
        }

        public static WhereConditionStringCollection GetWhereConditionStringCollection(this WhereConditionStringCollection destination, string source)
        {
            destination.Clear();
            // Existing values are replaced; Split keeps empty pieces, so a,b,,c adds four values
            // with an empty third one.
            foreach (var item in source.Split(','))
            {
                destination.Add(item);
            }
            return destination;
        }

        public static WhereConditionStringCollection GetWhereConditionAllStringCollection(this WhereConditionStringCollection destination)
        {
            destination.Clear();
            destination.All = true;
            return destination;
        }

        /// <summary>
        /// A call with no arguments binds to the instance ToString, not to this extension, because
        /// instance methods win over extensions. With values a, b, c and separator | the result is
        /// a|b|c; with no values it is an empty string.
        /// </summary>
        public static string ToString(this WhereConditionStringCollection destination, string seperator = ",")
        {

            string result = "";

            for (int x = 0; x < destination.Values.Count; x++)
            {
                if (x > 0)
                {
                    result += seperator;
                }
                result += destination.GetValue(x);
            }
            return result;

        }

        public static void SaveXmlDefinitionToSql(int filterId, int projectId, string filterTitle, string stringXML)
        {

            System.Data.IDbConnection dbConnection = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection();

            Torrira.Common.Data.FilterInfos filterInfos = new Torrira.Common.Data.FilterInfos();
            filterInfos.GetByFilterID(filterId);

            Torrira.Common.Data.FilterInfo filterInfo;
            // Only the first filter found for the id is reused; when none exists a new FilterInfo
            // is created with the given id.
            if (filterInfos.Count > 0)
            {
                filterInfo = (Torrira.Common.Data.FilterInfo)filterInfos[0];
            }
            else
            {
                filterInfo = new Torrira.Common.Data.FilterInfo();
            }

            filterInfo.FilterID = filterId;
            filterInfo.FilterTitle = filterTitle;
            filterInfo.ProjectID = projectId;
            filterInfo.DataXML = stringXML;

            Torrira.Common.DataAccess.PersistenceManager myPersistence = new Torrira.Common.DataAccess.PersistenceManager { Connection = dbConnection };
            myPersistence.addReference(filterInfo);
            myPersistence.Persist();
        }

    }
}
