/*
 * Describes one version's update step: a version number, a comment and the scripts added in order
 * through AddScript. ScriptType and FileNames are derived from that list.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Installer
{
	/// <summary>
	/// Structure qui defnit un pas de mise à jour (version du scprit et le script sql a exécuter)
	/// </summary>
	public class VersionStep
    {
	
		
		public VersionStep(int _version, string _comment)
		{
			version=_version;
			comment=_comment;
		}
		public ScriptType ScriptType
		{
			get
			{ 
				// The first script's type stands for the whole step; an empty step reports Unknow.
				if (scripts.Count>0)
					return ((Script)scripts[0]).ScriptType	;
				else
					return ScriptType.Unknow;

			}
		}

        List<Script> scripts = new List<Script>();
		int version;
		string comment="";


        public string FileNames
		{
			get 
			{
                // Each name gets a "; " suffix, so a.sql and b.sql give "a.sql; b.sql; ", and an
                // empty step gives "".
                string retval = "";
				foreach (Script script in scripts)
				{
                    retval += script.FileName + "; ";
				}

				return retval;

				
			}
		}

		public void AddScript(Script _script)
		{
			scripts.Add(_script);	
		}

        public List<Script> Scripts
        {
            get { return scripts; }
        }

		public int Version
		{
			get { return version; }
		}

		public string Comment
		{
			get { return comment;}
		}
	}

}
