/*
 * Composite key naming one zip file of a module within a server-role patch. Two keys match only
 * when the id, the module and the file name all agree.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
	public class PatchDetailZipFileKey: IEquatable<PatchDetailZipFileKey>
	{
		public int serverRolePatchId = -1;
		public string moduleName;
		public string zipFileName;
		
		public PatchDetailZipFileKey(int _serverRolePatchId, string _moduleName, string _zipFileName)
		{
			serverRolePatchId = _serverRolePatchId;
			moduleName = _moduleName;
			zipFileName = _zipFileName;
		}

		public override int GetHashCode()
		{
			return (serverRolePatchId.ToString() + "|" + moduleName + "|" + zipFileName).GetHashCode();
		}
		public override bool Equals(object obj)
		{
			return Equals(obj as PatchDetailZipFileKey);
		}
		public bool Equals(PatchDetailZipFileKey obj)
		{
			// String == compares ordinally and case-sensitively, so "A.zip" and "a.zip" are
			// different keys.
			return obj != null && obj.serverRolePatchId == serverRolePatchId && obj.moduleName == moduleName && obj.zipFileName == zipFileName;
		}
	}
}
