/*
 * Turns a message given as a list of text lines into a MimeMessage. The constructor copies the
 * lines and parses them at once, and callers then read GetMimeMessage and ErrorMessage.
 * ParseMessage walks the lines with one shared index and a stage value. It hands them first to the
 * top-level header reader, then to the body reader, then repeatedly to the part reader; each
 * advances the index by reference and sets the next stage. Boundary strings read from Content-Type
 * parameters are collected in a shared list that every boundary test uses, so part splitting
 * depends on headers being read first. MimeContentType and BaseMimeMessage hold the parsed values,
 * normalising them through MimeUtility as they are set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using Torrira.Diagnostic;

namespace Torrira.EmailManagement.Business.Protocols.Mime
{
    /// <summary>
    /// Single-use parser: all work happens in the constructor, and the instance then only exposes
    /// the result and the error text.
    /// </summary>
    public class MimeMessageParser
    {
        /// <summary>
        /// Drives the loop in ParseMessage. EndOfHeader means "look for the next part boundary",
        /// and EndOfMessage stops the loop. MessagePartHeader and MessagePartBody are only set
        /// inside the part readers and are never tested by the main loop.
        /// </summary>
        private enum MimeParsingStage
        {
            MessageHeader,
            MessageBody,
            EndOfHeader,
            MessagePartHeader,
            MessagePartBody,
            EndOfMessage = 99
        }

        /// <summary>
        /// Private copy of the input lines; every reader indexes into this list through the shared
        /// line number.
        /// </summary>
        private List<string> msgLines;
        private MimeMessage mimeMessage = new MimeMessage();
        private string errMsg = string.Empty;
        /// <summary>
        /// Boundary strings without their leading dashes, added as Content-Type headers are read
        /// and removed when their closing line is met. Boundaries of nested multiparts land in the
        /// same list, so any of them ends the current part.
        /// </summary>
        private List<string> boundaries = new List<string>();
        /// <summary>
        /// Built only by ParseMessageBody. For a multipart message it only ever receives blank
        /// lines, so it stays empty.
        /// </summary>
        private string messageBody = string.Empty;

        #region Bounce Message Content
        /// <summary>
        /// Phrases searched for in the decoded text; filled each time the bounce check runs.
        /// </summary>
        List<string> bounceMessage = new List<string>();
        #endregion

        /// <summary>
        /// A null sequence makes the List constructor throw ArgumentNullException before any
        /// parsing. A failure during parsing is caught and reported through ErrorMessage instead.
        /// </summary>
        public MimeMessageParser(IEnumerable<string> _msgLines)
        {
            msgLines = new List<string>(_msgLines);
            ParseMessage();
        }

        /// <summary>
        /// Empty after a successful parse; otherwise holds the text of the exception that stopped
        /// it.
        /// </summary>
        public string ErrorMessage
        {
            get { return errMsg; }
        }

        /// <summary>
        /// Stages can change several times within one pass of the loop. The three if blocks run in
        /// sequence, so a body reader that meets a boundary at once hands straight over to the part
        /// reader in the same pass. Each reader leaves the index one line before where the next
        /// read should begin, because the loop's own increment runs afterwards.
        /// </summary>
        private void ParseMessage()
        {
            // Empty input leaves the default, empty MimeMessage in place and no error text.
            if (msgLines == null || msgLines.Count == 0)
                return;

            var stage = MimeParsingStage.MessageHeader;

            messageBody = string.Empty;

            try
            {
                errMsg = string.Empty;

                for (int lineNumber = 0; lineNumber < msgLines.Count; lineNumber++)
                {
                    if (stage == MimeParsingStage.EndOfMessage)
                        break;

                    if (stage == MimeParsingStage.MessageHeader)
                        ParseMessageHeaderField(ref lineNumber, ref stage);

                    if (stage == MimeParsingStage.MessageBody)
                        ParseMessageBody(ref lineNumber, ref stage);


                    // Parts are only read once a boundary is known; without one, EndOfHeader just
                    // lets the loop step over the remaining lines.
                    if (boundaries.Count > 0 && stage == MimeParsingStage.EndOfHeader)
                        ParseMessageBodyParts(ref lineNumber, ref stage);
                }

                mimeMessage.MessageBody = messageBody;

                // The full raw text is kept with CRLF line ends, whatever line ends the input had.
                mimeMessage.Text = string.Join("\r\n", msgLines.ToArray());

                //Search the content and find the bounce message
                CheckIfEmailHasBounceMessageContent();
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into error text. The message keeps whatever
                // fields were set before the failure, and MessageBody and Text may stay unset.
                Logger.Error(ex);
                errMsg += "Parsing message error: " + ex.Message;
            }
        }

        /// <summary>
        /// Skipped when the message already reports IsBouncedResponse. Otherwise it does a
        /// case-insensitive substring search of the text returned by GetTextMessage. The first
        /// phrase found sets HasBounceMessage and ends the search.
        /// </summary>
        private void CheckIfEmailHasBounceMessageContent()
        {
            if (!mimeMessage.IsBouncedResponse)
            {
                string htmlBody = mimeMessage.GetTextMessage();
                //--bounce message content
                bounceMessage.Add("The server was not able to deliver your email message");
                bounceMessage.Add("the recipient server did not respond");
                bounceMessage.Add("The server was not able to deliver your email message");
                bounceMessage.Add("The following address(es) had permanent fatal errors");
                bounceMessage.Add("The following address(es) failed");
                bounceMessage.Add("The following addresses had delivery problems");
                bounceMessage.Add("I was not able to deliver your message to the following addresses");
                bounceMessage.Add("I'm afraid I wasn't able to deliver your message to the following addresses");
                bounceMessage.Add("I'm afraid I had problems forwarding your message");
                bounceMessage.Add("I'm afraid I had problems forwarding your message");
                bounceMessage.Add("Delivery to the following recipient failed permanently");
                bounceMessage.Add("Delivery to the following recipients has been delayed");
                bounceMessage.Add("Delivery to the following recipients failed");
                bounceMessage.Add("Delivery to the following recipients has been delayed.");
                bounceMessage.Add("Your message could not be delivered to");
                bounceMessage.Add("Your message did not reach some or all of the intended recipients");
                bounceMessage.Add("Unable to deliver message to the following recipients");
                bounceMessage.Add("Could not deliver message to the following recipient(s)");
                bounceMessage.Add("This is a permanent error");
                bounceMessage.Add("The recipient does not exist");
                bounceMessage.Add("A message that you sent could not be delivered to ");


                foreach (var bounce in bounceMessage)
                {
                    if (htmlBody.ToLower().IndexOf(bounce.ToLower()) != -1)
                    {
                        mimeMessage.HasBounceMessage = true;
                        break;
                    }
                }

            }

        }


        /// <summary>
        /// Reads top-level headers up to the first empty line. Each field must start the line and
        /// be followed directly by a colon, matched without regard to case. Unknown headers and
        /// folded continuation lines are skipped. It ends with the index past the blank line and
        /// the stage set to MessageBody.
        /// </summary>
        private void ParseMessageHeaderField(ref int lineNumber, ref MimeParsingStage stage)
        {

            try
            {
                while (lineNumber < msgLines.Count && !string.IsNullOrEmpty(msgLines[lineNumber]))
                {
                    var str = msgLines[lineNumber].ToLower();
                    if (str.Length == 0)
                        break;

                    // "To" is matched only as "To:" at line start, so headers such as
                    // "Thread-Topic" or "Reply-To" do not fall into this branch.
                    if (HasHeaderField(msgLines[lineNumber], "From"))
                    {
                        mimeMessage.From = GetHeaderField(msgLines[lineNumber], "From");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "To"))
                    {
                        mimeMessage.To = GetHeaderField(msgLines[lineNumber], "To");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "Subject"))
                    {
                        mimeMessage.Subject = GetHeaderField(msgLines[lineNumber], "Subject");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "ReplyTo"))
                    {
                        mimeMessage.ReplyTo = GetHeaderField(msgLines[lineNumber], "ReplyTo");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "VX-Message-ID"))
                    {
                        mimeMessage.MessageID = GetHeaderField(msgLines[lineNumber], "VX-Message-ID");
                    }
                    else if (string.IsNullOrWhiteSpace(mimeMessage.MessageID) && HasHeaderField(msgLines[lineNumber], "Message-ID"))
                    {
                        // VX-Message-ID wins whatever the order. If Message-ID comes first it is
                        // overwritten by VX-Message-ID later, and if VX-Message-ID comes first,
                        // Message-ID is skipped because MessageID is already set.
                        mimeMessage.MessageID = GetHeaderField(msgLines[lineNumber], "Message-ID");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "Return-Path"))
                    {
                        mimeMessage.ReturnPath = GetHeaderField(msgLines[lineNumber], "Return-Path");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "In-Reply-To"))
                    {
                        mimeMessage.InReplyTo = GetHeaderField(msgLines[lineNumber], "In-Reply-To");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "References"))
                    {
                        mimeMessage.ReferencedMessageID = GetHeaderField(msgLines[lineNumber], "References");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "Content-Transfer-Encoding"))
                    {
                        mimeMessage.ContentTransferEncoding = GetHeaderField(msgLines[lineNumber], "Content-Transfer-Encoding");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "Date"))
                    {
                        mimeMessage.Date = GetHeaderField(msgLines[lineNumber], "Date");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "Cc"))
                    {
                        mimeMessage.Cc = GetHeaderField(msgLines[lineNumber], "Cc");
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "Content-Type"))
                    {
                        // A ref argument must be a variable of exactly BaseMimeMessage type, so
                        // the MimeMessage field is passed through this local.
                        BaseMimeMessage message = mimeMessage;
                        ParseMessageContentType(msgLines, ref lineNumber, ref message);
                        // The content-type reader has already moved the index past the header and
                        // any indented parameter lines it used, so the normal increment below is
                        // skipped.
                        continue;
                    }
                    else if (HasHeaderField(msgLines[lineNumber], "X-SpamReason"))
                    {
                        mimeMessage.SpamReason = GetHeaderField(msgLines[lineNumber], "X-SpamReason");
                    }

                    lineNumber++;
                    // Yields the rest of the time slice to other ready threads; it does not change
                    // the result.
                    System.Threading.Thread.Sleep(0);
                }

                // Steps over the empty line that ended the headers.
                lineNumber++;

                stage = MimeParsingStage.MessageBody;

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Collects plain body lines into messageBody, joined with CRLF. For a multipart message it
        /// only consumes blank lines and stops at the first non-empty line, which is left to the
        /// part reader.
        /// </summary>
        private void ParseMessageBody(ref int lineNumber, ref MimeParsingStage _stage)
        {
            try
            {
                // The body starts directly with a boundary line, so the part reader can take over
                // in the same pass of ParseMessage.
                if (lineNumber < msgLines.Count && IsLineBoundaryStartTag(msgLines[lineNumber]))
                {
                    _stage = MimeParsingStage.EndOfHeader;
                    return;
                }

                while (lineNumber < msgLines.Count)
                {
                    if (mimeMessage.IsMultiPart && !String.IsNullOrEmpty(msgLines[lineNumber]))
                        break;

                    if (!String.IsNullOrEmpty(messageBody))
                        messageBody += "\r\n";

                    // In a single-part message, a line with a blank line above and below is
                    // compared with known separators that introduce a quoted copy of the returned
                    // message. The first and last lines are never tested, because both neighbours
                    // must exist.
                    if (!mimeMessage.IsMultiPart && (lineNumber + 1) < msgLines.Count && lineNumber > 0 && msgLines[lineNumber - 1] == "" && msgLines[lineNumber + 1] == "")
                    {
                        if (msgLines[lineNumber] == "--- Below this line is a copy of the message."
                            || msgLines[lineNumber] == "------ This is a copy of the message, including all the headers. ------"
                            || msgLines[lineNumber] == "----- Original message -----"
                            || msgLines[lineNumber] == "   -- The header and top 20 lines of the message follows --")
                        {
                            // The copied message is then read as one part: its header lines are
                            // skipped, and the lines after the first blank become the part data.
                            _stage = MimeParsingStage.MessagePartHeader;
                            //--- remove empty lines
                            while (String.IsNullOrEmpty(msgLines[lineNumber]))
                                lineNumber++;
                            ParseMessageBodyParts(ref lineNumber, ref _stage);
                            break;
                        }
                    }

                    // The separator case breaks out before this line, so the separator itself is
                    // not added to the body.
                    messageBody += msgLines[lineNumber];

                    // A line that starts a known boundary is not stepped over, so the part reader
                    // sees it next.
                    if (!(lineNumber < msgLines.Count && boundaries.Count > 0 && IsLineBoundaryStartTag(msgLines[lineNumber])))
                        lineNumber++;
                }

                // Moves past the line that ended the loop, such as a multipart preamble line,
                // unless it is a boundary start that the part reader must see.
                if (!(lineNumber < msgLines.Count && boundaries.Count > 0 && IsLineBoundaryStartTag(msgLines[lineNumber])))
                    lineNumber++;

                // Multipart messages go on to part reading. Any other message ends the main loop
                // here, even after a quoted copy was read as a part.
                if (mimeMessage.IsMultiPart)
                    _stage = MimeParsingStage.EndOfHeader;
                else
                    _stage = MimeParsingStage.EndOfMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads at most one part per call. It drops a closing boundary line if one is here, enters
        /// the part when the index is on an opening boundary, and reads the part headers up to a
        /// blank line. It then reads the part body up to the next opening or closing boundary of
        /// any known boundary, and appends the part to MessageBodyParts. Called with the index
        /// elsewhere, it changes nothing, and ParseMessage steps on by one line.
        /// </summary>
        private void ParseMessageBodyParts(ref int lineNumber, ref MimeParsingStage stage)
        {
            try
            {
                BaseMimeMessage mimeMessagePart = null;
                StringBuilder strBuilder = new StringBuilder();

                //Remove end boundary lines (common example, iOS and Android email clients)
                if (lineNumber < msgLines.Count && IsLineBoundaryEndTag(msgLines[lineNumber]))
                {
                    // Once its closing line is passed, a boundary no longer matches, so later
                    // lines that look like it are not split on.
                    RemoveLineFromBoundaryTag(msgLines[lineNumber]);
                    lineNumber++;
                }

                if (lineNumber < msgLines.Count && IsLineBoundaryStartTag(msgLines[lineNumber]))
                {
                    stage = MimeParsingStage.MessagePartHeader;
                    lineNumber++;
                }

                // Also true on entry from ParseMessageBody, where a quoted returned message is
                // read as a part without any boundary line.
                if (stage == MimeParsingStage.MessagePartHeader)
                {
                    // The part object is created on the first header line. A part with no headers
                    // gets one created in the body loop instead.
                    while (lineNumber < msgLines.Count && !string.IsNullOrEmpty(msgLines[lineNumber]))
                    {
                        if (mimeMessagePart == null)
                            mimeMessagePart = new MimeMessagePart();

                        // Content-Type and Content-Disposition readers advance the index
                        // themselves, including over indented parameter lines. The other branches
                        // advance it here, and unknown lines are skipped.
                        if (HasHeaderField(msgLines[lineNumber], "Content-Type"))
                            ParseMessageContentType(msgLines, ref lineNumber, ref mimeMessagePart);
                        else if (HasHeaderField(msgLines[lineNumber], "Content-Transfer-Encoding"))
                        {
                            mimeMessagePart.ContentTransferEncoding = GetHeaderField(msgLines[lineNumber], "Content-Transfer-Encoding");
                            lineNumber++;
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "Content-Description"))
                        {
                            mimeMessagePart.ContentDescription = GetHeaderField(msgLines[lineNumber], "Content-Description");
                            lineNumber++;
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "Content-Disposition"))
                            ParseMessageContentDisposition(msgLines, ref lineNumber, ref mimeMessagePart);
                        else if (HasHeaderField(msgLines[lineNumber], "Content-ID"))
                        {
                            mimeMessagePart.ContentID = GetHeaderField(msgLines[lineNumber], "Content-ID");
                            lineNumber++;
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "Content-Location"))
                        {
                            mimeMessagePart.ContentLocation = GetHeaderField(msgLines[lineNumber], "Content-Location");
                            lineNumber++;
                        }
                        else if (!string.IsNullOrEmpty(msgLines[lineNumber]))
                            lineNumber++;

                        System.Threading.Thread.Sleep(0);
                    }

                    if (string.IsNullOrEmpty(msgLines[lineNumber]))
                        lineNumber++;

                    // The loop stops one line short of the end, so the last line of the input is
                    // never added to a part.
                    stage = MimeParsingStage.MessagePartBody;
                    while (((lineNumber + 1) < msgLines.Count) && !IsLineBoundaryStartTag(msgLines[lineNumber]) && !IsLineBoundaryEndTag(msgLines[lineNumber]))
                    {
                        if (mimeMessagePart == null)
                            mimeMessagePart = new MimeMessagePart();

                        // Lines in a part body that look like headers fill the part's address
                        // fields, which lets an embedded returned message keep its From, To,
                        // Subject and IDs. Every line is still copied into the part data below.
                        if (HasHeaderField(msgLines[lineNumber], "VX-Message-ID"))
                        {
                            mimeMessagePart.MessageID = GetHeaderField(msgLines[lineNumber], "VX-Message-ID");
                        }
                        else if (string.IsNullOrWhiteSpace(mimeMessagePart.MessageID) && HasHeaderField(msgLines[lineNumber], "Message-ID"))
                        {
                            mimeMessagePart.MessageID = GetHeaderField(msgLines[lineNumber], "Message-ID");
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "From"))
                        {
                            mimeMessagePart.From = GetHeaderField(msgLines[lineNumber], "From");
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "To"))
                        {
                            mimeMessagePart.To = GetHeaderField(msgLines[lineNumber], "To");
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "Subject"))
                        {
                            mimeMessagePart.Subject = GetHeaderField(msgLines[lineNumber], "Subject");
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "ReplyTo"))
                        {
                            mimeMessagePart.ReplyTo = GetHeaderField(msgLines[lineNumber], "ReplyTo");
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "Date"))
                        {
                            mimeMessagePart.Date = GetHeaderField(msgLines[lineNumber], "Date");
                        }
                        else if (HasHeaderField(msgLines[lineNumber], "Cc"))
                        {
                            mimeMessagePart.Cc = GetHeaderField(msgLines[lineNumber], "Cc");
                        }
                        else if (mimeMessagePart.HasDeliveryStatus)
                        {
                            // Delivery-status fields are only read when this part's Content-Type
                            // is message/delivery-status. They are matched anywhere in the line,
                            // not only at its start.
                            if (HasBodyField(msgLines[lineNumber], "Action"))
                            {
                                mimeMessagePart.Action = GetHeaderField(msgLines[lineNumber], "Action");
                            }
                            else if (HasBodyField(msgLines[lineNumber], "Status"))
                            {
                                mimeMessagePart.Status = GetBodyField(msgLines[lineNumber], "Status");
                            }
                            else if (HasBodyField(msgLines[lineNumber], "Diagnostic-Code"))
                            {
                                mimeMessagePart.DiagnosticCode = GetHeaderField(msgLines[lineNumber], "Diagnostic-Code");
                            }
                            else if (HasBodyField(msgLines[lineNumber], "Final-Recipient"))
                            {
                                // The value is expected as "type; address". The text after the
                                // first semicolon is stored, and a value without a semicolon is
                                // ignored.
                                string finalRec = GetBodyField(msgLines[lineNumber], "Final-Recipient");
                                int i = finalRec.IndexOf(';');
                                if (i != -1)
                                {
                                    mimeMessagePart.AddFinalRecipient(finalRec.Substring(i + 1));
                                }
                            }
                            else if (HasBodyField(msgLines[lineNumber], "Original-Recipient"))
                            {
                                string orgRec = GetBodyField(msgLines[lineNumber], "Original-Recipient");
                                int i = orgRec.IndexOf(';');
                                if (i != -1)
                                {
                                    mimeMessagePart.AddFinalRecipient(orgRec.Substring(i + 1));
                                }
                                else if (!string.IsNullOrEmpty(orgRec))
                                {
                                    mimeMessagePart.AddFinalRecipient(MimeUtility.ExtractEmail(orgRec));
                                }

                            }
                        }

                        // AppendLine uses the platform line end, so the part data may end lines
                        // differently from the CRLF used for the message text.
                        strBuilder.AppendLine(msgLines[lineNumber]);
                        lineNumber++;
                        System.Threading.Thread.Sleep(0);
                    }

                    if (mimeMessagePart != null)
                    {
                        ((MimeMessagePart)mimeMessagePart).Data = strBuilder.ToString();
                        mimeMessage.MessageBodyParts.Add((MimeMessagePart)mimeMessagePart);
                    }

                    // Steps back one line so the main loop's increment lands on the boundary line
                    // again, and the next call can open or close the following part.
                    lineNumber--;
                }

                // Back to EndOfHeader so ParseMessage keeps calling this method until it runs out
                // of lines.
                stage = MimeParsingStage.EndOfHeader;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads a Content-Disposition header into the part, then looks for name and filename
        /// parameters on the following indented lines, in that order only.
        /// </summary>
        private void ParseMessageContentDisposition(IList _msgLines, ref int _lineNumber, ref BaseMimeMessage _mimeMessagePart)
        {
            _mimeMessagePart.ContentDisposition = GetHeaderField((string)_msgLines[_lineNumber], "Content-Disposition");
            // Inline parameters are split on semicolons and fed back through this same method as a
            // list of lines. The first piece yields the disposition value, and the pieces after it
            // are tested as indented parameter lines.
            if (_mimeMessagePart.ContentDisposition.IndexOf(";") != -1)
            {
                int i = 0;
                ParseMessageContentDisposition(_mimeMessagePart.ContentDisposition.Split(new char[] { ';' }), ref i, ref _mimeMessagePart);
            }
            _lineNumber++;
            // The matching parameter values go into the part's MimeContentType, not into the
            // disposition.
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "name"))
            {
                _mimeMessagePart.MimeContentType.Name = GetHeaderSubField((string)_msgLines[_lineNumber], "name");
                _lineNumber++;
            }
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "filename"))
            {
                _mimeMessagePart.MimeContentType.FileName = GetHeaderSubField((string)_msgLines[_lineNumber], "filename");
                _lineNumber++;
            }
        }

        /// <summary>
        /// Reads a Content-Type header and then checks the following lines, once each and in a
        /// fixed order: name, filename, charset, type, report-type, boundary. A parameter line out
        /// of that order is not read here; the caller's header loop skips it as an unknown line.
        /// </summary>
        private void ParseMessageContentType(IList _msgLines, ref int _lineNumber, ref BaseMimeMessage _mimeMessagePart)
        {
            _mimeMessagePart.MimeContentType.ContentType = GetHeaderField((string)_msgLines[_lineNumber], "Content-Type");
            // The same split as for dispositions. For example, "Content-Type: text/plain;
            // charset=utf-8" splits into a piece holding the type and " charset=utf-8", and the
            // leading space lets the parameter test match the second piece.
            if (_mimeMessagePart.MimeContentType.ContentType.IndexOf(";") != -1)
            {
                int i = 0;
                ParseMessageContentType(_mimeMessagePart.MimeContentType.ContentType.Split(new char[] { ';' }), ref i, ref _mimeMessagePart);
            }

            _lineNumber++;
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "name"))
            {
                _mimeMessagePart.MimeContentType.Name = GetHeaderSubField((string)_msgLines[_lineNumber], "name");
                _lineNumber++;
            }
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "filename"))
            {
                _mimeMessagePart.MimeContentType.FileName = GetHeaderSubField((string)_msgLines[_lineNumber], "filename");
                _lineNumber++;
            }
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "charset"))
            {
                _mimeMessagePart.MimeContentType.Charset = GetHeaderSubField((string)_msgLines[_lineNumber], "charset");
                _lineNumber++;
            }
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "type"))
            {
                _mimeMessagePart.MimeContentType.Type = GetHeaderSubField((string)_msgLines[_lineNumber], "type");
                _lineNumber++;
            }
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "report-type"))
            {
                _mimeMessagePart.MimeContentType.ReportType = GetHeaderSubField((string)_msgLines[_lineNumber], "report-type");
                _lineNumber++;
            }
            // A boundary parameter is what makes part splitting possible. Each distinct value is
            // stored once, compared without regard to case.
            if (_lineNumber < _msgLines.Count && HasHeaderSubField((string)_msgLines[_lineNumber], "boundary"))
            {
                _mimeMessagePart.MimeContentType.Boundary = GetHeaderSubField((string)_msgLines[_lineNumber], "boundary");
                if (!BoundaryTagExist(_mimeMessagePart.MimeContentType.Boundary))
                    boundaries.Add(_mimeMessagePart.MimeContentType.Boundary);
                _lineNumber++;
            }
        }

        /// <summary>
        /// Opening boundary: two dashes followed by exactly a known boundary, matched without
        /// regard to case. With boundary "abc", "--abc" matches and "--abc--" does not.
        /// </summary>
        private bool IsLineBoundaryStartTag(string _line)
        {
            return _line.StartsWith("--") && _line.Length > 2 && boundaries.Exists(delegate (string _s) { return string.Compare(_s, _line.Substring(2), true) == 0; });
        }

        private bool BoundaryTagExist(string tag)
        {
            return boundaries.Exists(delegate (string s) { return string.Compare(s, tag, true) == 0; });
        }
        /// <summary>
        /// Closing boundary: two dashes, a known boundary and two more dashes. With "--abc--", the
        /// four dashes are cut off and "abc" is compared with the list.
        /// </summary>
        private bool IsLineBoundaryEndTag(string _line)
        {
            return _line.StartsWith("--") && _line.EndsWith("--") && _line.Length > 3 && boundaries.Exists(delegate (string _s) { return string.Compare(_s, _line.Substring(2, _line.Length - 4), true) == 0; });
        }

        /// <summary>
        /// The caller has already checked the line shape. List.Remove compares exactly, so the
        /// stored boundary must match in case as well.
        /// </summary>
        private bool RemoveLineFromBoundaryTag(string _line)
        {
            return boundaries.Remove(_line.Substring(2, _line.Length - 4));
        }

        /// <summary>
        /// The field name is placed in the pattern without escaping, and the colon must follow it
        /// directly at the start of the line.
        /// </summary>
        private bool HasHeaderField(string _line, string _field)
        {
            return Regex.Match(_line, string.Format(@"^{0}:.*$", _field), RegexOptions.IgnoreCase).Success;
        }
        /// <summary>
        /// Matches indented parameter lines such as "\tboundary=..." whose parameter name comes
        /// straight after the leading whitespace.
        /// </summary>
        private bool HasHeaderSubField(string _line, string _field)
        {
            return Regex.Match(_line, string.Format(@"^[ |\t]+{0}=.*$", _field), RegexOptions.IgnoreCase).Success;
        }
        /// <summary>
        /// Returns the text after "Field: ". A line that does not match, for example one with no
        /// space after the colon, is returned whole.
        /// </summary>
        private string GetHeaderField(string _line, string _field)
        {
            return Regex.Replace(_line, string.Format(@"^{0}: (.*)$", _field), "$1", RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Unanchored, so the field may appear anywhere in the line.
        /// </summary>
        private bool HasBodyField(string _line, string _field)
        {
            return Regex.Match(_line, string.Format(@"{0}:.*$", _field), RegexOptions.IgnoreCase).Success;
        }

        /// <summary>
        /// Takes the value after "=", dropping leading quotes and stopping at the next quote.
        /// "\tboundary=\"abc\"" gives abc, and an unquoted value runs to the end of the line.
        /// </summary>
        private string GetHeaderSubField(string _line, string _field)
        {
            return Regex.Replace(_line, string.Format(@"^[ |\t]+{0}=[""]*([^""]*).*$", _field), "$1", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Like GetHeaderField but unanchored: only "Field: " onwards is replaced, so any text
        /// before the field name stays in the result.
        /// </summary>
        private string GetBodyField(string _line, string _field)
        {
            return Regex.Replace(_line, string.Format(@"{0}: (.*)$", _field), "$1", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Returns the instance built during construction, even when parsing failed; ErrorMessage
        /// tells the two apart.
        /// </summary>
        public MimeMessage GetMimeMessage()
        {
            if (mimeMessage != null)
                return mimeMessage;
            else
                return new MimeMessage();
        }

    }


    /// <summary>
    /// Holds a Content-Type value and its parameters, with predicates that classify the content by
    /// comparing those strings without regard to case.
    /// </summary>
    public class MimeContentType
    {
        private string contentType = string.Empty;
        private string charset = string.Empty;
        private string name = string.Empty;
        private string type = string.Empty;
        private string fileName = string.Empty;
        private string boundary = string.Empty;
        private string content = string.Empty;
        private string reportType = string.Empty;


        /// <summary>
        /// Only code in this assembly can create it; the shown code does so through
        /// BaseMimeMessage.
        /// </summary>
        internal MimeContentType() { }

        /// <summary>
        /// Most setters store the value through MimeUtility.ExtractValue; Content and ReportType
        /// store it as given.
        /// </summary>
        public string ContentType
        {
            get { return contentType; }
            set { contentType = MimeUtility.ExtractValue(value); }
        }

        public string Charset
        {
            get { return charset; }
            set { charset = MimeUtility.ExtractValue(value); }

        }

        public string Name
        {
            get { return name; }
            set { name = MimeUtility.ExtractValue(value); }
        }

        public string Type
        {
            get { return type; }
            set { type = MimeUtility.ExtractValue(value); }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = MimeUtility.ExtractValue(value); }
        }

        public string Boundary
        {
            get { return boundary; }
            set { boundary = MimeUtility.ExtractValue(value); }
        }


        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public string ReportType
        {
            get { return this.reportType; }
            set { this.reportType = value; }
        }

        /// <summary>
        /// Возвращает значение определяющее содержит ли данный объект сообщения html-текст.
        /// </summary>
        public bool IsHTMLBody
        {
            get { return string.Compare(ContentType, "text/html", true) == 0; }
        }

        /// <summary>
        /// Возвращает значение определяющее содержит ли данный объект сообщения текст.
        /// </summary>
        public bool IsTextBody
        {
            get { return string.Compare(ContentType, "text/plain", true) == 0; }
        }

        /// <summary>
        /// Treats any charset naming unicode or utf-8 as Unicode, compared in lower case.
        /// </summary>
        public bool IsUnicode
        {
            get { return Charset.ToLower().IndexOf("unicode") != -1 || Charset.ToLower().IndexOf("utf-8") != -1; }
        }

        public bool IsASCII
        {
            get { return Charset.ToLower().IndexOf("ascii") != -1; }

        }

        /// <summary>
        /// Looks only at the content type, whereas IsDeliveryStatus below also accepts a
        /// report-type parameter of delivery-status.
        /// </summary>
        public bool HasDeliveryStatus
        {
            get { return string.Compare(ContentType, "message/delivery-status", true) == 0; }

        }

        /// <summary>
        /// True for any multipart subtype, such as multipart/mixed or multipart/alternative.
        /// </summary>
        public bool IsMultiPart
        {
            get { return this.ContentType.StartsWith("multipart/", StringComparison.InvariantCultureIgnoreCase); }
        }

        public bool IsNotification
        {
            get { return string.Compare(ReportType, "disposition-notification", true) == 0; }

        }

        public bool IsDeliveryStatus
        {
            get { return string.Compare(ReportType, "delivery-status", true) == 0 || string.Compare(ContentType, "message/delivery-status", true) == 0; }
        }

        /// <summary>
        /// Builds a header value from the stored fields: the content type, then boundary, charset,
        /// type, name and filename, each only when non-empty. For example, "text/plain" with
        /// charset "utf-8" gives "text/plain; charset=utf-8". ReportType is not written, and name
        /// and filename pass through MimeEncoding.DecodeName.
        /// </summary>
        public string GetMimeContentType()
        {
            //Построение заголовка ContentType
            string mimeContentType = string.Format("{0}", this.ContentType);
            if (!string.IsNullOrEmpty(this.Boundary))
                mimeContentType += string.Format("; boundary={0}", this.Boundary);
            if (!string.IsNullOrEmpty(this.Charset))
                mimeContentType += string.Format("; charset={0}", this.Charset);
            if (!string.IsNullOrEmpty(this.Type))
                mimeContentType += string.Format("; type={0}", this.Type);
            if (!string.IsNullOrEmpty(this.Name))
                mimeContentType += string.Format("; name={0}", MimeEncoding.DecodeName(this.Name));
            if (!string.IsNullOrEmpty(this.FileName))
                mimeContentType += string.Format("; filename={0}", MimeEncoding.DecodeName(this.FileName));

            return mimeContentType;
        }
    }

    /// <summary>
    /// Shared base for the whole message and its parts. The parser assigns both a MimeMessage and a
    /// MimeMessagePart to variables of this type.
    /// </summary>
    public class BaseMimeMessage
    {
        /// <summary>
        /// Each instance starts with its own empty content type, so content-type predicates are
        /// false until a Content-Type header is read.
        /// </summary>
        protected MimeContentType contentType = new MimeContentType();

        protected string from = string.Empty;

        protected string to = string.Empty;

        protected string cc = string.Empty;

        protected string replyTo = string.Empty;

        protected string date = string.Empty;

        protected string subject = string.Empty;

        protected string messageId = string.Empty;

        protected string contentTransferEncoding = string.Empty;

        protected string contentDescription = string.Empty;

        protected string contentDisposition = string.Empty;

        protected string contentID = string.Empty;

        protected string contentLocation = string.Empty;

        protected string action = string.Empty;
        protected string status = string.Empty;
        protected string diagnosticCode = string.Empty;
        /// <summary>
        /// Filled through AddFinalRecipient, which skips duplicates.
        /// </summary>
        protected List<string> finalRecipients = new List<string>();
        protected List<string> originalRecipient = new List<string>();

        /// <summary>
        /// Only code in this assembly can construct it directly.
        /// </summary>
        internal BaseMimeMessage() { }

        /// <summary>
        /// Address-like setters store the value through MimeUtility.ExtractEmail, not the raw
        /// header text.
        /// </summary>
        public string From
        {
            get { return from; }
            set { from = MimeUtility.ExtractEmail(value); }
        }

        public string To
        {
            get { return to; }
            set { to = MimeUtility.ExtractEmail(value); }
        }

        public string Cc
        {
            get { return cc; }
            set { cc = MimeUtility.ExtractEmail(value); }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string ReplyTo
        {
            get { return replyTo; }
            set { replyTo = MimeUtility.ExtractEmail(value); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Also goes through ExtractEmail, so message IDs are normalised the same way as addresses.
        /// </summary>
        public string MessageID
        {
            get { return messageId; }
            set { messageId = MimeUtility.ExtractEmail(value); }
        }

        public MimeContentType MimeContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }

        public string ContentTransferEncoding
        {
            get { return contentTransferEncoding; }
            set { contentTransferEncoding = MimeUtility.ExtractValue(value); }
        }

        public string ContentDescription
        {
            get { return contentDescription; }
            set { contentDescription = MimeUtility.ExtractValue(value); }
        }

        public string ContentDisposition
        {
            get { return contentDisposition; }
            set { contentDisposition = MimeUtility.ExtractValue(value); }
        }

        public string ContentID
        {
            get { return contentID; }
            set { contentID = MimeUtility.ExtractValue(value); }
        }

        public string ContentLocation
        {
            get { return contentLocation; }
            set { contentLocation = MimeUtility.ExtractValue(value); }
        }

        /// <summary>
        /// Delegates to the current content type, so it depends on which Content-Type was read for
        /// this part.
        /// </summary>
        public bool HasDeliveryStatus
        {
            get { return this.contentType.HasDeliveryStatus; }

        }

        public string Action
        {
            get { return this.action; }
            set { this.action = value; }
        }

        public string DiagnosticCode
        {
            get { return this.diagnosticCode; }
            set { this.diagnosticCode = value; }
        }

        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// Returns the live list, so callers see later additions and can change it.
        /// </summary>
        public List<string> FinalRecipients
        {
            get { return finalRecipients; }
        }

        public List<string> OriginalRecipient
        {
            get { return originalRecipient; }
        }

        /// <summary>
        /// The recipient is normalised with ExtractValue before a case-sensitive duplicate check,
        /// so values differing only in case are both kept.
        /// </summary>
        public void AddFinalRecipient(string _recipient)
        {
            string iAddr = MimeUtility.ExtractValue(_recipient); ;
            if (!finalRecipients.Contains(iAddr))
            {
                finalRecipients.Add(iAddr);
            }
        }

        public void AddOriginalRecipient(string _recipient)
        {
            string iAddr = MimeUtility.ExtractValue(_recipient);
            if (!originalRecipient.Contains(iAddr))
            {
                originalRecipient.Add(iAddr);
            }
        }
    }
}
