/*
 * Flattens an XML tree into a Hashtable of dotted keys and string values, then serves them through
 * typed getters. The file, XmlDocument and section-handler paths all go through ReadRootXmlNode
 * and the recursive ReadXmlNode; the dictionary constructor copies entries directly. Keys join
 * element names below the root with dots, and attributes add a last segment. Subset and GetKeys
 * select keys by prefix, so a service sees only its own branch with the prefix stripped.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Configuration;
using VxNetString;

namespace Torrira.Service
{
	/// <summary>
	/// Basic configuration implementation providing our type of
	/// configuration hierarchy based on attributes.
	/// </summary>
	public class Configuration : IConfiguration, IConfigurationSectionHandler
	{
		/// <summary>
		/// Maps each dotted key to its string value; the readers fill it, and the getters and
		/// Subset read it.
		/// </summary>
		private Hashtable _properties = new Hashtable();

		public Configuration()
		{
		}

		public Configuration(string file)
		{
			ReadXmlFile(file);
		}

		public Configuration(XmlDocument _doc)
		{
			// The document element's own name never appears in a key; keys start at its children.
			ReadRootXmlNode(_doc.DocumentElement);

		}


		public Configuration(IDictionary properties)
		{
			_properties = new Hashtable(properties);
		}

		private void ReadXmlFile(string file)
		{
			XmlDocument doc = new XmlDocument();

			try
			{
				doc.Load(file);
			}
			catch (Exception e)
			{
				FileInfo finfo = new FileInfo(file);
				// The new exception names only the file, not its directory, and carries the inner
				// message as text.
				throw new Exception("Error reading " + finfo.Name + ": " + e.Message);
			}

			ReadRootXmlNode(doc.DocumentElement);
		}

		private void ReadRootXmlNode(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				ReadXmlNode(child.Name, child);
			}
		}


		/// <summary>
		/// For &lt;Db host="h"&gt;&lt;port&gt;5&lt;/port&gt;&lt;/Db&gt; under the root, this stores
		/// Db.host = h, recurses to store Db.port = 5, then stores Db = "" because Db has no direct
		/// text. Non-element nodes such as comments return without storing anything.
		/// </summary>
		private void ReadXmlNode(string _key, XmlNode _node)
		{
			string value = String.Empty;

			bool _encrypt = false;

			if (_node.NodeType == XmlNodeType.Element)
			{
				if (_node.Attributes != null)
				{
					// Read attributes first, then child elements. This
					// allows to ignore empty text nodes (e.g. whitespace)
					foreach (XmlAttribute attr in _node.Attributes)
					{

						// Attributes go through SetString, so a repeated attribute path overwrites
						// the earlier value instead of being joined.
						SetString(_key + "." + attr.Name, attr.Value);

						// The name is compared ignoring case, and the attribute is still stored as
						// an ordinary key above.
						if (String.Compare("TorriraEncryption", attr.Name, true) == 0)
						{
							string TorriraEncryptPref = attr.Value.Trim().ToLower();

							_encrypt = String.Compare("yes", TorriraEncryptPref, true) == 0 ||
								String.Compare("true", TorriraEncryptPref, true) == 0 ||
								String.Compare("on", TorriraEncryptPref, true) == 0 ||
								String.Compare("1", TorriraEncryptPref, true) == 0;
						}
					}
				}
				if (_node.ChildNodes != null)
				{
					foreach (XmlNode child in _node.ChildNodes)
					{
						if (child.NodeType == XmlNodeType.Text)
						{
							// Only direct text children form this element's value; text inside
							// child elements goes to their own keys.
							value += child.Value;
						}
						else
						{

							ReadXmlNode(_key + "." + child.Name, child);
						}
					}
				}
			}
			else
			{
				return;
			}

			if (_encrypt)
			{
				// Applies only to this element's own text, not to its attributes or child
				// elements, which are already stored.
				value = Util.Method_2(value, false);
			}

			// Repeated elements at one path are joined: two <host> elements holding a and b give
			// "a, b", which GetStringArray splits back.
			AppendString(_key, value.Trim());
		}

		private void SetString(string key, string value)
		{
			_properties[key] = value;
		}

		private void AppendString(string key, string value)
		{
			if (_properties.ContainsKey(key))
			{
				_properties[key] = _properties[key]?.ToString() + ", " + value;
			}
			else
			{
				_properties[key] = value;
			}
		}

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder();
			foreach (string k in _properties.Keys)
			{
				sb.Append(k);
				sb.Append(" = ");
				sb.Append(_properties[k]);
				sb.Append("\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Section-handler entry point: fills this instance from the section's children and returns
		/// it, ignoring parent and configContext.
		/// </summary>
		public object Create(object parent, object configContext, XmlNode section)
		{
			ReadRootXmlNode(section);
			return this;
		}

		///////////////////////
		// IConfiguration implementation
		///////////////////////
		public Hashtable Properties
		{
			get { return _properties; }
		}

		/// <summary>
		/// Copies every key under baseKey with the prefix and dot removed, so with baseKey Db the
		/// key Db.port becomes port. The key Db itself is left out because GetKeys requires the
		/// trailing dot. Values go in through SetString, so nothing is joined again.
		/// </summary>
		public IConfiguration Subset(string baseKey)
		{
			Configuration subset = new Configuration();

			foreach (string fullKey in GetKeys(baseKey))
			{
				string value = GetString(fullKey);

				// The +1 removes the "." after the base key
				string newKey = fullKey.Substring(baseKey.Length + 1);
				subset.SetString(newKey, value);
			}

			return subset;
		}

		public bool IsEmpty()
		{
			return _properties.Count == 0;
		}

		public bool ContainsKey(string key)
		{
			return _properties.ContainsKey(key);
		}

		public string[] GetKeys(string baseKey)
		{
			ArrayList matchingKeyList = new ArrayList();

			foreach (string key in _properties.Keys)
			{
				// The dot keeps base key Db from also matching a sibling such as DbBackup.
				if (key.StartsWith(baseKey + "."))
				{
					matchingKeyList.Add(key);
				}
			}

			return (string[])matchingKeyList.ToArray(typeof(string));
		}

		public string[] GetKeys()
		{
			ArrayList matchingKeyList = new ArrayList(_properties.Keys);
			return (string[])matchingKeyList.ToArray(typeof(string));
		}

		public bool GetBoolean(string key)
		{
			// A missing key gives an empty string and so false; matching ignores case but not
			// surrounding spaces.
			string value = GetString(key).ToLower();
			return value == "1" || value == "true" || value == "yes" || value == "on";
		}

		public bool GetBoolean(string key, bool defaultValue)
		{
			// The default covers only a missing key; a present value always goes through the
			// converting overload.
			if (!_properties.ContainsKey(key)) return defaultValue;
			return GetBoolean(key);
		}

		public double GetDouble(string key)
		{
			// Converts with the current culture; an empty or malformed value throws
			// FormatException.
			return Convert.ToDouble(GetString(key));
		}

		public double GetDouble(string key, double defaultValue)
		{
			if (!_properties.ContainsKey(key)) return defaultValue;
			return GetDouble(key);
		}

		public float GetFloat(string key)
		{
			// Parsed as decimal, then narrowed to float.
			return (float)Convert.ToDecimal(GetString(key));
		}

		public float GetFloat(string key, float defaultValue)
		{
			if (!_properties.ContainsKey(key)) return defaultValue;
			return GetFloat(key);
		}

		public int GetInt(string key)
		{
			return Convert.ToInt32(GetString(key));
		}

		public int GetInt(string key, int defaultValue)
		{
			var valueString = defaultValue;

			if (!_properties.ContainsKey(key)) return defaultValue;

			_ = int.TryParse(GetString(key), out valueString);

			return valueString;
		}

		public long GetLong(string key)
		{
			return Convert.ToInt64(GetString(key));
		}

		public long GetLong(string key, long defaultValue)
		{
			if (!_properties.ContainsKey(key)) return defaultValue;
			return GetLong(key);
		}

		public short GetShort(string key)
		{
			return Convert.ToInt16(GetString(key));
		}

		public short GetShort(string key, short defaultValue)
		{
			if (!_properties.ContainsKey(key)) return defaultValue;
			return GetShort(key);
		}

		public string GetString(string key)
		{
			if (_properties.ContainsKey(key))
			{
				// The value is cast, so a non-string entry from the dictionary constructor would
				// throw InvalidCastException here.
				return (string)_properties[key];
			}

			return String.Empty;
		}

		public string GetString(string key, string defaultValue)
		{
			if (!_properties.ContainsKey(key)) return defaultValue;
			return GetString(key);
		}

		/**
		 * Splits the String and returns it as an String[] Array. The separator is a comma.
		 */
		public string[] GetStringArray(string key)
		{
			ArrayList list = new ArrayList();

			//remove the whitespaces with the trim method
			foreach (string s in GetString(key).Split(new [] { ',' }))
			{
				// Each piece is trimmed, so "a, b" gives a and b; a missing key yields one empty
				// element, not an empty array.
				list.Add(s.Trim());
			}

			return (string[])list.ToArray(typeof(string));
		}
	}
}
