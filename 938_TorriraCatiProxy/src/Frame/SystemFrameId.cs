using Torrira.CatiProxy.Parameter;
using Torrira.CatiProxy.AudioMonitoring;

namespace Torrira.CatiProxy.Frame
{
	/// <summary>
	/// System use 4 bytes Int to identify a message frame.
	/// All the python or C#classes inherit from IFrame interface
	/// to identiry Frame class type:
	/// login /onhook/monitor and response which are only sent to peer server
	/// </summary>
	public class SystemFrameId
	{
		/// <summary>
		/// User frame ids start above userframeid, so they never collide with these system ids.
		/// </summary>
		public const int replyframeid = 1;
		public const int nullframeid  = 2;
		public const int userframeid  = 1000;
		public SystemFrameId()
		{
		}
		
	}

}
