/*
 * Row shape for a panelist's points transactions. Id is the key with SQL prefix "pt", and the
 * panelist columns use the "panelist" prefix. Source and Operation become display text by resource
 * lookups keyed on "PointsSource" or "PointsOperation" plus the enum member name. FormatedMessage
 * turns a Message beginning with "##" into localized text by parsing a resource key and its
 * arguments.
 */
using Evsano.API.DTO;
using Evsano.Resources;
using System;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Panelist Points DTO
    /// </summary>
    public class PanelistPointsDTO
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataTableSearchable(IsKey = true, SQLFieldPrefix = "pt")]
        public int Id { get; set; }
        /// <summary>
        /// Panelist Id
        /// </summary>
        [DataTableSearchable(SQLFieldPrefix = "panelist")]
        public int PanelistId { get; set; }
        /// <summary>
        /// First Name
        /// </summary>
        [DataTableSearchable(SQLFieldPrefix = "panelist")]
        public string FirstName { get; set; }
        /// <summary>
        /// Last Name
        /// </summary>
        [DataTableSearchable(SQLFieldPrefix = "panelist")]
        public string LastName { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        [DataTableSearchable(SQLFieldPrefix = "panelist")]
        public string UserName { get; set; }
        /// <summary>
        /// Source
        /// </summary>
        [DataTableSearchable]
        public PointsSource Source { get; set; }
        /// <summary>
        /// Formatted source
        /// </summary>
        public string SourceFormatted => Types.ResourceManager.GetString("PointsSource" + Source.ToString());
        /// <summary>
        /// SourceEnumVal
        /// </summary>
        public int SourceEnumVal { get; set; }
        /// <summary>
        /// Operation
        /// </summary>
        [DataTableSearchable]
        public PointsOperation Operation { get; set; }
        /// <summary>
        /// Formatted Operation
        /// </summary>
        public string OperationFormatted => Types.ResourceManager.GetString("PointsOperation" + Operation.ToString());
        /// <summary>
        /// OperationEnumVal
        /// </summary>
        public int OperationEnumVal { get; set; }
        /// <summary>
        /// Points
        /// </summary>
        [DataTableSearchable]
        public int Points { get; set; }
        /// <summary>
        /// Message
        /// </summary>
        [DataTableSearchable]
        public string Message { get; set; }
        /// <summary>
        /// Formatted message
        /// </summary>
        public string FormatedMessage
        {
            get
            {
                string result = Message;
                // Only messages starting with "##" are treated as resource references; null or
                // plain messages are returned unchanged.
                if (result != null && result.StartsWith("##"))
                {
                    // Every "##" is stripped before splitting on ':', so "##Key:a;b##" gives parts
                    // ["Key", "a;b"]. Text after a second ':' lands in parts[2] and is ignored.
                    string[] parts = result.Replace("##", "").Split(':');
                    string textName = parts[0];
                    // With no ':' the bare key itself is returned, without any resource lookup.
                    if (parts.Length == 1)
                    {
                        result = textName;
                    }
                    else
                    {
                        // Arguments are ';'-separated and fill {0}, {1} and so on in the
                        // InlineTexts resource text.
                        string[] stringArguments = parts[1].Split(';');
                        try
                        {
                            result = string.Format(InlineTexts.ResourceManager.GetString(textName), stringArguments);
                        }
                        catch (FormatException)
                        {
                            // string.Format throws FormatException when the text references more
                            // arguments than were supplied. For this one key the arguments are
                            // retried as ','-separated, so
                            // "##PanelistPoints_RewardAction:5,Survey##" yields one argument under
                            // ';' but two under ','.
                            if (textName == "PanelistPoints_RewardAction")
                            {
                                stringArguments = parts[1].Split(',');
                                result = string.Format(InlineTexts.ResourceManager.GetString(textName), stringArguments);
                            }
                            else
                            {
                                // Any other key falls back to the original Message, with its "##"
                                // markers intact.
                                result = Message;
                            }
                        }
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// DateTime of the transaction
        /// </summary>
        [DataTableSearchable]
        public DateTime? DateTime { get; set; }
    }
}
