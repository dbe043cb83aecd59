/*
 * Turns request objects into XML strings and back with XmlSerializer. Writing uses the object's
 * runtime type, and reading uses the type the caller passes in.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Web;

using Torrira.Resources;
using Torrira.Reporting.ReportRenderer;
using Torrira.Data.Reporting;

namespace Torrira.Reporting
{
  public class RequestHelper
  {
    public static string SerializeRequest(object _request)
    {
      XmlSerializer serializer = new XmlSerializer(_request.GetType());
      
      StringBuilder sb = new StringBuilder();
      // Because it writes to a StringWriter, the XML declaration says utf-16.
      serializer.Serialize(new StringWriter(sb), _request);
      return sb.ToString();
    }
    
    public static object DeserializeRequest(string _requestXml, Type _requestType)
    {
      try
      {
      XmlSerializer serializer = new XmlSerializer(_requestType);
      return serializer.Deserialize(new StringReader(_requestXml));
      }
      catch (Exception ex)
      {
        ReportLog.Logger.ErrorException(ex.Message, ex);
        throw new Exception(Manager.SessionInformationProvider.Translate("ReportDefinitionInvalid"));
      }
    }
  }
}
