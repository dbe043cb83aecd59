/*
 * Flat log row that copies an attribute definition's settings together with the panel and
 * attribute names, plus the event type, who made the change and when.
 */
using System;

namespace Evsano.Model.Panel
{
    public class AttributeChangeLog
    {
        public int Id { get; set; }
        public Int32 PanelId { get; set; }
        public Int32 AttributeId { get; set; }
        public string PanelName { get; set; }
        public string AttributeName { get; set; }
        /// <summary>
        /// Type is kept as a raw byte here, unlike the AttributeType enum on AttributeDefinition.
        /// </summary>
        public Byte Type { get; set; }
        public Boolean ImportMergeAllowed { get; set; }
        public Boolean IsAnonymizable { get; set; }
        public Boolean IsRequired { get; set; }
        public Boolean EnableAutoUpdate { get; set; }
        public Byte EventType { get; set; }
        public Int32 ModificationBy { get; set; }
        public System.DateTime ModificationDate { get; set; }
    }
}
