using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Reporting
{
	/// <summary>
	/// Class to Map TimeZone IDs from Torrira (ids 1 to 75) to .NET time zone ids.
	/// </summary>
	public class TimeZoneMap
	{
		/// <summary>
		/// Keys are the product's time zone codes and values are Windows time zone ids; only zones
		/// found on this machine are ever added.
		/// </summary>
		private readonly Dictionary<int, string> _TorriraTZID_To_MSTZID = new Dictionary<int, string>();

		/// <summary>
		/// Volatile so the double-checked read in Instance never sees a partly built map.
		/// </summary>
		private static volatile TimeZoneMap instance;
		private static readonly object syncRoot = new object();

		/// <summary>
		/// Retrieve Singleton instance
		/// </summary>
		public static TimeZoneMap Instance
		{
			get
			{
				// First check skips the lock once the map exists; the second check inside the lock
				// stops two threads both building it.
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
							instance = new TimeZoneMap();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// Throws rather than returning null when the code is unknown, including when its zone was
		/// skipped because this machine lacks it.
		/// </summary>
		public string StandardName(int _torriraTimeZoneID)
		{
			if (_TorriraTZID_To_MSTZID.ContainsKey(_torriraTimeZoneID))
				return _TorriraTZID_To_MSTZID[_torriraTimeZoneID];
			throw new Exception("Torrira TimezoneId " + _torriraTimeZoneID + " Not found");
		}

		/// <summary>
		/// Throws if the code is unmapped; FindSystemTimeZoneById can still throw if the zone was
		/// removed from the machine after the map was built.
		/// </summary>
		public TimeZoneInfo TimeZoneInfoByID(int _torriraTimeZoneID)
		{
			return TimeZoneInfo.FindSystemTimeZoneById(StandardName(_torriraTimeZoneID));
		}

		/// <summary>
		/// Codes 35 and 37 share "GTB Standard Time", so this reverse lookup returns whichever of
		/// them the dictionary enumerates first.
		/// </summary>
		public int TimeZoneIdByStandardName(string _standardName)
		{
			if (_TorriraTZID_To_MSTZID.ContainsValue(_standardName))
			{
				foreach (KeyValuePair<int, string> item in _TorriraTZID_To_MSTZID)
				{
					// ContainsValue has already required an exact match, but this loop uses a
					// substring test, so an earlier entry whose name contains the searched name
					// wins.
					if (item.Value.Contains(_standardName))
						return item.Key;
				}
			}
			throw new Exception("MS standard name " + _standardName + " Not found");
		}

		/// <summary>
		/// initialize torrira to .net timezone mapping
		/// </summary>
		public TimeZoneMap()
		{
			// Codes must stay unique because Add uses Dictionary.Add; a duplicate code throws
			// inside Add's try and is skipped without notice.
			Add(1, "Dateline Standard Time");						//UTC-12:00	
			Add(2, "UTC-11");										//UTC-11:00
			Add(3, "Hawaiian Standard Time");						//UTC-10:00
			Add(4, "Alaskan Standard Time");						//UTC-09:00
			Add(5, "Pacific Standard Time");						//UTC-08:00			
			Add(6, "Mountain Standard Time (Mexico)");				//Chihuahua, La Paz, Mazatlan
			Add(7, "Mountain Standard Time");						//UTC-07:00
			Add(8, "US Mountain Standard Time");					//Arizona
			Add(9, "Central Standard Time (Mexico)");				//Guadalajara, Mexico City, Monterrey
			Add(10, "Canada Central Standard Time");				//Saskatchewan
			Add(11, "Central America Standard Time");				//Central America			
			Add(12, "Central Standard Time");						//UTC-06:00	
			Add(13, "Eastern Standard Time");						//US Eastern, UTC-05:00			
			Add(14, "SA Pacific Standard Time");					//Bogota, Lima
			Add(15, "US Eastern Standard Time");					//Indiana (East)			
			Add(16, "Venezuela Standard Time");						//Caracas	
			Add(17, "Newfoundland Standard Time");					//UTC-03:30
			Add(18, "Pacific SA Standard Time");					//Santiago
			Add(19, "Atlantic Standard Time");						//UTC-04:00			
			Add(20, "E. South America Standard Time");				//Brazil (East), UTC-03:00			
			Add(21, "Greenland Standard Time");						// Greenland Standard Time
			Add(22, "Argentina Standard Time");						//Buenos Aires
			Add(23, "Mid-Atlantic Standard Time");					//UTC-02:00
			Add(24, "Azores Standard Time");						//UTC-01:00			
			Add(25, "Cape Verde Standard Time");					//Cape Verde
			Add(26, "Morocco Standard Time");						//Casablanca			
			Add(27, "GMT Standard Time");							//UTC, UTC+01:00
			Add(28, "Central Europe Standard Time");				//Prague			
			Add(29, "Central European Standard Time");				//Sarajevo			
			Add(30, "Romance Standard Time");						//Brussels
			Add(31, "W. Central Africa Standard Time");				//West Central Africa			
			Add(32, "W. Europe Standard Time");						//UTC+01:00
			Add(33, "South Africa Standard Time");					//Harare, Pretoria			
			Add(34, "Israel Standard Time");						//Israel			
			Add(35, "GTB Standard Time");							//Athens, Bucharest
			Add(36, "FLE Standard Time");							//Helsinki, Kiev
			// Same Windows zone as code 35, so both codes resolve to one TimeZoneInfo.
			Add(37, "GTB Standard Time");							//Bucharest
			Add(38, "Egypt Standard Time");							//Cairo			
			Add(39, "E. Africa Standard Time");						//UTC+03:00
			Add(40, "Arab Standard Time");							//Baghdad
			Add(41, "Arabic Standard Time");						//Kuwait, Riyadh
			Add(42, "Russian Standard Time");						//Moscow
			Add(43, "Afghanistan Standard Time");					//Kabul
			Add(44, "Arabian Standard Time");						//Abu Dhabi
			Add(45, "Azerbaijan Standard Time");					//Baku
			Add(46, "Iran Standard Time");							//Tehran			
			Add(47, "Ekaterinburg Standard Time");					//UTC+05:00			
			Add(48, "Pakistan Standard Time");						//Islamabad
			Add(49, "Sri Lanka Standard Time");						//Sri Jayawardenepura			
			Add(50, "Myanmar Standard Time");						//Mostly Myanmar, partially Cocos Islands
			Add(51, "N. Central Asia Standard Time");				//UTC+06:00			
			Add(52, "Nepal Standard Time");							//Nepal			
			Add(53, "India Standard Time");							//UTC+05:30
			Add(54, "Central Asia Standard Time");					//Astana
			Add(55, "North Asia Standard Time");					//UTC+07:00
			Add(56, "SE Asia Standard Time");						//Bangkok
			Add(57, "Singapore Standard Time");						//Kuala Lumpur
			Add(58, "Taipei Standard Time");						//Taipei
			Add(59, "North Asia East Standard Time");				//Ulaanbaatar
			Add(60, "China Standard Time");							//Beijing
			Add(61, "W. Australia Standard Time");					//UTC+08:00
			Add(62, "Yakutsk Standard Time");						//UTC+09:00			
			Add(63, "Korea Standard Time");							//Seoul			
			Add(64, "Tokyo Standard Time");							//UTC+09:00
			Add(65, "Vladivostok Standard Time");					//Magadan, Vladivostok			
			Add(66, "West Pacific Standard Time");					//UTC+10:00			
			Add(67, "Tasmania Standard Time");						//UTC+10:00
			Add(68, "AUS Central Standard Time");					//UTC+0930			
			Add(69, "AUS Eastern Standard Time");					//Aus Eastern Standard Time			
			Add(70, "Cen. Australia Standard Time");				//UTC+09:30
			Add(71, "E. Australia Standard Time");					//UTC+10:00			
			Add(72, "Central Pacific Standard Time");				//Honiara			
			Add(73, "Fiji Standard Time");							//Fiji
			Add(74, "New Zealand Standard Time");					//Auckland, UTC+12:00			
			Add(75, "Tonga Standard Time");							//Nuku'alofa
		}

		/// <summary>
		/// Any failure, whether an unknown zone id or a duplicate code, is swallowed so one bad
		/// entry cannot stop the map from loading.
		/// </summary>
		private void Add(int _torriraTZId, string _timeZoneId)
		{
			try
			{
				if (TimeZoneInfo.FindSystemTimeZoneById(_timeZoneId) != null)
					_TorriraTZID_To_MSTZID.Add(_torriraTZId, _timeZoneId);
			}
			catch (Exception)
			{
				//time zone not available on this machine, skip it.
			}
		}
	}
}
