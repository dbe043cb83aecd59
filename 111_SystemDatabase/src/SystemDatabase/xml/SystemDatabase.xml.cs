/*
 * Declares one string constant meant to hold a schema version.
 */
namespace SystemDatabase.xml
{
	public struct Declarations {
		
		public const string SchemaVersion = "";
	}
}
