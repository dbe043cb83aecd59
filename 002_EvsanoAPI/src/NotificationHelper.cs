/*
 * Looks up notification text in resource files: detail messages, titles, group subjects, the email
 * template and license category labels. Keys are built from the group and type names, with
 * "_Expired" appended only when key is "Expired". A non-empty lang selects en-US when it is "en"
 * in any case, and fr-FR for any other value. An empty lang leaves the choice to the
 * ResourceManager's current UI culture.
 */
using Evsano.API.Enums.Client;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;


namespace Evsano.API {
    public static class NotificationHelper {
        public static string GetDetailMessage(string groupName, string typeName, string data, string key, string lang = "") {
            // Group "Survey", type "Closed" and key "Expired" give "Survey_Closed_Expired". Any
            // other key gives "Survey_Closed".
            var findName = groupName + "_" + typeName;
            if (key == "Expired")
                findName += "_" + key;
            string resultString;

            if (lang != "") {
                var cultureInfo = CultureInfo.GetCultureInfo(lang.ToLower() == "en" ? "en-US" : "fr-FR");
                resultString = NotificationMessages.ResourceManager.GetString(findName, cultureInfo);
            }
            else {
                resultString = NotificationMessages.ResourceManager.GetString(findName);
            }

            try {
                // The data pieces split on '|' fill the placeholders in order, so "A|3" supplies
                // {0} = "A" and {1} = "3". Any exception, such as a placeholder beyond the
                // supplied pieces or a missing resource, returns the unformatted resource string,
                // which may be null.
                return string.Format(resultString, data.Split('|'));
            }
            catch (Exception) {
                return resultString;
            }
        }

        public static string GetTypeName(string groupName, string typeName, string key, string lang = "") {
            var findName = groupName + "_" + typeName;
            if (key == "Expired")
                findName += "_" + key;
            string resultString;

            if (lang != "") {
                var cultureInfo = CultureInfo.GetCultureInfo(lang.ToLower() == "en" ? "en-US" : "fr-FR");
                resultString = NotificationTitles.ResourceManager.GetString(findName, cultureInfo);
            }
            else {
                resultString = NotificationTitles.ResourceManager.GetString(findName);
            }

            // Unlike detail messages, a missing or empty title throws, and the message names the
            // key.
            if (string.IsNullOrEmpty(resultString)) {
                throw new Exception("Alert Type " + key + " does not exist");
            }

            return resultString;
        }

        public static string GetLicenceCategory(LicenseCounterCategoryType type, string lang = "") {
            string typeName = "";
            // Unknown maps to the generic "General" label. Other values use the key
            // LicenseCounterCategoryType followed by the member name.
            if (!type.Equals(LicenseCounterCategoryType.Unknown)) {
                var resultString = string.Format("LicenseCounterCategoryType{0}", type.ToString());
                if (lang != "") {
                    var cultureInfo = CultureInfo.GetCultureInfo(lang.ToLower() == "en" ? "en-US" : "fr-FR");
                    typeName = Types.ResourceManager.GetString(resultString, cultureInfo);
                }
                else {
                    typeName = Types.ResourceManager.GetString(resultString);
                }
                if (string.IsNullOrEmpty(resultString)) {
                    throw new Exception(string.Format("Alert Type {0} does not exist", type));
                }
            }
            else {
                // This lookup ignores lang and uses the current UI culture.
                typeName = Labels.ResourceManager.GetString("General");
            }
            return typeName;

        }

        public static string GetEmailTemplate(string lang = "") {
            string template = "";
            if (lang != "") {
                var cultureInfo = CultureInfo.GetCultureInfo(lang.ToLower() == "en" ? "en-US" : "fr-FR");
                template = NotificationTemplates.ResourceManager.GetString("EmailTemplate", cultureInfo);
            }
            else {
                template = NotificationTemplates.ResourceManager.GetString("EmailTemplate");
            }

            return template;
        }

        /// <summary>
        /// Returns null when the subject resource is missing. Nothing is thrown here.
        /// </summary>
        public static string GetGroupName(string groupName, string lang = "") {
            var findName = groupName + "_Subject";
            string resultString;

            if (lang != "") {
                var cultureInfo = CultureInfo.GetCultureInfo(lang.ToLower() == "en" ? "en-US" : "fr-FR");
                resultString = NotificationTitles.ResourceManager.GetString(findName, cultureInfo);
            }
            else {
                resultString = NotificationTitles.ResourceManager.GetString(findName);
            }

            return resultString;
        }

        /// <summary>
        /// Each event type maps to its title under "Licence_" plus the type, looked up in the
        /// current UI culture. A missing title is stored as null, and a repeated event type makes
        /// Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, string> GetEventTypeNameMapping(IList<string> listEventTypes) {
            Dictionary<string, string> eventTypeDictionary = new Dictionary<string, string>();
            foreach (var eventType in listEventTypes) {
                var value = NotificationTitles.ResourceManager.GetString("Licence_" + eventType);
                eventTypeDictionary.Add(eventType, value);
            }
            return eventTypeDictionary;
        }
    }


}
