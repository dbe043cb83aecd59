/*
 * Checks an SMTP server by talking to it over the ClientHelper connection. It waits for the 220
 * greeting, sends EHLO, tries authentication methods the server advertises when credentials are
 * set, and ends with QUIT. Every reply read by CheckResponse is appended to serverAnswers.
 * GetAuthenticationType and the CRAM-MD5 step read that buffer, so they depend on the replies
 * already collected. Exceptions are logged and reported as false, with the message left in
 * LastCommandResponse.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace Torrira.Util
{
    public class SmtpHelper : ClientHelper
    {
        /// <summary>
        /// Passes the settings to the base class and also assigns them to the inherited fields used
        /// by TestConnection.
        /// </summary>
        public SmtpHelper(string _address, int _port, string _user, string _password, bool _useSSL) : base(_address, _port, _user, _password, _useSSL)
        {
            this.address = _address;
            this.port = _port;
            this.user = _user;
            this.password = _password;
            this.useSSL = _useSSL;
        }

        /// <summary>
        /// For servers without authentication: empty credentials and no SSL.
        /// </summary>
        public SmtpHelper(string _address, int _port) : this(_address, _port, "", "", false)
        {
        }

         /// <summary>
         /// Returns true only when the EHLO exchange, any authentication, and QUIT all get the
         /// reply codes checked below.
         /// </summary>
         public override bool TestConnection()
        {
            try
            {
                bool bReturn = true;
                // HasError is checked as well as Connect's result, so a connection that reported
                // an error is not used.
                if (!Connect() || HasError)
                {
                    bReturn = false;
                }
                else
                {
                    bReturn = false;

                    // EHLO replies with 250 lines, which also list the supported AUTH mechanisms
                    // that GetAuthenticationType reads.
                    SendCommand("EHLO");
                    if (!CheckResponse(250))
                    {
                        bReturn = false;
                    }

                    if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
                    {
                        // Built from the replies gathered so far, including the EHLO reply above.
                        List<SmtpAuthenticationType> authenticationTypeList = GetAuthenticationType();

                        // Each mechanism runs only while bReturn is false and only if it was
                        // advertised. The order is PLAIN, then LOGIN, then CRAM-MD5, and a later
                        // method is tried only when the earlier one did not succeed.
                        if (!bReturn && authenticationTypeList.Contains(SmtpAuthenticationType.PLAIN))
                        {
                            bReturn = true;
                            SendCommand("AUTH PLAIN " + string.Format(@"{0}", "00" + this.EncodeToBase64(user) + "00" + this.EncodeToBase64(password)));

                            if (!CheckResponse(235))
                            {
                                bReturn = false;
                            }
                        }

                        // LOGIN is a three-step exchange: 334 after the command, 334 after the
                        // base64 user name, and 235 after the base64 password. A failed step skips
                        // the rest.
                        if (!bReturn && authenticationTypeList.Contains(SmtpAuthenticationType.LOGIN))
                        {
                            bReturn = true;

                            SendCommand("auth login ");

                            if (!CheckResponse(334))
                            {
                                bReturn = false;
                            }

                            if (bReturn)
                            {
                                SendCommand(this.EncodeToBase64(user));
                                if (!CheckResponse(334))
                                {
                                    bReturn = false;
                                }

                                if (bReturn)
                                {
                                    SendCommand(this.EncodeToBase64(password));
                                    if (!CheckResponse(235))
                                    {
                                        bReturn = false;
                                    }
                                }
                            }
                        }

                        if (!bReturn && authenticationTypeList.Contains(SmtpAuthenticationType.CRAM_MD5))
                        {
                            // Enters the loop if authentication by Login Method(Authenticates by normal credentials - Username & Password) )has failed

                            bReturn = true;

                            SendCommand("AUTH CRAM-MD5\r\n");

                            if (!CheckResponse(334))
                            {
                                bReturn = false;
                            }

                            if (bReturn)
                            {
                                // The challenge is taken from the last line in serverAnswers,
                                // which at this point is the 334 reply. Substring(3) removes the
                                // reply code.
                                string[] tmpServerAnswers = this.serverAnswers.Split('\n');
                                if (tmpServerAnswers.Length == 0)
                                {
                                    return false;
                                }
                                string tmpString = tmpServerAnswers[tmpServerAnswers.Length - 1].Substring(3);
                                //decode the string
                                tmpString = tmpString.Trim();
                                // After decoding, the code strips the surrounding angle brackets
                                // and anything from '@' on. The remaining text is what gets
                                // hashed.
                                tmpString = this.DecodeFromBase64(tmpString);
                                //remove < >
                                if (tmpString.StartsWith("<")) // complex version...
                                    tmpString = tmpString.Substring(1);
                                if (tmpString.EndsWith(">"))
                                    tmpString = tmpString.Substring(0, tmpString.Length - 1);
                                if (tmpString.IndexOf("@") != -1)
                                    tmpString = tmpString.Substring(0, tmpString.IndexOf("@"));
                                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                                byte[] passwordByteArray = asciiEncoding.GetBytes(password);
                                byte[] bitString = asciiEncoding.GetBytes(tmpString);

                                // HMAC-MD5 of the challenge text, keyed by the ASCII password
                                // bytes. Each hash byte is written as two lowercase hex digits.
                                HMACMD5 myhmacmd5 = new HMACMD5(passwordByteArray);
                                byte[] hashValue = myhmacmd5.ComputeHash(bitString);
                                StringBuilder hashString = new StringBuilder();
                                foreach (byte x in hashValue)
                                {
                                    // Make sure we use LOWER CASE hex digits - some servers might be picky!
                                    hashString.Append(x.ToString("x2").ToLower());
                                }
                                string encodedHashString = hashString.ToString();

                                // Sends the base64 user name and the hex digest separated by a
                                // space, and expects 235 for success.
                                SendCommand(string.Format("{0} {1}\r\n", EncodeToBase64(user), encodedHashString));

                                if (!CheckResponse(235))
                                {
                                    bReturn = false;
                                }
                            }
                        }

                        if (!bReturn)
                        {
                            // Set only when credentials were supplied and none of the tried
                            // mechanisms succeeded.
                            this.hasAuthenticationFailed = true;
                            bReturn = false;
                        }
                    }

                    if (bReturn)
                    {
                        SendCommand("QUIT\r\n");
                        // QUIT counts as successful if either 250 or 221 appears among the
                        // replies.
                        if (!CheckResponse(new List<int>(new int[] { 250, 221 })))
                        {
                            bReturn = false;
                        }
                    }
                }
                return bReturn;
            }
            catch (Exception ex)
            {
                // The exception text replaces the collected server replies, so callers read the
                // failure from LastCommandResponse.
                this.LastCommandResponse = this.serverAnswers = ex.Message;
                Torrira.Diagnostic.Logger.Error(ex);
                return false;
            }
        }

         /// <summary>
         /// Picks mechanisms out of the collected replies. For example, "250-AUTH LOGIN PLAIN"
         /// yields LOGIN and PLAIN. Each type is added at most once.
         /// </summary>
         private List<SmtpAuthenticationType> GetAuthenticationType()
        {
            List<SmtpAuthenticationType> authenticationTypeList = new List<SmtpAuthenticationType>();

            string[] tmpServerAnswers = this.serverAnswers.Split('\n');

            foreach (string validAnswer in tmpServerAnswers)
            {
                // Matching is done on the upper-cased line, so "250-auth" also matches. Lines such
                // as "250-AUTH=LOGIN" start with "250-AUTH" and count too.
                if (validAnswer.ToUpper().StartsWith("250 AUTH") || validAnswer.ToUpper().StartsWith("250-AUTH") || validAnswer.ToUpper().StartsWith("250 - AUTH"))
                {

                    if (validAnswer.IndexOf("LOGIN", StringComparison.InvariantCultureIgnoreCase) != -1 && !authenticationTypeList.Contains(SmtpAuthenticationType.LOGIN))
                    {
                        authenticationTypeList.Add(SmtpAuthenticationType.LOGIN);
                    }

                    if (validAnswer.IndexOf("PLAIN", StringComparison.InvariantCultureIgnoreCase) != -1 && !authenticationTypeList.Contains(SmtpAuthenticationType.PLAIN))
                    {
                        authenticationTypeList.Add(SmtpAuthenticationType.PLAIN);
                    }

                    if (validAnswer.IndexOf("CRAM-MD5", StringComparison.InvariantCultureIgnoreCase) != -1 && !authenticationTypeList.Contains(SmtpAuthenticationType.CRAM_MD5))
                    {
                        authenticationTypeList.Add(SmtpAuthenticationType.CRAM_MD5);
                    }
                }
            }

            if (authenticationTypeList.Count == 0)
            {
                // If no AUTH line was found, the method assumes LOGIN, so authentication is still
                // attempted.
                authenticationTypeList.Add(SmtpAuthenticationType.LOGIN);
            }

            return authenticationTypeList;
        }

        /// <summary>
        /// A connection counts as ready when the server's greeting carries code 220.
        /// </summary>
        protected override bool IsConnected()
        {
            return CheckResponse(220);
        }

        private bool CheckResponse(int _expectedCode)
        {
            return this.CheckResponse(new List<int>(new int[] { _expectedCode }));
        }

        /// <summary>
        /// Reads every reply currently available and returns true if any of them starts with one of
        /// the expected codes. Every reply is appended to serverAnswers on a new line, whether it
        /// matches or not.
        /// </summary>
        private bool CheckResponse(List<int> _expectedCodes)
        {
            bool bReturn = false;

            //According to the .Net implementation of the check response method, it immediately check if the response code is correct for SMTP.
            //This can create a situation where the server is still not initialized and the code get stuck at a particular state leading to timeout.
            //For this reason we check if connection stream get the data and only if no data available we wait up to two seconds for the data to become available.
            for (int i = 0; tcpClient.Available == 0 && i < 20; i++)
            {
                // Polls in 100 ms steps, at most 20 times, so it waits up to about two seconds for
                // the first bytes before reading.
                System.Threading.Thread.Sleep(100);
            }

            do
            {
                try
                {
                    string nextResponse = this.GetResponse();
                    if (!string.IsNullOrEmpty(nextResponse))
                    {
                        this.LastCommandResponse = nextResponse;
                        // The first three characters must be digits. A short or non-numeric reply
                        // throws, and the catch below ends the read loop.
                        int code = Convert.ToInt32(nextResponse.Substring(0, 3));

                        if (!string.IsNullOrEmpty(serverAnswers))
                            serverAnswers += "\n";

                        serverAnswers += nextResponse;

                        // A later non-matching reply does not reset the result once a match has
                        // been seen.
                        if (!bReturn && _expectedCodes.Contains(code))
                        {
                            bReturn = true;
                        }

                    }
                }
                catch
                {
                    // Ends reading on any failure. The result reflects only the replies parsed
                    // before it.
                    break;
                }

            } while (tcpClient.Available > 0);

            return bReturn;
        }
    }
}
