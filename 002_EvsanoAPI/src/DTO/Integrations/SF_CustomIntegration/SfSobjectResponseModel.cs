using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	/// <summary>
	/// This model represent the string content of response from SF, while calling Sobject service.
	/// </summary>
	public class SfSobjectResponseModel
	{
		/// <summary>
		/// Number of records matched in the query. Note that this isn't the number of records returned. 
		/// The total number of records in a single response is limited to 2,000 records.
		/// </summary>
		[JsonProperty(PropertyName = "totalSize")]
		public int TotalSize { get; set; }

		/// <summary>
		/// False if there are more records to retrieve.
		/// </summary>
		[JsonProperty(PropertyName = "done")]
		public bool Done { get; set; }

		/// <summary>
		/// When Salesforce is the data source, records contain an id property 
		/// with a value comprising of the SObject name and the record Salesforce object id. 
		/// Clients can open a tab and view the detail page of that record with this id normally.
		/// </summary>
		[JsonProperty(PropertyName = "records")]
		public Record[] RecordsCollection { get; set; }
	}


	/// <summary>
	/// This model represent the string content of each record within the records from SF, while calling Sobject service.
	/// </summary>
	public class Record
	{
		#region Public Properties 
		///<summary>
		/// Attributes containing the SalesForceObject type and URI to send service
		/// </summary>
		[JsonProperty(PropertyName = "attributes")]
		public SfSobjectAttributes Attributes { get; set; }

		/// <summary>
		/// Identifies which entry of the query in the Salesforce data source, 
		/// the record belongs to for parameterized and batch execution 
		/// </summary>
		[JsonProperty(PropertyName = "Id")]
		public string Id { get; set; }

		/// <summary>
		/// AccountId for this populate this column into Case
		/// </summary>
		[JsonProperty(PropertyName = "AccountId")]
		public string AccountId { get; set; }

		#endregion
	}

	/// <summary>
	/// This model represent the attributes string content make sure that all related attributes within the records from SF, while calling Sobject service.
	/// </summary>
	public class SfSobjectAttributes
	{
		#region Public Properties
		/// <summary>
		/// Identifies which entry of the query in the Salesforce data source, 
		/// the record belongs to for parameterized and batch execution 
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		public string Type { get; set; }

		/// <summary>
		/// URI of SF
		/// </summary>
		[JsonProperty(PropertyName = "url")]
		public string Url { get; set; }

		#endregion
	}
}
