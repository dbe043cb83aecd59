/*
 * Describes one workstation as a data contract. It holds identity and status, folder, a
 * remote-access flag, computer name, and a monitoring IP address and port. It also holds a linked
 * Pronto entry and remote project, each by id and name, plus a station number with an automatic
 * flag, a time zone and a phone number.
 */
using System.Runtime.Serialization;
using System.Web;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.WorkStations
{
	[DataContract]
	public class WorkStation
	{
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		[DataTableSearchable]
		public string Name { get; set; }
		[DataMember]
		public int Status { get; set; }
		[DataMember]
		public bool AllowRemote { get; set; }
		[DataMember]
		public string ComputerName { get; set; }
		[DataMember]
		public string MonitoringIpAddress { get; set; }
		[DataMember]
		public int FolderId { get; set; }
		[DataMember]
		public string FolderName { get; set; }
		[DataMember]
		public int MonitoringPortNumber { get; set; }
		[DataMember]
		public int ProntoId { get; set; }
		[DataMember]
		public string ProntoName { get; set; }
		[DataMember]
		public int RemoteProject { get; set; }
		[DataMember]
		public string RemoteProjectName { get; set; }
		[DataMember]
		public bool StationAutomatic { get; set; }
		[DataMember]
		public int StationNo { get; set; }
		/// <summary>
		/// TimeZone is a string here, unlike the int TimeZone on User.
		/// </summary>
		[DataMember]
		public string TimeZone { get; set; }
		[DataMember]
		public string StationPhoneNumber { get; set; }
	}
}
