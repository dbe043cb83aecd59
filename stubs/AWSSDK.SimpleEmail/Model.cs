// Stand-in for AWSSDK.SimpleEmail (Amazon SES), which is not served: the requests, answers and
// errors of the calls the e-mail sender makes (see AmazonSimpleEmailServiceClient).
using System;
using System.Collections.Generic;
using System.IO;

namespace Amazon.SimpleEmail.Model
{
    public class MessageRejectedException : AmazonSimpleEmailServiceException
    {
        public MessageRejectedException(string message)
            : base(message, "MessageRejected")
        {
        }
    }

    public class RawMessage
    {
        public RawMessage(MemoryStream data)
        {
            Data = data;
        }

        public MemoryStream Data { get; set; }
    }

    public class SendRawEmailRequest
    {
        public SendRawEmailRequest(RawMessage rawMessage)
        {
            RawMessage = rawMessage;
        }

        public RawMessage RawMessage { get; set; }
    }

    public class SendRawEmailResponse
    {
        public string MessageId { get; set; }
    }

    public class ListVerifiedEmailAddressesRequest
    {
    }

    public class ListVerifiedEmailAddressesResponse
    {
        public List<string> VerifiedEmailAddresses { get; set; }
    }

    public class VerifyEmailAddressRequest
    {
        public string EmailAddress { get; set; }
    }

    public class VerifyEmailAddressResponse
    {
    }

    public class DeleteVerifiedEmailAddressRequest
    {
        public string EmailAddress { get; set; }
    }

    public class DeleteVerifiedEmailAddressResponse
    {
    }

    public class GetSendQuotaRequest
    {
    }

    public class GetSendQuotaResponse
    {
        public double Max24HourSend { get; set; }
        public double MaxSendRate { get; set; }
        public double SentLast24Hours { get; set; }
    }

    public class GetSendStatisticsRequest
    {
    }

    public class GetSendStatisticsResponse
    {
        public List<SendDataPoint> SendDataPoints { get; set; }
    }

    public class SendDataPoint
    {
        public DateTime Timestamp { get; set; }
        public long Bounces { get; set; }
        public long Complaints { get; set; }
        public long DeliveryAttempts { get; set; }
        public long Rejects { get; set; }
    }
}
