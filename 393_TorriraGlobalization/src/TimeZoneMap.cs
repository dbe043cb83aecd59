/*
 * Maps numeric time-zone ids 1 to 76 to Windows time-zone identifiers and back, and turns an id
 * into a TimeZoneInfo. The shared Instance builds the map once. The constructor registers each
 * pair through Add, which keeps a pair only when the local system can find that zone, so a machine
 * may end up with fewer than 76 entries. StandardName and TimeZoneInfoById read that filtered map
 * and throw for an absent id, and TimeZoneIdByStandardName does the reverse lookup over the same
 * entries.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Globalization
{
    public class TimeZoneMap
    {
        /// <summary>
        /// volatile so a thread passing the unlocked null check sees a fully built instance, not a
        /// half-published reference.
        /// </summary>
        static volatile TimeZoneMap instance;
        static readonly object SyncRoot = new Object();

        /// <summary>
        /// Filled only by the constructor through Add; nothing shown changes it afterward.
        /// </summary>
        readonly Dictionary<int, string> _TorriraTZID_To_MSTZID = new Dictionary<int, string>();

        public  static TimeZoneMap Instance
        {
           
            get 
            {
                // The outer check skips the lock once the instance exists.
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        // The second check, under the lock, stops two threads that both saw null
                        // from each building a map.
                        if (instance == null)
                            instance = new TimeZoneMap();
                    }
                }
                return instance;
            }
        }
      /// <summary>
      /// Throws a plain Exception for an id not in the map, including an id whose zone the system
      /// could not find when the map was built.
      /// </summary>
      public string StandardName(int _torriraTimeZoneId)
        {
            if (_TorriraTZID_To_MSTZID.ContainsKey(_torriraTimeZoneId))
                return _TorriraTZID_To_MSTZID[_torriraTimeZoneId];

            throw new Exception("Torrira TimezoneId " + _torriraTimeZoneId.ToString() + " Not found");
        }

        /// <summary>
        /// Gets the Timezone Info, given the torrira timezone Id
        /// </summary>
        /// <param name="_torriraTimeZoneId">The torrira timezone Id</param>
        /// <returns>TimeZone Information</returns>
        public TimeZoneInfo TimeZoneInfoById(int _torriraTimeZoneId)
        {
            // StandardName throws first for an unknown id, so FindSystemTimeZoneById only receives
            // names that were found during construction.
            return TimeZoneInfo.FindSystemTimeZoneById(StandardName(_torriraTimeZoneId));
        }


        /// <summary>
        /// Returns the unique torrira database identifier of the microsoft timezoneId
        /// </summary>
        /// <param name="_timeZoneID"></param>
        /// <returns></returns>
        public int TimeZoneIdByStandardName(string _timeZoneID)
        {
            // ContainsValue needs an exact name. The loop then returns the first entry, in
            // enumeration order, whose name contains the argument. Ids 35 and 37 both hold "GTB
            // Standard Time", so that name resolves to only one of them.
            if (_TorriraTZID_To_MSTZID.ContainsValue(_timeZoneID))
            {
                foreach (KeyValuePair<int, string> item in _TorriraTZID_To_MSTZID)
                {
                    if (item.Value.Contains(_timeZoneID))
                        return item.Key;
                }
            }
            // Reached when the argument is not exactly one of the stored names.
            throw new Exception("MS Time zone Id  " + _timeZoneID + " Not found");

        }
      
        /// <summary>
        /// Public, so each direct construction builds and checks its own map; Instance shares a
        /// single one.
        /// </summary>
        public TimeZoneMap() 
        {
            Add(1, "Dateline Standard Time");
            Add(2, "UTC-11");
            Add(3, "Hawaiian Standard Time");
            Add(4, "Alaskan Standard Time");
            Add(5, "Pacific Standard Time");
            Add(6, "Mountain Standard Time (Mexico)");
            Add(7, "Mountain Standard Time");
            Add(8, "US Mountain Standard Time");
            Add(9, "Central Standard Time (Mexico)");
            Add(10, "Canada Central Standard Time");
            Add(11, "Central America Standard Time");
            Add(12, "Central Standard Time");
            Add(13, "Eastern Standard Time");
            Add(14, "SA Pacific Standard Time");
            Add(15, "US Eastern Standard Time");
            Add(16, "Venezuela Standard Time");
            Add(17, "Newfoundland Standard Time");
            Add(18, "Pacific SA Standard Time");
            Add(19, "Atlantic Standard Time");
            Add(20, "E. South America Standard Time");
            Add(21, "Greenland Standard Time");
            Add(22, "Argentina Standard Time");
            Add(23, "Mid-Atlantic Standard Time");
            Add(24, "Azores Standard Time");
            Add(25, "Cape Verde Standard Time");
            Add(26, "Morocco Standard Time");
            Add(27, "GMT Standard Time");
            Add(28, "Central Europe Standard Time");
            Add(29, "Central European Standard Time");
            Add(30, "Romance Standard Time");
            Add(31, "W. Central Africa Standard Time");
            Add(32, "W. Europe Standard Time");
            Add(33, "South Africa Standard Time");
            Add(34, "Israel Standard Time");
            Add(35, "GTB Standard Time");
            Add(36, "FLE Standard Time");
            // Repeats the name used for 35. The keys differ, so both entries are kept.
            Add(37, "GTB Standard Time");
            Add(38, "Egypt Standard Time");
            Add(39, "E. Africa Standard Time");
            Add(40, "Arab Standard Time");
            Add(41, "Arabic Standard Time");
            Add(42, "Russian Standard Time");
            Add(43, "Afghanistan Standard Time");
            Add(44, "Arabian Standard Time");
            Add(45, "Azerbaijan Standard Time");
            Add(46, "Iran Standard Time");
            Add(47, "Ekaterinburg Standard Time");
            Add(48, "Pakistan Standard Time");
            Add(49, "Sri Lanka Standard Time");
            Add(50, "Myanmar Standard Time");
            Add(51, "N. Central Asia Standard Time");
            Add(52, "Nepal Standard Time");
            Add(53, "India Standard Time");
            Add(54, "Central Asia Standard Time");
            Add(55, "North Asia Standard Time");
            Add(56, "SE Asia Standard Time");
            Add(57, "Singapore Standard Time");
            Add(58, "Taipei Standard Time");
            Add(59, "North Asia East Standard Time");
            Add(60, "China Standard Time");
            Add(61, "W. Australia Standard Time");
            Add(62, "Yakutsk Standard Time");
            Add(63, "Korea Standard Time");
            Add(64, "Tokyo Standard Time");
            Add(65, "Vladivostok Standard Time");
            Add(66, "West Pacific Standard Time");
            Add(67, "Tasmania Standard Time");
            Add(68, "AUS Central Standard Time");
            Add(69, "AUS Eastern Standard Time");
            Add(70, "Cen. Australia Standard Time");
            Add(71, "E. Australia Standard Time");
            Add(72, "Central Pacific Standard Time");
            Add(73, "Fiji Standard Time");
            Add(74, "New Zealand Standard Time");
            Add(75, "Tonga Standard Time");
            Add(76, "UTC");
        }

        void Add(int _torriraTzId, string _timeZoneID)
        {
            try
            {
                // FindSystemTimeZoneById throws when the system has no zone with that identifier.
                // The empty catch discards that, so the id is simply left out of the map.
                if (TimeZoneInfo.FindSystemTimeZoneById(_timeZoneID) != null)
                {
                    // Dictionary.Add would throw on a repeated key, and that exception would also
                    // be swallowed; the ids passed by the constructor are all distinct.
                    _TorriraTZID_To_MSTZID.Add(_torriraTzId, _timeZoneID);
                }
            }
            catch 
            {
            }
        }
        
        
    }
}
