/*
 * Portal settings entity for data-contract serialization. Its scalar properties hold display
 * settings, while its key and navigation properties are kept in step with each other. Setting an
 * image key clears a linked image whose Id differs, and setting an image runs a fixup that copies
 * its Id into the key. The shared _settingFK flag stops those two paths from undoing each other
 * mid-assignment. The two child collections are created lazily as FixupCollection instances; their
 * CollectionChanged handlers point each added item's Portal back at this portal and unlink removed
 * items that still point here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Specialized;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class Portal
    {
        
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string Name { get; set; }
    
        [DataMember]
        public virtual string Description { get; set; }
    
        [DataMember]
        public virtual string Theme { get; set; }
    
        [DataMember]
        public virtual string HeaderLogoImageUrl { get; set; }
    
        [DataMember]
        public virtual string HeaderLogoAlign { get; set; }
    
        [DataMember]
        public virtual string HeaderBackgroundColor { get; set; }
    
        [DataMember]
        public virtual string HeaderBackgroundImageUrl { get; set; }
    
        [DataMember]
        public virtual string FooterHtml { get; set; }
    
        [DataMember]
        public virtual string FooterTextColor { get; set; }
    
        [DataMember]
        public virtual string FooterLinkColor { get; set; }
    
        [DataMember]
        public virtual string FooterBackgroundColor { get; set; }
    
        [DataMember]
        public virtual string HeaderBackgroundImageRepeat { get; set; }
    
        [DataMember]
        public virtual string FooterTextAlignment { get; set; }
    
        [DataMember]
        public virtual bool Active { get; set; }
    
        [DataMember]
        public virtual bool UseDefaultTheme { get; set; }
    
        [DataMember]
        public virtual System.DateTime ModifiedDate { get; set; }
    	/// <summary>
    	/// Backing field for HeaderLogoImageId. The key, not the HeaderLogoImage object, is the
    	/// data member, so the serialized form carries only the image Id.
    	/// </summary>
    	[DataMember]
    	private Nullable<int> _headerLogoImageId;

    	/// <summary>
    	/// Foreign key for HeaderLogoImage. Example: with the key at 3 and a linked image whose Id
    	/// is 3, assigning 5 first clears the image (its Id no longer matches) and then stores 5.
    	/// Assigning the Id the linked image already has leaves the image in place.
    	/// </summary>
    	public virtual Nullable<int> HeaderLogoImageId
    	{
            get { return _headerLogoImageId; }
            set
            {
                try
                {
                    // Raised before HeaderLogoImage may be cleared, so FixupHeaderLogoImage (run
                    // by the image setter) does not write null into the key this setter is about
                    // to assign.
                    _settingFK = true;
                    if (_headerLogoImageId != value)
                    {
                        if (HeaderLogoImage != null && HeaderLogoImage.Id != value)
                        {
                            HeaderLogoImage = null;
                        }
                        _headerLogoImageId = value;
                    }
                }
                finally
                {
                    // Reset in finally so an exception from the image setter cannot leave the flag
                    // set; a stuck flag would stop later clears of HeaderLogoImage from nulling
                    // the key.
                    _settingFK = false;
                }
            }
    	}

        [DataMember]
        public virtual Nullable<int> ExternalId { get; set; }
    	[DataMember]
    	private Nullable<int> _headerBackgroundImageId;

        /// <summary>
        /// Same key and image pairing as HeaderLogoImageId, applied to HeaderBackgroundImage and
        /// its own backing field.
        /// </summary>
        public virtual Nullable<int> HeaderBackgroundImageId
        {
            get { return _headerBackgroundImageId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_headerBackgroundImageId != value)
                    {
                        if (HeaderBackgroundImage != null && HeaderBackgroundImage.Id != value)
                        {
                            HeaderBackgroundImage = null;
                        }
                        _headerBackgroundImageId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        
        /// <summary>
        /// Not a data member, unlike the UserOrGroupInPortals field, so the portal's users are left
        /// out of serialization.
        /// </summary>
        private ICollection<PortalUser> _portalUsers;
        
        /// <summary>
        /// Created on first read so callers can add users without creating the collection first.
        /// The relinking handler is attached only when the collection is a FixupCollection.
        /// </summary>
        public virtual ICollection<PortalUser> PortalUsers
        {
            get
            {
                if (_portalUsers == null)
                {
                    var newCollection = new FixupCollection<PortalUser>();
                    newCollection.CollectionChanged += FixupPortalUsers;
                    _portalUsers = newCollection;
                }
                return _portalUsers;
            }
            set
            {
                // Reassigning the same instance does nothing, so the handler is not detached and
                // attached again.
                if (!ReferenceEquals(_portalUsers, value))
                {
                    var previousValue = _portalUsers as FixupCollection<PortalUser>;
                    if (previousValue != null)
                    {
                        // Detaching from the outgoing collection stops later edits to it from
                        // relinking users to this portal.
                        previousValue.CollectionChanged -= FixupPortalUsers;
                    }
                    _portalUsers = value;
                    // A collection of any other type is stored but gets no handler, so adding to
                    // it does not set each user's Portal.
                    var newValue = value as FixupCollection<PortalUser>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupPortalUsers;
                    }
                }
            }
        }
        
        [DataMember]
        private ICollection<UserOrGroupInPortal> _userOrGroupInPortals;
        
        /// <summary>
        /// Same lazy creation and handler swap as PortalUsers, wired to FixupUserOrGroupInPortals
        /// instead.
        /// </summary>
        public virtual ICollection<UserOrGroupInPortal> UserOrGroupInPortals
        {
            get
            {
                if (_userOrGroupInPortals == null)
                {
                    var newCollection = new FixupCollection<UserOrGroupInPortal>();
                    newCollection.CollectionChanged += FixupUserOrGroupInPortals;
                    _userOrGroupInPortals = newCollection;
                }
                return _userOrGroupInPortals;
            }
            set
            {
                if (!ReferenceEquals(_userOrGroupInPortals, value))
                {
                    var previousValue = _userOrGroupInPortals as FixupCollection<UserOrGroupInPortal>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupUserOrGroupInPortals;
                    }
                    _userOrGroupInPortals = value;
                    var newValue = value as FixupCollection<UserOrGroupInPortal>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserOrGroupInPortals;
                    }
                }
            }
        }

        private PortalImage _headerBackgroundImage;
        
        /// <summary>
        /// Navigation to the background image. A change of reference runs
        /// FixupHeaderBackgroundImage, which brings HeaderBackgroundImageId in line.
        /// </summary>
        public virtual PortalImage HeaderBackgroundImage
        {
            get { return _headerBackgroundImage; }
            set
            {
                if (!ReferenceEquals(_headerBackgroundImage, value))
                {
                    var previousValue = _headerBackgroundImage;
                    _headerBackgroundImage = value;
                    FixupHeaderBackgroundImage(previousValue);
                }
            }
        }
        
        private PortalImage _headerLogoImage;
        
        /// <summary>
        /// Navigation to the logo image. Example: assigning an image with Id 7 while the key is
        /// null makes the fixup set HeaderLogoImageId to 7; that key setter then keeps the image
        /// because its Id matches.
        /// </summary>
        public virtual PortalImage HeaderLogoImage
        {
            get { return _headerLogoImage; }
            set
            {
                if (!ReferenceEquals(_headerLogoImage, value))
                {
                    var previousValue = _headerLogoImage;
                    _headerLogoImage = value;
                    FixupHeaderLogoImage(previousValue);
                }
            }
        }
        
        /// <summary>
        /// Shared by both key setters and true only while one of them runs. It lets the fixups tell
        /// a clear caused by a key change from a clear made by a caller.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Copies the image's Id into the key, or nulls the key when a caller cleared the image.
        /// PortalImage has no link back, so only this portal's side is updated.
        /// </summary>
        private void FixupHeaderBackgroundImage(PortalImage previousValue)
        {
            if (HeaderBackgroundImage != null)
            {
                if (HeaderBackgroundImageId != HeaderBackgroundImage.Id)
                {
                    HeaderBackgroundImageId = HeaderBackgroundImage.Id;
                }
            }
            else if (!_settingFK)
            {
                // Skipped while a key setter is running, because that setter cleared the image and
                // stores the new key itself.
                HeaderBackgroundImageId = null;
            }
        }
        
        /// <summary>
        /// Same steps as FixupHeaderBackgroundImage, applied to the logo image and
        /// HeaderLogoImageId.
        /// </summary>
        private void FixupHeaderLogoImage(PortalImage previousValue)
        {
            if (HeaderLogoImage != null)
            {
                if (HeaderLogoImageId != HeaderLogoImage.Id)
                {
                    HeaderLogoImageId = HeaderLogoImage.Id;
                }
            }
            else if (!_settingFK)
            {
                HeaderLogoImageId = null;
            }
        }
        
        /// <summary>
        /// Keeps each user's Portal in step with membership here. Assigning item.Portal runs that
        /// user's FixupPortal, which finds the user already in this collection and sets its
        /// DefaultPortalId to this portal's Id.
        /// </summary>
        private void FixupPortalUsers(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (PortalUser item in e.NewItems)
                {
                    item.Portal = this;
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (PortalUser item in e.OldItems)
                {
                    // A removed user that has already been pointed at another portal is left
                    // alone, so removing it here cannot undo that newer link.
                    if (ReferenceEquals(item.Portal, this))
                    {
                        item.Portal = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as FixupPortalUsers for the link entries, setting or clearing each entry's
        /// Portal.
        /// </summary>
        private void FixupUserOrGroupInPortals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserOrGroupInPortal item in e.NewItems)
                {
                    item.Portal = this;
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (UserOrGroupInPortal item in e.OldItems)
                {
                    if (ReferenceEquals(item.Portal, this))
                    {
                        item.Portal = null;
                    }
                }
            }
        }

        /// <summary>
        /// Not a data member, so it is computed on each read and never serialized. It returns one
        /// of two fixed marker strings, chosen by Active.
        /// </summary>
        public string StatusLabel
        {
            get { return Active ? "##Global_Active##" : "##Global_Inactive##"; }
        }

    }
}
