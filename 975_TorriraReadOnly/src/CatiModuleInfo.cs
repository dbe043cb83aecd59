/*
 * Stores named settings as strings in a dictionary and reads them back as string, int or uint,
 * falling back to a default when the value is missing or can't be parsed. The static fields hold
 * the key names to use.
 */
using System;
using System.Collections.Generic;

namespace Torrira.ReadOnly
{
    public class CatiModuleInfo
    {
        public static string url = "Url";
        public static string intwebserwerverid = "IntWebServerId";
        public static string webstoreId = "webstoreId";
        public static string defexiturl = "DefExitUrl";
        public static string description = "Description";
        public static string InactivityLimit = "InactivityLimit";
        public static string Language = "Language";
        public static string MaxCatiConnection = "MaxCatiConnection";
        public static string MaxIntConnection = "MaxIntConnection";
        public static string WebServerId = "WebServerId";

        /// <summary>
        /// Keys are case-sensitive, and a later Add with the same name replaces the earlier value.
        /// </summary>
        Dictionary<string, string> m_CatiNodulePage = new Dictionary<string, string>();

        public void Add(string Name, string Value)
        {
            // A null or empty name or value is ignored, so a setting can never be stored as empty.
            if (string.IsNullOrEmpty(Value) || string.IsNullOrEmpty(Name))
            {
                return;
            }
            if (m_CatiNodulePage.ContainsKey(Name))
            {
                m_CatiNodulePage[Name] = Value;
            }
            else
            {
                m_CatiNodulePage.Add(Name, Value);
            }
        }
        public void Add(string Name, int Value)
        {
            if (string.IsNullOrEmpty(Name))
            {
                return;
            }
            // The number is stored as decimal text, so Add(MaxCatiConnection, 5) stores "5", and 0
            // is kept because "0" isn't empty.
            string s = string.Format("{0}", Value);
            Add(Name, s);
        }

        public string Get(string Name, string Default = "")
        {
            if (string.IsNullOrEmpty(Name))
            {
                return Default;
            }
            if (!m_CatiNodulePage.ContainsKey(Name))
            {
                return Default;
            }

            string value = m_CatiNodulePage[Name];
            // The Url value gets "/intweb.dll" appended on every read. A stored "base" is returned
            // as "base/intweb.dll".
            if (Name == url)
            {
                value = m_CatiNodulePage[Name] + "/intweb.dll";
            }

            return value;
        }

        public int Get(string Name, int Default = 0)
        {
            string value = Get(Name, "");
            if (string.IsNullOrEmpty(Name))
            {
                return Default;
            }

            int intValue;
            // A missing or non-numeric value returns Default. Reading Url as a number always fails
            // because of the appended suffix.
            if (Int32.TryParse(value, out intValue))
            {
                Default = intValue;
            }

            return Default;
        }
        public uint Get(string Name, uint Default = 0)
        {
            string value = Get(Name, "");
            if (string.IsNullOrEmpty(Name))
            {
                return Default;
            }

            uint intValue;
            if (uint.TryParse(value, out intValue))
            {
                Default = intValue;
            }

            return Default;
        }
    }
}
