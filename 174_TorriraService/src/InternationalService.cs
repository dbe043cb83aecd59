namespace Torrira.Service
{
	/// <summary>
	/// This service is responsible for handling any task relating to international services (internalization, localization,...)
	/// </summary>
	public class InternationalService
	{
		/// <summary>
		/// The name to use to fetch the service in the service broker.
		/// </summary>
		public const string ServiceName = "InternationalService";

		/// <summary>
		/// Instance of the InternationalService.
		/// The only property of the service broker is to return the service instance based on a name. This could be a straight reference, a shared reference, a local instance etc... The service does not need to know.
		/// </summary>
		public static IInternationalService Instance
		{
			get
			{
				// Looked up on each access, with no caching; the cast throws if the registered
				// service is of another type.
				return (IInternationalService) ServiceBroker.Instance.GetService(InternationalService.ServiceName);
			}
		}
	}
}
