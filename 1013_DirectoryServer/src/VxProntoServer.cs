/*
 * Reads up to ten line groups from the item's server page. For each non-empty group it takes a
 * display name from the group's Name="..." text, falling back to the 1-based slot number. The
 * arrays are returned directly, so callers share the same storage.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxProntoServer.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxProntoServer : DirectoryItem, IVxProntoServer
	{
		/// <summary>
		/// Slots 0 to 9 match Lines.Group[0] to Lines.Group[9]; an empty slot holds an empty string
		/// and leaves its name unset.
		/// </summary>
		private string[] _lineGroup = new string[10];
		private string[] _lineGroupName = new string[10];

		public VxProntoServer() : this (null,0)
		{
		}

		public VxProntoServer(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);

			ISortedListEx pitems = _dirsrvclient.GetItemPageProperties(id, VxSvrPageKind.PAGEKIND_PRONTO180SERVER);
			string pn = "Lines.Group[{0}]";
			Regex r;
			Match m;
			
			for (int i = 0; i < 10; i++)
			{
				string propName = String.Format(pn, i);

				_lineGroup[i] = pitems[propName,""];
				if (_lineGroup[i] != "")
				{
					// The greedy .* runs to the last quote, so Name="North" Type="A" yields North"
					// Type="A as the name.
					r = new Regex("Name=[\"](?<namevalue>.*)[\"]");
					m = r.Match(_lineGroup[i]);
					if (m.Success) 
					{
						_lineGroupName[i] = m.Groups["namevalue"].Value;
					}
					else
					{
						// When there is no Name match, slot 0 is named 1 and slot 9 is named 10.
						_lineGroupName[i] = Convert.ToString(i+1);
					}                               
				}
			}
		}

		public string[] LineGroup
		{
			get { return this._lineGroup; }
		}

		public string[] LineGroupName
		{
			get { return this._lineGroupName;}
		}
	}
}
