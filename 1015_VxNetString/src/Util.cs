/*
 * Turns strings into base64 ciphertext and back using keys fixed in the class. Method_1/Method_2,
 * Method_5/Method_6 and USMUSER_DESEncrypt use single DES in ECB mode with one 8-byte key, then
 * wrap the ciphertext in base64. Method_3/Method_4 use AES in CBC mode with a 32-byte key, and put
 * a freshly generated 16-byte IV in front of the ciphertext. Each pair must agree on text
 * encoding: Method_1 and Method_2 take a flag choosing UTF-16 or ASCII, Method_5 and Method_6 use
 * the platform default encoding, and the AES pair always uses UTF-16. Outside USMUSER_DESEncrypt,
 * a caught exception makes a method return its input instead of a result, so callers cannot tell a
 * failed conversion from a string that was passed through.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace VxNetString
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is shared between calls. Each call
    /// builds its own provider and streams, and the methods can be called in any order.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Encrypts the input text with DES-ECB under the fixed 8-byte array, which is passed as
        /// the key, while the variable named rgbKey holds the plaintext bytes. It then
        /// base64-encodes the ciphertext and returns it as ASCII text. The flag picks UTF-16 or
        /// ASCII bytes and must match the flag later given to Method_2. Example: ASCII "abc" gives
        /// 3 bytes, PKCS7 pads them to one 8-byte block, and base64 turns 8 bytes into 12
        /// characters; an empty string still yields one full padding block.
        /// </summary>
        public static string Method_1(string _in, bool _bInputIsUnicode)
        {
            string str = null;
            byte[] rgbKey = null;
            DESCryptoServiceProvider desCryptoServiceProvider = null;
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            byte[] buffer1 = null;
            byte[] buffer2 = null;
            byte[] rgbIV = null;
            try
            {
                rgbIV = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
                // Null is returned directly; the finally block still runs but finds nothing open.
                if (_in == null)
                    return (string)null;
                if (_bInputIsUnicode)
                    rgbKey = Encoding.Unicode.GetBytes(_in);
                else
                    rgbKey = Encoding.ASCII.GetBytes(_in);
                desCryptoServiceProvider = new DESCryptoServiceProvider();
                desCryptoServiceProvider.Mode = CipherMode.ECB;
                desCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                memoryStream = new MemoryStream();
                // ECB mode ignores the IV argument, so the provider's random IV does not affect
                // the output and equal inputs always give equal ciphertext.
                cryptoStream = new CryptoStream((Stream)memoryStream, desCryptoServiceProvider.CreateEncryptor(rgbIV, desCryptoServiceProvider.IV), CryptoStreamMode.Write);
                cryptoStream.Write(rgbKey, 0, rgbKey.Length);
                // FlushFinalBlock writes the padded last block; reading the memory stream before
                // this would miss it.
                cryptoStream.FlushFinalBlock();
                buffer1 = memoryStream.ToArray();
                cryptoStream.Close();
                cryptoStream = (CryptoStream)null;
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                memoryStream = new MemoryStream();
                // The second pass uses the same stream pattern to base64-encode: 4 characters per
                // 3 bytes, with '=' padding on the last group.
                cryptoStream = new CryptoStream((Stream)memoryStream, (ICryptoTransform)new ToBase64Transform(), CryptoStreamMode.Write);
                cryptoStream.Write(buffer1, 0, buffer1.Length);
                cryptoStream.FlushFinalBlock();
                buffer2 = memoryStream.ToArray();
                cryptoStream.Close();
                cryptoStream = (CryptoStream)null;
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                str = Encoding.ASCII.GetString(buffer2);
            }
            catch
            {
                str = (string)null;
            }
            finally
            {
                // Streams are set to null after each normal close, so this only closes what an
                // exception left open.
                if (cryptoStream != null)
                    cryptoStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();
            }
            // Any failure gives back the original input in place of ciphertext.
            if (str == null)
                str = _in;
            return str;
        }

        /// <summary>
        /// Reverses Method_1. The text is read as ASCII and base64-decoded, then DES-ECB decrypted
        /// with the same fixed 8-byte key (held in rgbKey here), and decoded as UTF-16 or ASCII
        /// according to the flag. Every NUL character is then removed; with the flag true, this
        /// also drops the NUL character that USMUSER_DESEncrypt appends.
        /// </summary>
        public static string Method_2(string _in, bool _bUnicode)
        {
            string str = null;
            byte[] buffer1 = null;
            MemoryStream memoryStream = null;
            DESCryptoServiceProvider desCryptoServiceProvider = null;
            byte[] buffer2 = null;
            byte[] rgbKey = null;
            byte[] buffer3 = null;
            try
            {
                // Null returns here, before the NUL removal below, which could not run on null.
                if (_in == null)
                    return (string)null;
                rgbKey = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
                buffer1 = Encoding.ASCII.GetBytes(_in);
                memoryStream = new MemoryStream();
                CryptoStream cryptoStream1 = new CryptoStream((Stream)memoryStream, (ICryptoTransform)new FromBase64Transform(), CryptoStreamMode.Write);
                cryptoStream1.Write(buffer1, 0, buffer1.Length);
                cryptoStream1.FlushFinalBlock();
                buffer2 = memoryStream.ToArray();
                cryptoStream1.Close();
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                desCryptoServiceProvider = new DESCryptoServiceProvider();
                desCryptoServiceProvider.Mode = CipherMode.ECB;
                desCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                memoryStream = new MemoryStream();
                // Ciphertext that is not a whole number of 8-byte blocks, or whose padding is
                // invalid after decryption, throws on FlushFinalBlock and ends in the catch.
                CryptoStream cryptoStream2 = new CryptoStream((Stream)memoryStream, desCryptoServiceProvider.CreateDecryptor(rgbKey, desCryptoServiceProvider.IV), CryptoStreamMode.Write);
                cryptoStream2.Write(buffer2, 0, buffer2.Length);
                cryptoStream2.FlushFinalBlock();
                buffer3 = memoryStream.ToArray();
                cryptoStream2.Close();
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                if (_bUnicode)
                    str = Encoding.Unicode.GetString(buffer3);
                else
                    str = Encoding.ASCII.GetString(buffer3);
            }
            catch
            {
                str = (string)null;
            }
            // On failure the input is returned, and it still passes through the NUL removal below.
            if (str == null)
                str = _in;
            str = str.Replace("\0", "");
            return str;
        }
        /// <summary>
        /// Encrypts the UTF-16 bytes of the input with AES-CBC under the fixed 32-byte key, using a
        /// new random IV per call, so equal inputs give different outputs. The output is base64 of
        /// the IV followed by the ciphertext, which Method_4 splits apart again. Example: "hi"
        /// gives 4 bytes, padded to one 16-byte block; with the 16-byte IV that makes 32 bytes, or
        /// 44 base64 characters.
        /// </summary>
        public static string Method_3(string _in)
        {
            byte[] keyM = null;

            AesCryptoServiceProvider aesProvider = null;
            MemoryStream cn = null;
            CryptoStream cs = null;
            byte[] _out = null;

            string result = null;  //returned function output

            byte[] _in2 = null;


            try
            {
                aesProvider = new AesCryptoServiceProvider();
                aesProvider.Mode = CipherMode.CBC;
                // The IV generated here is passed to CreateEncryptor and then read again to build
                // allBytes; both reads see the same value.
                aesProvider.GenerateIV();

                cn = new MemoryStream();


                // A 32-byte key selects AES-256.
                keyM = new byte[32] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x1b, 0x1c, 0x1d, 0x1e, 0x1f };

                // The null check comes after the provider and stream are created; on this path the
                // finally block closes the stream.
                if (_in == null)
                    return (string)null;

                _in2 = Encoding.Unicode.GetBytes(_in);

                cs = new CryptoStream((Stream)cn, aesProvider.CreateEncryptor(keyM, aesProvider.IV), CryptoStreamMode.Write);
                cs.Write(_in2, 0, _in2.Length);
                cs.FlushFinalBlock();

                _out = cn.ToArray();

                cs = null;
                cn.Close();
                cn = null;

                // The layout is the 16-byte IV followed by the ciphertext; Method_4 takes the IV
                // from exactly the first 16 bytes.
                byte[] allBytes = new byte[aesProvider.IV.Length + _out.Length];
                Array.Copy(aesProvider.IV, allBytes, aesProvider.IV.Length);
                Array.Copy(_out, 0, allBytes, aesProvider.IV.Length, _out.Length);



                cn = new MemoryStream();

                cs = new CryptoStream((Stream)cn, (ICryptoTransform)new ToBase64Transform(), CryptoStreamMode.Write);

                cs.Write(allBytes, 0, allBytes.Length);
                cs.FlushFinalBlock();

                _in2 = cn.ToArray();

                cs.Close();
                cs = null;
                cn.Close();
                cn = null;


                result = Encoding.ASCII.GetString(_in2);
            }
            catch
            {
                result = (string)null;
            }
            finally
            {
                if (cs != null) cs.Close();
                if (cn != null) cn.Close();
            }

            // Any failure returns the input unchanged.
            if (result == null)
                result = _in;

            return result;
        }

        /// <summary>
        /// Reverses Method_3: base64-decodes the ASCII text, takes the first 16 bytes as the IV and
        /// the rest as AES-CBC ciphertext under the same 32-byte key, and decodes the plaintext as
        /// UTF-16.
        /// </summary>
        public static string Method_4(string _in)
        {
            byte[] keyM = null;
            byte[] bufIn = null;
            MemoryStream ms = null;
            byte[] bufTemp = null;
            AesCryptoServiceProvider aesProvider = null;

            byte[] bufOut = null;

            byte[] IV = null;
            byte[] encobb = null;

            string result = null;   //returned function output;

            try
            {
                if (_in == null)
                    return (string)null;

                keyM = new byte[32] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x1b, 0x1c, 0x1d, 0x1e, 0x1f };
                bufIn = Encoding.ASCII.GetBytes(_in);

                ms = new MemoryStream();
                CryptoStream cryptostream = new CryptoStream((Stream)ms, (ICryptoTransform)new FromBase64Transform(), CryptoStreamMode.Write);
                cryptostream.Write(bufIn, 0, bufIn.Length);
                cryptostream.FlushFinalBlock();

                bufTemp = ms.ToArray();

                cryptostream.Close();
                ms.Close();
                ms = (MemoryStream)null;

                // A payload of 16 bytes or fewer cannot hold an IV plus a block, so it returns
                // null directly and skips the fallback; unlike other failures, this case does not
                // give back the input. Output of Method_3 is always at least 32 bytes.
                if (bufTemp.Length <= 16)
                    return (string)null;

                aesProvider = new AesCryptoServiceProvider();
                aesProvider.Mode = CipherMode.CBC;



                IV = new byte[16];
                Array.Copy(bufTemp, 0, IV, 0, 16);

                encobb = new byte[bufTemp.Length - IV.Length];
                Array.Copy(bufTemp, IV.Length, encobb, 0, encobb.Length);

                // Setting IV here and then passing aesProvider.IV to CreateDecryptor makes
                // decryption use the extracted IV.
                aesProvider.IV = IV;

                ms = new MemoryStream();
                // A wrong key, corrupted bytes or a ciphertext length that is not a multiple of 16
                // throws on FlushFinalBlock and ends in the catch.
                CryptoStream cs = new CryptoStream((Stream)ms, aesProvider.CreateDecryptor(keyM, aesProvider.IV), CryptoStreamMode.Write);

                cs.Write(encobb, 0, encobb.Length);
                cs.FlushFinalBlock();

                bufOut = ms.ToArray();

                cs.Close();


                result = Encoding.Unicode.GetString(bufOut);
            }
            catch
            {
                result = (string)null;
            }


            // Any failure returns the input unchanged.
            if (result == null)
                result = _in;
            return result;
        }

        /// <summary>
        /// Runs the same DES-ECB and base64 steps as Method_1, but the plaintext bytes and the
        /// returned text both use Encoding.Default, the platform's default encoding. Non-ASCII text
        /// therefore round-trips through Method_6 only where both calls see the same default
        /// encoding.
        /// </summary>
        public static string Method_5(string _in)
        {
            string str = null;
            byte[] buffer1 = null;
            DESCryptoServiceProvider desCryptoServiceProvider = null;
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            byte[] buffer2 = null;
            byte[] buffer3 = null;
            byte[] rgbIV = null;

            try
            {
                rgbIV = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
                if (_in == null)
                    return (string)null;
                // There is no encoding flag here, unlike Method_1.
                buffer1 = Encoding.Default.GetBytes(_in);
                desCryptoServiceProvider = new DESCryptoServiceProvider();
                desCryptoServiceProvider.Mode = CipherMode.ECB;
                desCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream((Stream)memoryStream, desCryptoServiceProvider.CreateEncryptor(rgbIV, desCryptoServiceProvider.IV), CryptoStreamMode.Write);
                cryptoStream.Write(buffer1, 0, buffer1.Length);
                cryptoStream.FlushFinalBlock();
                buffer2 = memoryStream.ToArray();
                cryptoStream.Close();
                cryptoStream = (CryptoStream)null;
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream((Stream)memoryStream, (ICryptoTransform)new ToBase64Transform(), CryptoStreamMode.Write);
                cryptoStream.Write(buffer2, 0, buffer2.Length);
                cryptoStream.FlushFinalBlock();
                buffer3 = memoryStream.ToArray();
                cryptoStream.Close();
                cryptoStream = (CryptoStream)null;
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                str = Encoding.Default.GetString(buffer3);
            }
            catch
            {
                str = (string)null;
            }
            finally
            {
                if (cryptoStream != null)
                    cryptoStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();
            }
            // Any failure returns the input unchanged.
            if (str == null)
                str = _in;
            return str;
        }

        /// <summary>
        /// Inverse of Method_5: base64-decodes and DES-ECB decrypts with the same fixed key, using
        /// Encoding.Default for both the input and the result. Unlike Method_2, it does not remove
        /// NUL characters.
        /// </summary>
        public static string Method_6(string _in)
        {
            string str = null;
            byte[] buffer1 = null;
            MemoryStream memoryStream = null;
            DESCryptoServiceProvider desCryptoServiceProvider = null;
            byte[] buffer2 = null;
            byte[] rgbKey = null;
            byte[] buffer3 = null;
            try
            {
                if (_in == null)
                    return (string)null;
                rgbKey = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
                buffer1 = Encoding.Default.GetBytes(_in);
                memoryStream = new MemoryStream();
                CryptoStream cryptoStream1 = new CryptoStream((Stream)memoryStream, (ICryptoTransform)new FromBase64Transform(), CryptoStreamMode.Write);
                cryptoStream1.Write(buffer1, 0, buffer1.Length);
                cryptoStream1.FlushFinalBlock();
                buffer2 = memoryStream.ToArray();
                cryptoStream1.Close();
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                desCryptoServiceProvider = new DESCryptoServiceProvider();
                desCryptoServiceProvider.Mode = CipherMode.ECB;
                desCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                memoryStream = new MemoryStream();
                CryptoStream cryptoStream2 = new CryptoStream((Stream)memoryStream, desCryptoServiceProvider.CreateDecryptor(rgbKey, desCryptoServiceProvider.IV), CryptoStreamMode.Write);
                cryptoStream2.Write(buffer2, 0, buffer2.Length);
                cryptoStream2.FlushFinalBlock();
                buffer3 = memoryStream.ToArray();
                cryptoStream2.Close();
                memoryStream.Close();
                memoryStream = (MemoryStream)null;
                str = Encoding.Default.GetString(buffer3);
            }
            catch
            {
                str = (string)null;
            }
            // Any failure returns the input unchanged.
            if (str == null)
                str = _in;
            return str;
        }




        /// <summary>
        /// DES-ECB encrypts the UTF-16 bytes of the input with the same fixed 8-byte key as
        /// Method_1, after appending two zero bytes (one UTF-16 NUL character), then base64-encodes
        /// the result. Example: "AB" is 4 bytes, 6 with the terminator, padded by PKCS7 to 8,
        /// giving 12 base64 characters. Method_2 with its Unicode flag set decrypts this and strips
        /// the NUL.
        /// </summary>
        public static string USMUSER_DESEncrypt(string _in)
        {
            byte[] m_bIV = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
            byte[] bBuffer = null;
            DESCryptoServiceProvider objDes = null;
            MemoryStream objMemStr = null;
            CryptoStream objCS = null;
            String strReturn = String.Empty;

            try
            {
                objDes = new DESCryptoServiceProvider();
                objDes.Mode = CipherMode.ECB;
                objDes.Padding = PaddingMode.PKCS7;
                // A null input throws here, and unlike the other methods the exception reaches the
                // caller.
                byte[] bInArr = Encoding.Unicode.GetBytes(_in);
                // The two extra bytes are zero because a new byte array starts zero-filled.
                byte[] newArr = new byte[bInArr.Length + 2];
                bInArr.CopyTo(newArr, 0);
                objMemStr = new MemoryStream();
                objCS = new CryptoStream(objMemStr,
                   objDes.CreateEncryptor(m_bIV, objDes.IV),
                            CryptoStreamMode.Write);
                objCS.Write(newArr, 0, newArr.Length);
                // Closing the CryptoStream writes the final padded block and closes the memory
                // stream; ToArray still works on a closed MemoryStream, which is why it is read
                // after Close.
                objCS.Close();
                objCS = null;
                objMemStr.Close();
                bBuffer = objMemStr.ToArray();
                objMemStr = null;


                objMemStr = new MemoryStream();
                objCS = new CryptoStream(objMemStr,
                                        new ToBase64Transform(),
                                                CryptoStreamMode.Write);
                objCS.Write(bBuffer, 0, bBuffer.Length);
                objCS.Close();
                objCS = null;
                objMemStr.Close();

                strReturn = Encoding.Default.GetString(objMemStr.ToArray());
                objMemStr = null;

            }
            catch (Exception ex)
            {
                // Exceptions are rethrown instead of being turned into a fallback, so the empty
                // initial value is never returned on failure.
                throw ex;
            }
            finally
            {
                // Streams are only still open here when an exception interrupted the steps above.
                if (objCS != null)
                    objCS.Close();
                if (objMemStr != null)
                    objMemStr.Close();
            }
            return strReturn;
        }
    }
}
