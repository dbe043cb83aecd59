/*
 * Wraps two string conversions from VxNetString.Util so each returns a success flag; an exception
 * gives false, with its message as the output.
 */
using System;

namespace CallaBex.TorriraCrypto
{
	public class VxCrypto
	{
		public static bool EncodeString (String sIn, out String sOut)
		{
			bool b = false;
			sOut = String.Empty;

			try
			{
				sOut = VxNetString.Util.Method_5 (sIn);

				// An unchanged result also counts as failure and returns false.
				if (sOut != sIn)
				{
					b = true;
				}
			}
			catch (Exception e)
			{
				sOut = e.Message;
			}

			return b;
		}


		public static bool DecodeString (String sIn, out String sOut)
		{
			bool b = false;
			sOut = String.Empty;

			try
			{
				sOut = VxNetString.Util.Method_6 (sIn);

				if (sOut != sIn)
				{
					b = true;
				}
			}
			catch (Exception e)
			{
				sOut = e.Message;
			}

			return b;
		}
	}
}
