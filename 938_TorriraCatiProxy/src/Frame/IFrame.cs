/*
 * Base for every request, reply and error frame. Subclasses fill the protected fields and store
 * serialized text through Set; callers read it back with Get and test the outcome through the
 * status code. Status starts at 1, so a frame reports success until a subclass, Status or Reason
 * changes it.
 */
using System;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;
namespace Torrira.CatiProxy.Frame
{
	/// <summary>
	/// Entend it for each response or request message class type
	/// </summary>
	public abstract class IFrame
	{
		// Message types
		public const int requestMesageType  = 1;
		public const int replyMessageType   = 2;
		public const int internalErrorType  = 3;
		
		
		// Common elements
		protected int m_iTransactionId;
		/// <summary>
		/// Zero until a subclass assigns one of the message type constants above.
		/// </summary>
		protected int m_iMessageType;
		protected int m_iFrameId;
		string m_szReason = "";
		protected string m_szMessage = "";
		protected string m_szCmdName = "";		
		protected string m_szUserContextId = "";
		protected int m_iStatus = 1;
		protected string m_szName = "";
		
		
		
		
		public IFrame(string szName, int iFrameId)
		{
			m_szName = szName;
			m_iFrameId = iFrameId;
		}
		/// <summary>
		/// Leaves the frame id at zero.
		/// </summary>
		public IFrame(string szName,int iStatus,string szReason)
		{
			m_szName = szName;
			m_szReason = szReason;
			m_iStatus = iStatus;
		}
		
		public string Get()
		{
			return m_szMessage;
		}
		public void Set(string szMessage)
		{
			m_szMessage = szMessage;
		}
		/// <summary>
		/// Counts characters of the stored text, not encoded bytes.
		/// </summary>
		public int GetLengh()
		{
			return m_szMessage.Length;
		}
		public void Reason(string reason)
		{
			m_szReason = reason;
		}
		public void Reason(int iStatus, string reason)
		{
			m_iStatus = iStatus;
			m_szReason = reason;
		}
		public void Parse()
		{
		}
		
		public string Name()
		{
			return m_szName;
		}
		
		public int Id()
		{
			return m_iTransactionId;
		}
		
		public virtual string getReason()
		{
			return m_szReason;
		}
		
		public virtual int  MessageType()
		{
			return m_iMessageType;
		}
		
		public virtual string getUserContextId()
		{
			return m_szUserContextId;
		}

		public virtual string getCmdName()
		{
			return m_szCmdName;
		}
		/// <summary>
		/// return login/logout/response/monitor response objects
		/// </summary>
		/// <returns></returns>
		public virtual object getResponseParameters()
		{
			// Default for frames that carry no parsed parameters.
			return null;
		}
		
		public virtual void Serialize(object parameter)
		{			
		}
		//Xml Serialization here
		public virtual void Serialize()
		{
		}

		/// <summary>
		/// Will be override by Response class message
		/// </summary>
		/// <returns></returns>
		public virtual bool isUnsolictedEvent()
		{
			return false;
		}
		/// <summary>
		/// virtual
		/// </summary>
		/// <returns></returns>
		public virtual bool isRequestSuccess()
		{
			bool bRet = false;
			// Statuses 1 and 3 count as success; any other value, such as the 2 set by failure
			// frames, does not.
			switch(m_iStatus)
			{
				case  1:
				case  3:
				bRet = true;
				break;
				
				default:
				break;				
			}
			return bRet;
		}
		
		/// <summary>
		/// virtual function
		/// </summary>
		/// <returns></returns>
		public virtual bool isSentSuccess()
		{
			bool bRet = false;
			// Applies the same 1-or-3 rule as isRequestSuccess; the two can be overridden
			// separately.
			int tmp = m_iStatus;
			switch(tmp)
			{
				case 1:
				case 3:
				bRet = true;
				break;
				default:
				bRet = false;
				break;
			}
			return bRet;
		}
		public void Status(int iStatus)
		{
			m_iStatus = iStatus;
		}

		public int Status()
		{
			return m_iStatus;
		}
		
		//2020/04/22 10:49:44
		public string getTimeStamp()
		{
			// Uses the sortable "s" format in UTC, with the T replaced by a space and the dashes
			// by slashes, giving yyyy/MM/dd HH:mm:ss.
			return DateTime.UtcNow.ToString("s").Replace('T',' ').Replace('-','/');
		}
		
	}
}
