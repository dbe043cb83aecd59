/*
 * Wraps two native functions from TorriraString.dll, passing ANSI strings with the cdecl calling
 * convention. Each public method hands the native call a 2048-character buffer. When the native
 * call returns zero, the method returns false and leaves sOut empty; otherwise it copies the
 * buffer into sOut and returns true.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Torrira.Service
{
	/// <summary>
	/// Service wrapper around Torrira String library. (Extern only)
	/// </summary>
	public class VxString
	{

		[DllImport("TorriraString.dll", EntryPoint = "Method_1", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern int Method_1(string sIn, [Out] StringBuilder lpBuffer, uint szOutSize);

		[DllImport("TorriraString.dll", EntryPoint = "Method_2", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern int Method_2(string sIn, [Out] StringBuilder lpBuffer, uint szOutSize);

		public static bool VxMethod1(string sIn, out string sOut)
		{
			var sbBuffer = new StringBuilder(2048);
			sOut = String.Empty;
			if (Method_1(sIn, sbBuffer, 2048) == 0)
			{
				return false;
			}

			sOut = sbBuffer.ToString();
			return true;
		}

		public static bool VxMethod2(string sIn, out string sOut)
		{
			var sbBuffer = new StringBuilder(2048);
			sOut = String.Empty;
			if (Method_2(sIn, sbBuffer, 2048) == 0)
			{
				return false;
			}

			sOut = sbBuffer.ToString();
			return true;
		}
	}
}
