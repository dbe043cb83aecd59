/*
 * Turns a PEM-encoded RSA private key, supplied as bytes, into .NET RSAParameters. It reads the
 * key with the BouncyCastle PemReader and converts it through DotNetUtilities. Null, empty and
 * unreadable input each raise an exception whose message points to the configured key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace Evsano.Framework.Utilities
{
    public static class RsaHelper
    {
        public static RSAParameters GetRsaParameters(byte[] byteArray)
        {   
            if (byteArray == null)
                throw new Exception($"RsaHelper.GetRsaParameters the byteArray that should contains a RSA Key is NULL  , please check your config!!");

            if (byteArray.Length == 0)
                throw new Exception($"RsaHelper.GetRsaParameters the byteArray that should contains a RSA Key is Empty , please check your config!!");

            using (var stream = new MemoryStream(byteArray))
            {
                // StreamReader decodes the bytes as text, UTF-8 by default, for the PEM parser.
                using (var reader = new StreamReader(stream))
                {
                    var pr = new PemReader(reader);
                    // ReadObject returns null when it finds no PEM object in the text.
                    var keyObj = pr.ReadObject();
                    if (keyObj == null)
                    {
                        throw new Exception($"RsaHelper.GetRsaParameters the pemObject is NULL, that should contains a RSA Key, please check your config because the RSA KEY provided is not valid, check for leading or trailing space or carriage return!! The current Key size is  {byteArray.Length} Length!!");
                    }

                    // Depending on the PEM format, the reader yields either a bare private key or
                    // a key pair. Both branches convert the private key, which also carries the
                    // public modulus and exponent.
                    if (keyObj is RsaPrivateCrtKeyParameters)
                    {
                        var rsaPrivateKeyParameters = (RsaPrivateCrtKeyParameters)keyObj;
                        return DotNetUtilities.ToRSAParameters(rsaPrivateKeyParameters);
                    }
                    else //It must be a KeyPair
                    {
                        var keyPair = keyObj as AsymmetricCipherKeyPair;
                        var rsaPrivateKeyParameters = keyPair.Private as RsaPrivateCrtKeyParameters;
                        return DotNetUtilities.ToRSAParameters(rsaPrivateKeyParameters);
                    }
                }
            }
        }
    }
}
