/*
 * Error frame for runtime exceptions: message type 3 and status 2 make both success checks return
 * false, and the error text is kept separately.
 */
namespace Torrira.CatiProxy.Frame
{
	/// <summary>
	/// Use in case of runtime exception
	/// </summary>
	 public class NullFrame:IFrame
	 {
	 	string m_szErrorMessage = null;
	 	public NullFrame(string szMessage, string reason):base("NullFrame",SystemFrameId.nullframeid)
	 	{
	 		m_szErrorMessage = szMessage;
	 		m_iMessageType = 3;
	 		m_iStatus = 2;
	 		m_szCmdName = "NullFrame";
	 		this.Reason(reason);
	 	}
	 	
	 	public string getMessage()
	 	{
	 		return m_szErrorMessage;
	 	}
	}
	
}
