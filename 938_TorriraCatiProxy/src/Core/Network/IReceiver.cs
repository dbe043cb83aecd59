/*
 * Base receiver with empty virtual hooks for an incoming frame, a link going down and a link
 * coming up; subclasses override only the events they handle.
 */
using Torrira.CatiProxy.Frame;

namespace Torrira.CatiProxy.Core.Network
{
	public class IReceiver
	{
		public virtual void Receive(IFrame messsage)
		{
		}
		public virtual void LinkDown(string szPeerName, string szReason)
		{
		}
		public virtual void LinkUp(string szPeerName)
		{
		}
	}
}
