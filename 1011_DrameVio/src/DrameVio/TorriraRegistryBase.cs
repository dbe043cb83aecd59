using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Microsoft.Win32;
using CallaBex.TorriraCrypto;

namespace DrameVio
{
	/**********************************************************************/
	/**********************************************************************/
	/**********************************************************************/
	/// 
	/// TorriraRegistry : Used for the entire server to read or write value
	/// in the registry. This could be used for a service or an interface.
	/// 

	public class TorriraRegistryBase
	{
		public string CORBA_APP_NAME;
		public string SERVICE_NAME;
		public string SERVICE_LONG_NAME;
		public string REGISTRY_KEY_NAME;
		public string APPLICATION_NAME;
		public string EXECUTABLE_NAME;

		public string KEY_TORRIRA;	// Generally "SOFTWARE\TORRIRA\";

		public const string APP_ENTRY_COMPUTER_NAME = "ComputerName";
		public const string APP_DEFAULT_COMPUTER_NAME = "";

		public const string APP_ENTRY_COMPANY_NAME = "CompanyName";
		public const string APP_DEFAULT_COMPANY_NAME = "Torrira";

		public static TorriraConfigDef.BYTE_STRUCT [] ServerId 
		{
			get
			{ 
				// Each getter builds a new one-element array on every access, so changing the
				// returned array does not affect later reads.
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("99", 1, 99, 0)}.ToArray (); 
			} 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] StatTrace 
		{
			get
			{ 
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("9", 0, 8, 0)}.ToArray (); 
			} 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] TimeOutPhoneNumber 
		{
			get
			{ 
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("999", 5, 120, 0)}.ToArray (); 
			} 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] HeartBeat 
		{ 
			get { return new List<TorriraConfigDef.BYTE_STRUCT>{new TorriraConfigDef.BYTE_STRUCT("99", 1, 30, 0)}.ToArray (); } 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] NbDayLog 
		{
			get
			{ 
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("999", 1, 365, 0)}.ToArray (); 
			} 
		}
		public static TorriraConfigDef.BYTE_STRUCT [] ThreadLoaderMultiplier 
		{ 
			get { return new List<TorriraConfigDef.BYTE_STRUCT>{new TorriraConfigDef.BYTE_STRUCT("9", 1, 4, 0)}.ToArray (); } 
		}

		public static TorriraConfigDef.COMBOBOXVALUES_STRUCT [] BooleanValue 
		{
			get
			{ 
				var v = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> 
				{ 
					new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new [] {"false", "true"}, new [] {0, 1}) 
				};
				return v.ToArray ();          
			} 
		}

		public static TorriraConfigDef.COMBOBOX_STRUCT [] BoolStringValue
		{
			get
			{
				var v = new List<TorriraConfigDef.COMBOBOX_STRUCT> { new TorriraConfigDef.COMBOBOX_STRUCT(new[] { "false", "true" }, false) }; 
				return v.ToArray();
			}
		}

		public static TorriraConfigDef.BYTE_STRUCT [] LocalTimeZone 
		{
			get 
			{
				return new List<TorriraConfigDef.BYTE_STRUCT>
							{
								new TorriraConfigDef.BYTE_STRUCT("99", 1, 99, 0)
							}.ToArray ();
			}
		}

		public static TorriraConfigDef.COMBOBOX_STRUCT [] ChassisName 
		{
			get
			{ 
				var v = new List<TorriraConfigDef.COMBOBOX_STRUCT> 
				{ 
					new TorriraConfigDef.COMBOBOX_STRUCT(new [] {"Icp", "Berta"}, false)
				};
				return v.ToArray ();          
			} 
		}

		public static TorriraConfigDef.COMBOBOXVALUES_STRUCT [] ServerTraceLevel 
		{
			get 
			{
				var v = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> 
				{
					new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new [] {"None", "Call", "Call/SubCall", "Call & parameters", "All"}, new [] {0, 1, 2, 3, 99})
				};
				return v.ToArray ();          
			}
		}

		public static TorriraConfigDef.COMBOBOXVALUES_STRUCT [] DataType 
		{
			get
			{ 
				var v = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> 
				{ 
					new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new [] {"Access", "MS SQL"}, new [] {1, 2})
				};
				return v.ToArray ();          
			} 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] RefreshDelay 
		{
			get
			{ 
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("999", 1, 255, 0)}.ToArray (); 
			} 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] ServerIPPort 
		{
			get
			{ 
				// Ports start at 6000, the lowest accepted value, and the last argument is 1 here
				// while every other range passes 0.
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("6000", 6000, 65534, 1)}.ToArray (); 
			} 
		}

		public static TorriraConfigDef.BYTE_STRUCT [] MaxWaitBfRefresh 
		{
			get 
			{
				// The upper bound 32767 is the largest value of a 16-bit signed integer.
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("99999", 0, 32767, 0)}.ToArray (); 
			}
		}

		public static TorriraConfigDef.BYTE_STRUCT [] MonitoringCommandFreq 
		{
			get
			{ 
				// The first argument "2" holds two digits, which matches the upper bound of 60.
				return new List<TorriraConfigDef.BYTE_STRUCT>{ new TorriraConfigDef.BYTE_STRUCT("2", 1, 60, 0)}.ToArray (); 
			} 
		}

		public static TorriraConfigDef.DIRECTORYPATH_STRUCT [] NamingSvcAdr 
		{
			get
			{ 
				return new List<TorriraConfigDef.DIRECTORYPATH_STRUCT>
				{ 
					new TorriraConfigDef.DIRECTORYPATH_STRUCT("Choose the Namimg Service Directory :")
				}.ToArray (); 
			}
		}

		public static TorriraConfigDef.DIRECTORYPATH_STRUCT [] SharedFileDir 
		{
			get
			{
				return new List<TorriraConfigDef.DIRECTORYPATH_STRUCT> 
				{ 
					new TorriraConfigDef.DIRECTORYPATH_STRUCT("Select the Interviewer Shared File Directory :")
				}.ToArray (); 
			} 
		}

		/***************************************************************************/
		/// <summary>
		/// To write in the registry.
		/// </summary>
		/// <param name="regKey">The <code>RegistryKey</code>where the value is located.</param>
		/// <param name="srvRoot">The root of the registry (SOFTWARE\TORRIRA\).</param>
		/// <param name="sSection">The name of the section to write to.</param>
		/// <param name="skeyName">The name of the key.</param>
		/// <param name="sValue">The value of the key.</param>

		public static void WriteToRegistry (RegistryKey regKey, string srvRoot, string sSection, string skeyName, string sValue)
		{
			string stFullPath;
			// When the root already ends in a backslash the section is appended directly, so
			// "SOFTWARE\TORRIRA\" and "SOFTWARE\TORRIRA" both give a single separator before the
			// section name. An empty root makes the right side -1, so it takes the other branch
			// and the path starts with a backslash.
			if (srvRoot.LastIndexOf ("\\") == srvRoot.Length - 1)
			{
				stFullPath = srvRoot + sSection;
			}
			else
			{
				stFullPath = srvRoot + "\\" + sSection;
			}

			// CreateSubKey opens the section if it exists and creates it otherwise, so writing to
			// a section that was never set up still succeeds when the caller has write rights.
			RegistryKey keyTorriraSection = regKey.CreateSubKey (stFullPath);

			if (keyTorriraSection != null)
			{
				// The value is always stored as a string, even for numeric settings such as ports
				// or delays.
				keyTorriraSection.SetValue (skeyName, sValue);
				keyTorriraSection.Close ();
			}   
				
			// The key passed in is closed here, so the caller cannot reuse the same RegistryKey
			// object after this call.
			regKey.Close ();
		}

		/***************************************************************************/
		/// 
		/// <summary>
		/// Read for the registry.
		/// </summary>
		/// <param name="regKey">The <code>RegistryKey</code>where the value is located.</param>
		/// <param name="srvRoot">The root of the registry (SOFTWARE\TORRIRA\).</param>
		/// <param name="sSection">The name of the section to read from.</param>
		/// <param name="skeyName">The name of the key.</param>
		/// <param name="stDefaultValue">The value returned when the key is not found.</param>
		/// <returns>The value from the registry.</returns>

		public static string ReadFromRegistry (RegistryKey regKey, string srvRoot, string sSection, string skeyName, string stDefaultValue)
		{
			// The default is returned when the section or the value is missing, so callers always
			// get a string back.
			string sRetrunValue = stDefaultValue;
			string stFullPath;
			if (srvRoot.LastIndexOf ("\\") == srvRoot.Length - 1)
			{
				stFullPath = srvRoot + sSection;
			}
			else
			{
				stFullPath = srvRoot + "\\" + sSection;
			}

			// The section is opened read-only, so a missing section is never created by a read.
			RegistryKey keyTorriraSection = regKey.OpenSubKey (stFullPath, false);
			if (keyTorriraSection != null)
			{
				// A value of any registry type is returned through ToString, so a non-string value
				// comes back in its text form.
				object value = keyTorriraSection.GetValue (skeyName);
				if (value != null)
				{
					sRetrunValue = value.ToString ();
				}
				keyTorriraSection.Close ();
			} //End of the if (keyTorriraSection!=null)

			// As in WriteToRegistry, the caller's key is closed before returning.
			regKey.Close ();
			return sRetrunValue;
		}

	} //end of the class TorriraRegistryBase
	/**********************************************************************/
	/**********************************************************************/
	/**********************************************************************/
}
