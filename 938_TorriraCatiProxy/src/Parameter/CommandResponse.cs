/*
 * Its constructor accepts an XML document but reads nothing from it.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Torrira.CatiProxy.Parameter
{
	class CommandResponse
	{
		public CommandResponse(XmlDocument document)
		{
		}
	}
}
