/*
 * Builds a sendable message from a header and content pair for one of two mail libraries:
 * GetNetMailMessage makes a System.Net.Mail MailMessage and GetMailKitMessage makes a MimeKit
 * MimeMessage. Both copy the same extras: return path, X-SMTPAPI JSON, reply-to, List-Unsubscribe
 * with a one-click post header, CC and the optional Attachment. Before use, HTML bodies go through
 * HtmlAgilityPack, which prefixes root-relative href and src values with a base URL. If that
 * parsing throws, the raw HTML is used and a warning is logged with the task id. The two methods
 * differ in which bad addresses abort the build and which are skipped.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using MimeKit;
using HtmlAgilityPack;
using Torrira.Diagnostic;
using System.Collections.Generic;
using Torrira.EmailManagement.Business.Exceptions;
using system = System;

namespace Torrira.EmailManagement.Business
{
    public class TorriraEmailMessage
    {
        public TorriraEmailMessage()
        {
            Header = new TorriraEmailMessageHeader();
            Content = new TorriraEmailMessageContent();
        }

        public TorriraEmailMessage(TorriraEmailMessageHeader header, TorriraEmailMessageContent content)
        {
            Header = header;
            Content = content;
        }

        public TorriraEmailMessageHeader Header { get; set; }
        public TorriraEmailMessageContent Content { get; set; }
        public Attachment Attachment { get; set; }

        /// <summary>
        /// Rewrites links, images and video sources in the parsed tree, then re-serializes the
        /// whole document, so the markup may not match the input byte for byte.
        /// </summary>
        private string AppendBaseUrlToRelativePaths(string baseUrl, string content)
        {
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(content);
            AppendBaseUrlToLinks(baseUrl, htmlDoc);
            AppendBaseUrlToImages(baseUrl, htmlDoc);
            AppendBaseUrlToVideos(baseUrl, htmlDoc);
            return htmlDoc.DocumentNode.OuterHtml;
        }

        private void AppendBaseUrlToLinks(string baseUrl, HtmlDocument document)
        {
            // SelectNodes returns null when nothing matches, and AppendBaseUrl treats a null
            // collection as nothing to do.
            var linkNodeCollection = document.DocumentNode.SelectNodes("//a");
            AppendBaseUrl(baseUrl, linkNodeCollection, "href");
        }

        private void AppendBaseUrlToImages(string baseUrl, HtmlDocument document)
        {
            var imageNodeCollection = document.DocumentNode.SelectNodes("//img");
            AppendBaseUrl(baseUrl, imageNodeCollection);
        }
        private void AppendBaseUrlToVideos(string baseUrl, HtmlDocument document)
        {
            var sourceCollection = document.DocumentNode.SelectNodes("//source");
            if (sourceCollection != null)
            {   //Add video sources to collection
                // Only source elements whose type attribute contains "video" are rewritten; a
                // source without a type attribute is left alone.
                var videoNodeCollection = sourceCollection.Where(c => c.Attributes["type"]?.Value != null && c.Attributes["type"].Value.Contains("video"));
                AppendBaseUrl(baseUrl, videoNodeCollection);
            }
        }
        private void AppendBaseUrl(string baseUrl, IEnumerable<HtmlNode> collection, string attribute = "src")
        {

            if (collection != null)
            {
                foreach (HtmlNode node in collection)
                {
                    var srcAttrValue = node.Attributes[attribute]?.Value;
                    // Only values starting with "/" are prefixed, with no separator added. Base
                    // "B" and "/img/a.png" give "B/img/a.png", and a base ending in "/" yields a
                    // double slash.
                    if (srcAttrValue != null && srcAttrValue.StartsWith("/"))
                    {
                        node.Attributes[attribute].Value = string.Format("{0}{1}", baseUrl, srcAttrValue);
                    }
                }
            }
        }


        /// <summary>
        /// Builds the message with the text body as the main body by default. A FormatException
        /// from the From, To or reply-to addresses surfaces as InvalidEmailAddress naming ToEmail.
        /// </summary>
        public MailMessage GetNetMailMessage(int taskId, string baseUrl)
        {
            try
            {
                MailMessage mailMessage = new MailMessage();
                mailMessage.From = new MailAddress(Header.FromEmail, Header.FromDisplayName);
                // MailAddressCollection.Add parses the string as a comma-separated list, so
                // ToEmail may hold several recipients.
                mailMessage.To.Add(Header.ToEmail);
                mailMessage.SubjectEncoding = Encoding.GetEncoding("utf-8");
                mailMessage.Subject = Content.Subject;
                mailMessage.Body = Content.TextBody;
                mailMessage.BodyEncoding = Encoding.GetEncoding("utf-8");
                // The body becomes HTML below only when there is an HTML body and no text body.
                mailMessage.IsBodyHtml = false;

                if (!string.IsNullOrWhiteSpace(Header.ReturnPath))
                {
                    mailMessage.Headers.Add("Return-Path", string.Format("<{0}>", Header.ReturnPath));
                }

                if (Header.XSMTPAPI != null)
                {
                    mailMessage.Headers.Add("X-SMTPAPI", Header.XSMTPAPI.ToJson());
                }

                system.Collections.Generic.IEnumerable<string> emails;

                emails = Header.ReplyTo;
                foreach (var email in emails ?? Enumerable.Empty<string>())
                {
                    mailMessage.ReplyToList.Add(email);
                }

                if (Header.ListUnsubscribe != null)
                {
                    mailMessage.Headers.Add("List-Unsubscribe", Header.ListUnsubscribe.ToString());
                    mailMessage.Headers.Add("List-Unsubscribe-Post", "List-Unsubscribe=One-Click");
                }

                // With both bodies, the text stays the main body and the HTML is added unchanged
                // as a text/html alternate view, without base URL rewriting. With HTML only, the
                // rewritten HTML becomes the body.
                if (!string.IsNullOrEmpty(Content.HtmlBody))
                {
                    if (string.IsNullOrEmpty(Content.TextBody))
                    {
                        try
                        {
                            mailMessage.Body = AppendBaseUrlToRelativePaths(baseUrl, Content.HtmlBody);
                        }
                        catch (Exception e)
                        {
                            mailMessage.Body = Content.HtmlBody;

                            string errorMessage = string.Format("Parsing the html for relative paths failed, " +
                                                                "raw HtmlBody used instead. " +
                                                                "TaskID: {0} " +
                                                                "Error:{1}", taskId, e.Message);
                            Logger.Warning(taskId, "GetNetMailMessage", errorMessage);
                        }

                        mailMessage.IsBodyHtml = true;
                    }
                    else
                    {
                        AlternateView alternateView = AlternateView.CreateAlternateViewFromString(Content.HtmlBody, Encoding.UTF8, "text/html");
                        mailMessage.AlternateViews.Add(alternateView);
                    }
                }

                if (Header.CcEmail != null)
                {
                    // Semicolons become commas so that "a;b" is parsed by CC.Add as two addresses.
                    string validCcEmails = Header.CcEmail.Replace(';', ',');
                    try
                    {
                        mailMessage.CC.Add(validCcEmails);
                    }
                    catch (system.FormatException)
                    {
                        // CC failures are reported with the CC list rather than falling through to
                        // the outer catch, which would name ToEmail.
                        throw new InvalidEmailAddress(validCcEmails);
                    }
                }

                if (Attachment != null)
                {
                    mailMessage.Attachments.Add(Attachment);
                }

                return mailMessage;
            }
            catch (system.FormatException)
            {
                throw new InvalidEmailAddress(Header.ToEmail);
            }
        }

        /// <summary>
        /// Builds the MimeKit form of the same message. A bad From address is logged and rethrown
        /// as is, and each bad To address raises InvalidEmailAddress. Bad reply-to and CC addresses
        /// are logged and skipped, so the message is still produced.
        /// </summary>
        public MimeMessage GetMailKitMessage(int taskId, string baseUrl)
        {
            MimeMessage mimeMessage = new MimeMessage();
            try
            {
                mimeMessage.From.Add(new MailboxAddress(Header.FromDisplayName, Header.FromEmail.Trim()));
            }
            catch (Exception e)
            {
                Logger.Error(e, string.Format("Invalid From address {0}.", Header.FromEmail));
                throw;
            }
            // To is split on commas only; empty entries, as from "a,,b" or a trailing comma, are
            // skipped.
            string[] tos = Header.ToEmail.Split(',');
            foreach (var to in tos)
            {
                if (!string.IsNullOrEmpty(to))
                {
                    try
                    {
                        mimeMessage.To.Add(new MailboxAddress("", to.Trim()));
                    }
                    catch (FormatException)
                    {
                        // The untrimmed entry is what gets reported.
                        throw new InvalidEmailAddress(to);
                    }
                }
            }
            mimeMessage.Subject = Content.Subject;
            var bodyBuilder = new BodyBuilder();
            if (!string.IsNullOrWhiteSpace(Header.ReturnPath))
            {
                mimeMessage.Headers.Add("Return-Path", string.Format("<{0}>", Header.ReturnPath));
            }

            if (Header.XSMTPAPI != null)
            {
                mimeMessage.Headers.Add("X-SMTPAPI", Header.XSMTPAPI.ToJson());
            }

            system.Collections.Generic.IEnumerable<string> emails;

            emails = Header.ReplyTo;
            // A null ReplyTo is treated as empty.
            foreach (var rpTo in emails ?? Enumerable.Empty<string>())
            {
                try
                {
                    mimeMessage.ReplyTo.Add(new MailboxAddress("", rpTo.Trim()));
                }
                catch (Exception e)
                {
                    Logger.Warning(string.Format("Unable to add reply to address {0} email. {1}", rpTo, e.Message));
                    continue;
                }
            }

            if (Header.ListUnsubscribe != null)
            {
                mimeMessage.Headers.Add("List-Unsubscribe", Header.ListUnsubscribe.ToString());
                mimeMessage.Headers.Add("List-Unsubscribe-Post", "List-Unsubscribe=One-Click");
            }

            if (!string.IsNullOrEmpty(Content.HtmlBody))
            {
                try
                {
                    // Unlike GetNetMailMessage, the HTML is rewritten and kept even when a text
                    // body also exists. BodyBuilder then combines both bodies when the message
                    // body is built.
                    bodyBuilder.HtmlBody = AppendBaseUrlToRelativePaths(baseUrl, Content.HtmlBody);
                }
                catch (Exception e)
                {
                    bodyBuilder.HtmlBody = Content.HtmlBody;
                    string errorMessage = string.Format("Parsing the html for relative paths failed, raw HtmlBody used instead. TaskID: {0} Error:{1}", taskId, e.Message);
                    Logger.Warning(taskId, "GetMailKitMessage", errorMessage);
                }
            }
            if (!string.IsNullOrEmpty(Content.TextBody))
            {
                bodyBuilder.TextBody = Content.TextBody;
            }

            if (Header.CcEmail != null)
            {
                string validCcEmails = Header.CcEmail.Replace(';', ',');
                // CC accepts both commas and semicolons as separators.
                var ccToList = validCcEmails.Split(',');
                foreach (var ccTo in ccToList)
                {
                    if (!string.IsNullOrEmpty(ccTo))
                    {
                        try
                        {
                            mimeMessage.Cc.Add(new MailboxAddress("", ccTo.Trim()));
                        }
                        catch (Exception e)
                        {
                            // Each unparsable CC entry is logged and skipped without failing the
                            // message.
                            Logger.Warning(string.Format("Unable to add reply to address {0} email. {1}", ccTo, e.Message));
                            continue;
                        }
                    }
                }
            }

            if (Attachment != null)
            {
                // Wraps the attachment stream as a base64 MIME part with the attachment's
                // disposition type and name. MimeContent reads the stream when the message is
                // written, so it must stay open until then.
                var attachment = new MimePart()
                {
                    Content = new MimeContent(Attachment.ContentStream, ContentEncoding.Default),
                    ContentDisposition = new ContentDisposition(Attachment.ContentDisposition.DispositionType),
                    ContentTransferEncoding = ContentEncoding.Base64,
                    FileName = Attachment.Name
                };
                bodyBuilder.Attachments.Add(attachment);
            }

            // ToMessageBody assembles the single or multipart body from whatever was set on the
            // builder, and the root part's Content-ID is then cleared.
            mimeMessage.Body = bodyBuilder.ToMessageBody();
            mimeMessage.Body.ContentId = null;
            return mimeMessage;
        }
    }
}
