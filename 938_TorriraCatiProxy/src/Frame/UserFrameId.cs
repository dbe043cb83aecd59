/*
 * Frame ids for user requests and responses, numbered from 1001 so they sit above
 * SystemFrameId.userframeid and the system ids.
 */
using Torrira.CatiProxy.Parameter;

namespace Torrira.CatiProxy.Frame
{
	class UserFrameId
	{
		public const int login            = 1001;
		public const int startmonitor     = 1002;
		public const int stopmonitor      = 1003;
		public const int logout           = 1004;
		public const int completesignon   = 1005;
		public const int response         = 1006;
		public const int getsupervisorprotject = 1007;
		
		public UserFrameId()
		{
		}
	}
}
