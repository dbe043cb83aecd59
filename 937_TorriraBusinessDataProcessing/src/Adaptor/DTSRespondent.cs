/*
 * Holds one respondent's data in three stores: keyed values, a list of question responses and a
 * list of calls. Values live in one Hashtable keyed "key:row", and row 1 is used whenever no row
 * is given. SetValue also records the highest row written per key in a second table, which
 * GetMaxRowForKey reads. GetEntriesCount instead probes rows from 1 upward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evsano.API;

namespace Torrira.Business.DataProcessing.Adaptor
{
	public class DTSRespondent
	{
		public DTSRespondent()
		{

		}

		private string version = string.Empty;

		/// <summary>
		/// Highest row written through SetValue for each key. A key that is absent reads as 1.
		/// </summary>
		private Hashtable keysMaxRow = new Hashtable();
		/// <summary>
		/// Responses are dropped unless the question, matrix and mention are all non-blank; content
		/// and opened are not checked. Trim is called on those three, so they must not be null.
		/// </summary>
		public void AddResponse(string _rpsQuestion, string _rpsmatrix, string _rpsmention, string _rpscontent, string _rpsopened)
		{
			if (_rpsQuestion.Trim() != string.Empty && _rpsmatrix.Trim() != string.Empty && _rpsmention.Trim() != string.Empty)
			{
				responses.Add(new ResResponse(_rpsQuestion, _rpsmatrix, _rpsmention, _rpscontent, _rpsopened));
			}
		}

		/// <summary>
		/// Returns the total number of entries for a given key
		/// </summary>
		/// <param name="_key">The key.</param>
		/// <returns>The count</returns>
		public int GetEntriesCount(string _key)
		{
			// Counts only the contiguous run of rows from 1. For example, with rows 1, 2 and 4 set
			// it returns 2, and with no row 1 it returns 0.
			int index = 1;
			bool test = this.ContainsHashKey(_key, index);
			while (test)
			{
				index++;
				test = this.ContainsHashKey(_key, index);
			}

			return index - 1;
		}


		public bool ContainsHashKey(string _key, int _row)
		{
			return _value.ContainsKey(this.GetHashKey(_key, _row));
		}

		private List<ResResponse> responses = new List<ResResponse>();

		public void RemoveResponse(ResResponse _item)
		{
			responses.Remove(_item);
		}

		public IEnumerable<ResResponse> Responses { get { return responses; } }

		private void SetKeyRow(string _key, int _row)
		{
			int currentMax = this.GetMaxRowForKey(_key);
			if (_row > currentMax)
			{
				keysMaxRow[_key] = _row;
			}
		}

		/// <summary>
		/// Key "Q1" with row 2 becomes "Q1:2"; every read and write goes through this format.
		/// </summary>
		private string GetHashKey(string _key, int _row)
		{
			return _key + ":" + _row.ToString();
		}

		private List<RespondentCall> calls = new List<RespondentCall>();

		/// <summary>
		/// Composite-key store shared by GetValue, SetValue, Add and GetValueAsObject.
		/// </summary>
		private Hashtable _value = new Hashtable();

		public void AddCall(int no, DateTime callDateTime, int callDuration, string callResult, string callStartQuestion, string callEndQuestion, DeviceType deviceType, DeviceOS deviceOs, string deviceOsVersion, DeviceBrowserType deviceBrowserType, string deviceBrowserVersion, decimal locationlongitude, decimal locationlatitude)
		{
			calls.Add(new RespondentCall(no, callDateTime, callDuration, callResult, callStartQuestion, callEndQuestion, deviceType, deviceOs, deviceOsVersion, deviceBrowserType, deviceBrowserVersion, locationlongitude, locationlatitude));
		}

		public int CallCount { get { return calls.Count; } }

		public IEnumerable<RespondentCall> Calls { get { return calls; } }

		public virtual string GetValue(string _key)
		{
			return this.GetValue(_key, 1);
		}

		public virtual string GetValue(string _key, int _row)
		{
			string fullKey = this.GetHashKey(_key, _row);
			object obj = _value[fullKey];
			// Missing keys and stored nulls both come back as an empty string.
			if (obj == null)
			{
				return "";
			}
			else
			{
				return obj.ToString();
			}
		}

		/// <summary>
		/// Writes row 1 directly and skips SetKeyRow. It also stores the object itself, so
		/// GetValueAsObject returns it uncast while GetValue returns its ToString().
		/// </summary>
		public void Add(string _key, object _newValue)
		{
			string fullKey = this.GetHashKey(_key, 1);
			_value[fullKey] = _newValue;
		}

		public virtual void SetValue(string _key, string _newValue)
		{
			this.SetValue(_key, 1, _newValue);
		}

		public virtual void SetValue(string _key, int _row, string _newValue)
		{
			// Updates the max row before storing. Writing row 3 to a key whose max is 1 raises the
			// max to 3, while a lower row never reduces it.
			this.SetKeyRow(_key, _row);
			string fullKey = this.GetHashKey(_key, _row);

			_value[fullKey] = _newValue;
		}

		public virtual object GetValueAsObject(string _key, object _default)
		{
			return this.GetValueAsObject(_key, 1, _default);
		}

		public virtual object GetValueAsObject(string _key, int _row, object _default)
		{
			string fullKey = this.GetHashKey(_key, _row);
			object obj = _value[fullKey];
			// A stored null is treated the same as a missing key and yields the default.
			if (obj == null)
			{
				return _default;
			}
			else
			{
				return obj;
			}
		}


		public int GetMaxRowForKey(string _key)
		{
			object result = keysMaxRow[_key];
			if (result == null)
			{
				return 1;
			}
			else
			{
				return (int)result;
			}
		}

		/// <summary>
		/// Plain snapshot of one call; every property is set only by the constructor.
		/// </summary>
		public class RespondentCall
		{
			public RespondentCall(int no, DateTime callDateTime, int callDuration, string callResult, string callStartQuestion, string callEndQuestion, DeviceType deviceType, DeviceOS deviceOs, string deviceOsVersion, DeviceBrowserType deviceBrowserType, string deviceBrowserVersion, decimal locationLongitude, decimal locationLatitude)
			{
				this.No = no;
				this.CallDateTime = callDateTime;
				this.CallDuration = callDuration;
				this.CallResult = callResult;
				this.CallStartQuestion = callStartQuestion;
				this.CallEndQuestion = callEndQuestion;
				this.DeviceType = deviceType;
				this.DeviceOs = deviceOs;
				this.DeviceOsVersion = deviceOsVersion;
				this.DeviceBrowser = deviceBrowserType;
				this.DeviceBrowserVersion = deviceBrowserVersion;
				this.LocationLongitude = locationLongitude;
				this.LocationLatitude = locationLatitude;
			}

			public int No { get; private set; }
			public DateTime CallDateTime { get; private set; }
			public int CallDuration { get; private set; }
			public string CallResult { get; private set; }
			public string CallStartQuestion { get; private set; }
			public string CallEndQuestion { get; private set; }
			public DeviceType DeviceType { get; private set; }
			public DeviceOS DeviceOs { get; private set; }
			public string DeviceOsVersion { get; private set; }
			public DeviceBrowserType DeviceBrowser { get; private set; }
			public string DeviceBrowserVersion { get; private set; }
			public decimal LocationLongitude { get; private set; }
			public decimal LocationLatitude { get; private set; }
		}

		/// <summary>
		/// Read-only response record. RemoveResponse finds an instance by reference, since no
		/// equality override is declared here.
		/// </summary>
		public class ResResponse
		{
			private string rpsQuestion;
			public string RpsQuestion { get { return this.rpsQuestion; } }

			private string rpsMatrix;
			public string RpsMatrix { get { return this.rpsMatrix; } }

			private string rpsMention;
			public string RpsMention { get { return this.rpsMention; } }

			private string rpsContent;
			public string RpsContent { get { return this.rpsContent; } }

			private string rpsOpened;
			public string RpsOpened { get { return this.rpsOpened; } }

			public ResResponse(string _rpsQuestion, string _rpsmatrix, string _rpsmention, string _rpscontent, string _rpsopened)
			{
				this.rpsQuestion = _rpsQuestion;
				this.rpsMatrix = _rpsmatrix;
				this.rpsMention = _rpsmention;
				this.rpsContent = _rpscontent;
				this.rpsOpened = _rpsopened;
			}
		}
	}
}
