/*
 * Holds a mention's value and optional open end, which Json.NET writes under the short keys "v"
 * and "oe". Setters store raw text, getters return it trimmed, and null stays null.
 */
using Newtonsoft.Json;
using System;

namespace Evsano.API
{
	[Serializable]
	public class Mention
	{
		/// <summary>
		/// The mention number an action writes when it names none: the first, mentions being numbered from 1.
		/// </summary>
		public const int Any = 1;

		/// <summary>
		/// Both fields start empty, so an instance from the parameterless constructor reads back ""
		/// rather than null.
		/// </summary>
		private string mentionValue = "";
		private string openEnd = "";
		public Mention()
		{

		}

		/// <summary>
		/// Passes a null open end, so OpenEnd returns null here.
		/// </summary>
		public Mention(string _value) : this(_value, null) { }

		public Mention(string _value, string _openEnd)
		{
			mentionValue = _value;
			openEnd = _openEnd;
		}

		[JsonProperty(PropertyName = "v")]
		public string Value
		{
			get
			{
				if (mentionValue != null)
				{
					// For example, " abc " reads back as "abc".
					return mentionValue.Trim();
				}
				else
				{
					return null;
				}
			}
			set
			{
				mentionValue = value;
			}
		}

		[JsonProperty(PropertyName = "oe")]
		public string OpenEnd
		{
			get
			{
				if (openEnd != null)
				{
					return openEnd.Trim();
				}
				else
				{
					return null;
				}
			}
			set
			{
				openEnd = value;
			}
		}
	}
}
