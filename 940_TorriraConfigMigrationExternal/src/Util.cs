using System;
using System.IO;
using System.Xml.Linq;
using NLog;
using System.Xml.XPath;

namespace Torrira.ConfigMigrationExternal
{
    public class Util
    {
        public static int MigrateConfigToExternelFile(string _configFileFullPath)
        {
            LogMsg("Starting Migration of " + _configFileFullPath);

            string _newFileFolder;
            // Folder of the config file, with its trailing backslash, so file names can be
            // appended straight to it. A path with no backslash after position 0 falls back to the
            // tool's own directory.
            if (_configFileFullPath.LastIndexOf("\\") > 0)
            {
                _newFileFolder = _configFileFullPath.Substring(0, _configFileFullPath.LastIndexOf("\\") + 1);
            }
            else
            {
                _newFileFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            }

            //************************************
            //Store a reference to the config file
            XDocument _webConfigXDoc = XDocument.Load(_configFileFullPath);

            //************************************
            //Make sure a <configuration> element exist
            var configurationElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']");
            // Adding to the document only works while it has no root. If a different root element
            // exists, Add throws.
            if (configurationElement == null)
            {
                LogMsg("!!!Adding <configuration> in " + _configFileFullPath);
                _webConfigXDoc.Add(new XElement("configuration"));
                configurationElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']");
            }

            //************************************
            //Make sure a <system.web> element exist
            var system_webElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']/*[local-name()='system.web']");
            if (system_webElement == null)
            {
                LogMsg("!!!Adding <system.web> in " + _configFileFullPath);
                configurationElement.Add(new XElement("system.web"));
                system_webElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']/*[local-name()='system.web']");
            }

            //Used to track if specific setting is already using an external config file
            bool _httpCookies_configSourceExist = false;
            bool _authentication_configSourceExist = false;
            //Check <httpCookies>
            XElement _httpCookiesConfigElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']/*[local-name()='system.web']/*[local-name()='httpCookies']");
            if (_httpCookiesConfigElement == null)
            {
                LogMsg("Element <httpCookies> does not exist in " + _configFileFullPath);
                //Add a brand new element
                system_webElement.Add(new XElement("httpCookies"));

                //Now refence _httpCookiesConfigElement to the latest node added in the config document and not anymore the node just added above.
                _httpCookiesConfigElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']/*[local-name()='system.web']/*[local-name()='httpCookies']");

                // An existing Web.httpCookies.config is kept as it is and never overwritten. The
                // default file must sit next to the tool, or File.Copy throws.
                if (!File.Exists(_newFileFolder + "Web.httpCookies.config"))
                {
                    LogMsg("Adding Default Web.httpCookies.config file in " + _configFileFullPath);
                    //Make sure the config file exist
                    System.IO.File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + @"DEFAULT_Web.httpCookies.config", _newFileFolder + "Web.httpCookies.config");
                }
            }
            else
            {
                LogMsg("Element <httpCookies> exist in " + _configFileFullPath);
                //Check if it has attributes
                if (_httpCookiesConfigElement.HasAttributes && _httpCookiesConfigElement.FirstAttribute.Name.ToString().ToLowerInvariant() == "configsource")
                {
                    LogMsg("Element <httpCookies> already set to have external file in " + _configFileFullPath);
                    _httpCookies_configSourceExist = true;
                }

                //Now check if the config file already have a config source attached
                if (!_httpCookies_configSourceExist)
                {
                    LogMsg("Element <httpCookies> is not set to have external file in " + _configFileFullPath);

                    //If the Web.httpCookies.config file does not exist then create it based on the content of the config file
                    if (!File.Exists(_newFileFolder + "Web.httpCookies.config"))
                    {
                        LogMsg("Create external file Web.httpCookies.config based on current config in " + _newFileFolder);
                        string _modifiedContent = _httpCookiesConfigElement.ToString();
                        //Remove xmlns and the related namespace value if there is any
                        if (_modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            // Finds the end of the xmlns value: skip the 7 characters of xmlns="
                            // and then find the closing quote. Example: in <a xmlns="ns"> the
                            // attribute starts at 3, the value at 10, the closing quote at 12, so
                            // xmlnsEndPosition is 13. Only the first xmlns= is removed, and the
                            // search ignores case.
                            int xmlnsEndPosition = ((_modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase)) + 7) + (_modifiedContent.Substring((_modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase)) + 7).IndexOf("\"", StringComparison.InvariantCultureIgnoreCase)) + 1;
                            // Keeps everything before xmlns= and everything after its closing
                            // quote, so the space before the attribute stays. The result must
                            // still parse as XML in the next step, or XElement.Parse throws and
                            // the method stops before the main file is saved.
                            _modifiedContent = _modifiedContent.Substring(0, _modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase)) + _modifiedContent.Substring(xmlnsEndPosition);
                        }

                        XElement _newFileContent = XElement.Parse(_modifiedContent);
                        XDocument _newFile = new XDocument();
                        _newFile.Add(_newFileContent);
                        _newFile.Save(_newFileFolder + "Web.httpCookies.config");
                        LogMsg("Content for Web.httpCookies.config file: " + _newFileContent.ToString() + " for " + _configFileFullPath);
                    }
                }
                else
                {
                    //Manage situation where file is already using an external config file but the file has been deleted
                    if (!File.Exists(_newFileFolder + "Web.httpCookies.config"))
                    {
                        // Logged as an error, but migration continues and the method still returns
                        // 0.
                        string _msg = "Web.httpCookies.config file does not exist in " + _newFileFolder + ". *** MAJOR ISSUE *** Config is already set to use an external config file but this file is missing. Needs investigating.";
                        Console.WriteLine(_msg);
                        NLog.LogManager.GetLogger("TorriraInstaller").Error(_msg);
                    }
                }
            }

            //Check <authentication>
            XElement _authenticationConfigElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']/*[local-name()='system.web']/*[local-name()='authentication']");
            if (_authenticationConfigElement == null)
            {
                LogMsg("Element <authentication> does not exist in " + _configFileFullPath);
                //Add a brand new element
                system_webElement.Add(new XElement("authentication"));

                //Now refence _authenticationConfigElement to the latest node added in the config document and not anymore the node just added above.
                _authenticationConfigElement = _webConfigXDoc.XPathSelectElement("/*[local-name()='configuration']/*[local-name()='system.web']/*[local-name()='authentication']");

                // An existing Web.authentication.config is kept. The default copy needs
                // DEFAULT_Web.authentication.config in the tool's directory.
                if (!File.Exists(_newFileFolder + "Web.authentication.config"))
                {
                    LogMsg("Adding Default Web.authentication.config file in " + _configFileFullPath);
                    //Make sure the config file exist
                    System.IO.File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + @"DEFAULT_Web.authentication.config", _newFileFolder + "Web.authentication.config");
                }
            }
            else
            {
                LogMsg("Element <authentication> exist in " + _configFileFullPath);
                //Check if it has attributes
                if (_authenticationConfigElement.HasAttributes && _authenticationConfigElement.FirstAttribute.Name.ToString().ToLowerInvariant() == "configsource")
                {
                    LogMsg("Element <authentication> already set to have external file in " + _configFileFullPath);
                    _authentication_configSourceExist = true;
                }

                //Now check if the config file already have a config source attached
                if (!_authentication_configSourceExist)
                {
                    LogMsg("Element <authentication> is not set to have external file in " + _configFileFullPath);

                    //If the web.authentication.config file does not exist then create it based on the content of the config file
                    if (!File.Exists(_newFileFolder + "Web.authentication.config"))
                    {
                        LogMsg("Create external file Web.authentication.config based on current config in " + _newFileFolder);
                        string _modifiedContent = _authenticationConfigElement.ToString();
                        //Remove xmlns and the related namespace value if there is any
                        if (_modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            // Same arithmetic as for httpCookies: 7 is the length of xmlns=" and
                            // the +1 steps past the closing quote.
                            int xmlnsEndPosition = ((_modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase)) + 7) + (_modifiedContent.Substring((_modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase)) + 7).IndexOf("\"", StringComparison.InvariantCultureIgnoreCase)) + 1;
                            // Drops only the first xmlns declaration. Any other namespaced content
                            // is left as it is and must parse on the next line.
                            _modifiedContent = _modifiedContent.Substring(0, _modifiedContent.IndexOf("xmlns=", StringComparison.InvariantCultureIgnoreCase)) + _modifiedContent.Substring(xmlnsEndPosition);
                        }

                        XElement _newFileContent = XElement.Parse(_modifiedContent);
                        XDocument _newFile = new XDocument();
                        _newFile.Add(_newFileContent);
                        _newFile.Save(_newFileFolder + "Web.authentication.config");
                        LogMsg("Content for Web.authentication.config file: " + _newFileContent.ToString() + " for " + _configFileFullPath);
                    }
                }
                else
                {
                    //Manage situation where file is already using an external config file but the file has been deleted
                    if (!File.Exists(_newFileFolder + "Web.authentication.config"))
                    {
                        string _msg = "Web.authentication.config file does not exist in " + _newFileFolder + ". *** MAJOR ISSUE *** Config is already set to use an external config file but this file is missing. Needs investigation.";
                        Console.WriteLine(_msg);
                        NLog.LogManager.GetLogger("TorriraInstaller").Error(_msg);
                    }
                }
            }

            //************************************
            //Point the <httpCookies> element to use the new external file
            //Only perform the action if the element is not already using a ExternalConfigFile
            if (!_httpCookies_configSourceExist)
            {
                LogMsg("Set configSource to Web.httpCookies.config for Element <httpCookies> in web.config file in " + _newFileFolder);
                //Point it to the external config file
                _httpCookiesConfigElement.RemoveAll();
                _httpCookiesConfigElement.SetAttributeValue("configSource", "Web.httpCookies.config");
                //Remove the xmlns if any
                _httpCookiesConfigElement.Attributes("xmlns").Remove();
                //Now fix the issue of missing namespace due to the loss of xmlns field
                _httpCookiesConfigElement.Name = _httpCookiesConfigElement.Parent.Name.Namespace + _httpCookiesConfigElement.Name.LocalName;
            }
            //************************************
            //Point the <authentication> element to use the new external file
            //Only perform the action if the element is not already using a ExternalConfigFile
            if (!_authentication_configSourceExist)
            {
                LogMsg("Set configSource to Web.authentication.config for Element <authentication> in web.config file in " + _newFileFolder);
                //Point it to the external config file
                _authenticationConfigElement.RemoveAll();
                _authenticationConfigElement.SetAttributeValue("configSource", "Web.authentication.config");
                //Remove the xmlns if any
                _authenticationConfigElement.Attributes("xmlns").Remove();
                //Now fix the issue of missing namespace due to the loss of xmlns field
                _authenticationConfigElement.Name = _authenticationConfigElement.Parent.Name.Namespace + _authenticationConfigElement.Name.LocalName;
            }

            //Save the changes in config file
            _webConfigXDoc.Save(_configFileFullPath);

            //Provide some output
            Console.WriteLine("Ended Migration of " + _configFileFullPath);
            Console.WriteLine("Done!");
            Console.WriteLine("");

            //Provide some logging
            NLog.LogManager.GetLogger("TorriraInstaller").Trace("Ended Migration of " + _configFileFullPath + "\r\nDone!\r\n");

            // Always 0. Failures surface as exceptions rather than as return codes.
            return 0;
        }

        /// <summary>
        /// Every step message goes to the console and to the installer's NLog logger at Trace
        /// level.
        /// </summary>
        private static void LogMsg(string _message)
        {
            Console.WriteLine(_message);
            NLog.LogManager.GetLogger("TorriraInstaller").Trace(_message);
        }
    }
}
