/*
 * Holds a reusable email template's subject and HTML and text bodies, keeps its
 * InvitationTemplateCondition collection linked back to it, and builds the bodies to send.
 * GetHtmlBody expands the [$PLINK] placeholder and wraps bare fragments in a full HTML document.
 * GetTextBody returns the stored text body or, when that is empty, strips the tags from
 * GetHtmlBody's result. The condition collection follows the same lazy FixupCollection pattern as
 * EmailInvitation's collections, setting each condition's Template.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;

    [DataContract]
    public partial class EmailTemplate
    {
        [DataMember]
        private ICollection<InvitationTemplateCondition> _vEM_InvitationTemplates;
    
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Subject { get; set; }
        [DataMember]
        public virtual string HTMLBody { get; set; }
        [DataMember]
        public virtual string TEXTBody { get; set; }
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate { get; set; }
        [DataMember]
        public virtual Nullable<int> ModifiedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> ModificationDate { get; set; }
    
        #region Navigation Properties
    
        /// <summary>
        /// Conditions added here get Template set to this template; replacing the collection moves
        /// the handler only when the new value is a FixupCollection.
        /// </summary>
        public virtual ICollection<InvitationTemplateCondition> VEM_InvitationTemplates
        {
            get
            {
                if (_vEM_InvitationTemplates == null)
                {
                    var newCollection = new FixupCollection<InvitationTemplateCondition>();
                    newCollection.CollectionChanged += FixupVEM_InvitationTemplates;
                    _vEM_InvitationTemplates = newCollection;
                }
                return _vEM_InvitationTemplates;
            }
            set
            {
                if (!ReferenceEquals(_vEM_InvitationTemplates, value))
                {
                    var previousValue = _vEM_InvitationTemplates as FixupCollection<InvitationTemplateCondition>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_InvitationTemplates;
                    }
                    _vEM_InvitationTemplates = value;
                    var newValue = value as FixupCollection<InvitationTemplateCondition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_InvitationTemplates;
                    }
                }
            }
        }

        #endregion
    
        #region Association Fixup
    
        private void FixupVEM_InvitationTemplates(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (InvitationTemplateCondition item in e.NewItems)
                {
                    item.Template = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InvitationTemplateCondition item in e.OldItems)
                {
                    // A condition that already points to another template is left untouched.
                    if (ReferenceEquals(item.Template, this))
                    {
                        item.Template = null;
                    }
                }
            }
        }

        #endregion    
        
        //notes: need to replace [$PLINK] left over from the v3.
        //need to also replace missing html tags since users could have deleted them.
        public string GetHtmlBody()
        {
            // Null stays null; an empty string is not null, so it goes on to be wrapped into an
            // HTML document with an empty body.
            string returnValue = HTMLBody;
        
            if (returnValue != null)
            {
                // Example: "Hi [$PLINK]" becomes "Hi <a href="[$PURL]">[$PNAME]</a>"; the [$PURL]
                // and [$PNAME] placeholders are left in the text.
                returnValue = returnValue.Replace("[$PLINK]", "<a href=\"[$PURL]\">[$PNAME]</a>");

                // Wraps only when neither "<body" nor "<html" appears in any letter case, so a
                // body with just one of the two tags is returned unwrapped.
                if (returnValue.IndexOf("<body", StringComparison.InvariantCultureIgnoreCase) == -1 &&
                    returnValue.IndexOf("<html", StringComparison.InvariantCultureIgnoreCase) == -1)
                {
                    // The body is passed as a format argument, not as the format string, so braces
                    // in stored HTML cannot break String.Format.
                    returnValue = String.Format("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<html>\r\n  <head>\r\n      <META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">\r\n  </head>\r\n  <body>\r\n      {0}  </body>\r\n</html>", returnValue);
                }
            }

            return returnValue;
        }

        public string GetTextBody()
        {
            string returnValue = TEXTBody;

            // A whitespace-only TEXTBody is not empty and is returned as is.
            if (String.IsNullOrEmpty(returnValue))
            {
                // The non-greedy match removes each run from a '<' to the next '>', newlines
                // included; for example "<p>Hi</p>" yields "Hi". Entities such as &amp; stay
                // encoded, and the wrapper's line breaks remain.
                returnValue = Regex.Replace(GetHtmlBody() ?? string.Empty, "<(.|\\n)*?>", string.Empty);
            }

            return returnValue;
        }
    }
}
