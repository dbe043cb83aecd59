/*
 * Holds the I/O state of one socket: a byte buffer with its length and read offset, an error text,
 * and an auto-reset event. One thread blocks in Wait until another calls Signal, which also
 * records whether the link is still connected. The Set overloads prepare either an outgoing framed
 * message, a receive buffer of a given size, or a body buffer sized from a five-digit length
 * header.
 */
using System;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Runtime.Remoting.Lifetime;


using Torrira.CatiProxy.Core.Trace;

namespace Torrira.CatiProxy.Core.Network
{
	public class SocketIOSocketState
	{
		private byte[] m_Buffer;
		private int m_iLength;
		private int m_iOffset;
		private AutoResetEvent m_hEvent;
		private Boolean m_bConnected = true;
		private string m_Error = "";
		private Socket m_hSocket;
		private Boolean m_bGeneralException;

		private TorriraLogger m_Logger;

		public const bool connected = true;
		public const bool disconnected = false;
		
		public SocketIOSocketState(Socket hSocket,TorriraLogger Logger)
		{
			m_Logger = Logger;
			m_hEvent = new AutoResetEvent(false);
			m_hSocket = hSocket;
		}
		/// <summary>
		/// Closes the event handle when the object is collected.
		/// </summary>
		~SocketIOSocketState(){
			if (m_hEvent != null) {
				m_hEvent.Close ();
				m_hEvent = null;
			}
		}
		public TorriraLogger getLogger()
		{
			return m_Logger;
		}
		/// <summary>
		/// Returns "ip:port" of the remote end, or an empty string after logging when the socket is
		/// closed or the endpoint cannot be read.
		/// </summary>
		public string getPeer()
		{
			string szPeerName ="";
			try{
				IPEndPoint remote = (IPEndPoint)m_hSocket.RemoteEndPoint;
				szPeerName = string.Format("{0}:{1}", remote.Address.ToString(), remote.Port.ToString());
			}catch(System.ObjectDisposedException ex){
				m_Logger._warning ("SocketIOSocketState.getPeer> Not able to get peer server address. The socket descriptor might be closed -- error: {0}", ex.Message);
			}catch(System.Exception ex){
				m_Logger._error ("SocketIOSocketState.getPeer> not able to get peer server address -- error: {0}", ex.Message);
			}
			return szPeerName;
		}

		public string error()
		{
			return m_Error;
		}

		public Boolean isGeneralException()
		{
			return m_bGeneralException;
		}


		/// <summary>
		/// m_Error is cleared first, so a format string that fails to format leaves it empty rather
		/// than holding an earlier message.
		/// </summary>
		public void _error(Boolean bGeneralException, string fmt, params Object[]paramlist)
		{
			this.m_bGeneralException	= bGeneralException;
			
			m_Error						= string.Empty;

			try
			{
				this.m_Error                = string.Format(fmt, paramlist);
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
		}
		
		/// <summary>
		/// Blocks until Signal sets the event; the auto-reset event releases one waiter and resets
		/// itself, and the caller then gets the connected flag recorded by Signal.
		/// </summary>
		public Boolean Wait()
		{
			m_hEvent.WaitOne();
			return m_bConnected;
		}

		public Socket getSocket()
		{
			return m_hSocket;
		}

		/// <summary>
		/// The length header counts the whole frame, including its own five digits and the trailing
		/// EOT byte. Example: body "ABC" gives a 9-byte buffer "00009" + "ABC" + 0x04. ASCII
		/// encoding turns characters outside ASCII into '?'.
		/// </summary>
		public void Set(string Buffer)
		{
			// format like that <DDDDDBody1 Body2.... BodyN$>
			// Add the End of transmission character at the end ( ^D in ascii ). Its ASCII is 4
			Byte[] bufferBytes = Encoding.ASCII.GetBytes(Buffer);

			m_Buffer = new Byte[6 + bufferBytes.Length];

			string szTempLength = m_Buffer.Length.ToString("D5");

			Array.Copy(Encoding.ASCII.GetBytes(szTempLength), m_Buffer, 5);
			Array.Copy(bufferBytes, 0, m_Buffer, 5, bufferBytes.Length);
			// EOT = 4

			Array.Copy(new Byte[1] { 4 }, 0, m_Buffer, 5 + bufferBytes.Length , 1);

			m_iLength = m_Buffer.Length;

		}

		public void Set(int iNbBytes)
		{
			m_Buffer = new Byte[iNbBytes];
			m_iLength = iNbBytes;
		}

		/// <summary>
		/// Reads the five-digit ASCII header and subtracts its own five bytes, so the buffer holds
		/// the body plus EOT: "00009" gives 4 bytes. It also resets the offset to 0; int.Parse
		/// throws on text that is not a number.
		/// </summary>
		public void Set(byte[]bodyLenght)
		{
			string szLenght = Encoding.ASCII.GetString(bodyLenght);
			m_iLength = int.Parse(szLenght)-5;
			m_Buffer = new Byte[m_iLength];
			m_iOffset = 0;
		}

		public int getLength()
		{
			return m_iLength;
		}

		public int getRemaining()
		{
			return m_iLength-m_iOffset;
		}

		/// <summary>
		/// Advances the offset by the bytes just read and returns how many are still missing:
		/// length 4 after reading 3 returns 1.
		/// </summary>
		public int setRemaining(int iReadByte)
		{
			m_iOffset += iReadByte;
			return this.m_iLength-m_iOffset;
		}

		public void Signal(Boolean bConnected)
		{
			m_bConnected = bConnected;
			m_hEvent.Set();
		}
		public int getOffset()
		{
			return m_iOffset;
		}

		public Byte[] getBuffer()
		{
			return m_Buffer;
		}
	}
}
