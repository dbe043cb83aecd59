/*
 * Represents one inherited permission row that links a source permission, a user group and an
 * object type, and keeps each link's id and navigation object in step. Setting a navigation object
 * moves this row from the old object's VSM_UserGroupPermissionInherited collection to the new
 * one's and copies the new object's Id into the matching id. Setting an id drops a navigation
 * object whose Id no longer matches. The shared _settingFK flag lets fixups know an id setter is
 * running, so they leave the new id alone.
 */
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
	[DataContract]
	public class VSM_UserGroupPermissionInherited
	{
		#region Primitive Properties

		[DataMember]
		private int _sourceId;
		public virtual int SourceId
		{
			get { return _sourceId; }
			set
			{
				try
				{
					// Raised for the whole setter so that nulling the navigation object below does
					// not make its fixup overwrite the id being assigned; the finally block lowers
					// it again even if a fixup throws.
					_settingFK = true;
					if (_sourceId != value)
					{
						if (VSM_UserGroupPermission != null && VSM_UserGroupPermission.Id != value)
						{
							VSM_UserGroupPermission = null;
						}
						_sourceId = value;
					}
				}
				finally
				{
					_settingFK = false;
				}
			}
		}
		[DataMember]
		public virtual int Id { get; set; }
		[DataMember]
		private int? _userGroupId;
		public virtual int? UserGroupId
		{
			get { return _userGroupId; }
			set
			{
				try
				{
					_settingFK = true;
					if (_userGroupId != value)
					{
						// Example: setting UserGroupId to 5 while UserGroup has Id 3 nulls
						// UserGroup. FixupUserGroup then removes this row from group 3's
						// collection and, seeing _settingFK, skips clearing the id. After that,
						// _userGroupId becomes 5.
						if (UserGroup != null && UserGroup.Id != value)
						{
							UserGroup = null;
						}
						_userGroupId = value;
					}
				}
				finally
				{
					_settingFK = false;
				}
			}
		}
		[DataMember]
		private int? _objectTypeId;
		public virtual int? ObjectTypeId
		{
			get { return _objectTypeId; }
			set
			{
				try
				{
					_settingFK = true;
					if (_objectTypeId != value)
					{
						if (VSM_ObjectType != null && VSM_ObjectType.Id != value)
						{
							VSM_ObjectType = null;
						}
						_objectTypeId = value;
					}
				}
				finally
				{
					_settingFK = false;
				}
			}
		}
		[DataMember]
		public virtual int? ObjectId { get; set; }

		#endregion

		#region Navigation Properties

		private VSM_ObjectType _vSM_ObjectType;
		public virtual VSM_ObjectType VSM_ObjectType
		{
			get
			{
				return _vSM_ObjectType;
			}
			set
			{
				// Only a different reference triggers fixup, so assigning the same object again
				// touches no collections or ids.
				if (!ReferenceEquals(_vSM_ObjectType, value))
				{
					var previousValue = _vSM_ObjectType;
					_vSM_ObjectType = value;
					FixupVSM_ObjectType(previousValue);
				}
			}
		}

		private VSM_UserGroupPermission _vSM_UserGroupPermission;
		public virtual VSM_UserGroupPermission VSM_UserGroupPermission
		{
			get
			{
				return _vSM_UserGroupPermission;
			}
			set
			{
				if (!ReferenceEquals(_vSM_UserGroupPermission, value))
				{
					var previousValue = _vSM_UserGroupPermission;
					_vSM_UserGroupPermission = value;
					FixupVSM_UserGroupPermission(previousValue);
				}
			}
		}

		private UserGroup _userGroup;
		public virtual UserGroup UserGroup
		{
			get
			{
				return _userGroup;
			}
			set
			{
				if (!ReferenceEquals(_userGroup, value))
				{
					var previousValue = _userGroup;
					_userGroup = value;
					FixupUserGroup(previousValue);
				}
			}
		}

		#endregion

		#region Association Fixup

		private bool _settingFK = false;

		private void FixupVSM_ObjectType(VSM_ObjectType previousValue)
		{
			if (previousValue != null && previousValue.VSM_UserGroupPermissionInherited.Contains(this))
			{
				previousValue.VSM_UserGroupPermissionInherited.Remove(this);
			}

			if (VSM_ObjectType != null)
			{
				if (!VSM_ObjectType.VSM_UserGroupPermissionInherited.Contains(this))
				{
					VSM_ObjectType.VSM_UserGroupPermissionInherited.Add(this);
				}
				// Goes through the id setter; because the new id equals this object's Id, the
				// setter keeps the object instead of nulling it.
				if (ObjectTypeId != VSM_ObjectType.Id)
				{
					ObjectTypeId = VSM_ObjectType.Id;
				}
			}
			else if (!_settingFK)
			{
				// Reached only when the object is cleared directly, not from within the
				// ObjectTypeId setter.
				ObjectTypeId = null;
			}
		}

		private void FixupVSM_UserGroupPermission(VSM_UserGroupPermission previousValue)
		{
			if (previousValue != null && previousValue.VSM_UserGroupPermissionInherited.Contains(this))
			{
				previousValue.VSM_UserGroupPermissionInherited.Remove(this);
			}

			if (VSM_UserGroupPermission != null)
			{
				if (!VSM_UserGroupPermission.VSM_UserGroupPermissionInherited.Contains(this))
				{
					VSM_UserGroupPermission.VSM_UserGroupPermissionInherited.Add(this);
				}
				// SourceId is not nullable and this method has no else branch, so clearing this
				// navigation object leaves SourceId unchanged.
				if (SourceId != VSM_UserGroupPermission.Id)
				{
					SourceId = VSM_UserGroupPermission.Id;
				}
			}
		}

		private void FixupUserGroup(UserGroup previousValue)
		{
			if (previousValue != null && previousValue.VSM_UserGroupPermissionInherited.Contains(this))
			{
				previousValue.VSM_UserGroupPermissionInherited.Remove(this);
			}

			if (UserGroup != null)
			{
				if (!UserGroup.VSM_UserGroupPermissionInherited.Contains(this))
				{
					UserGroup.VSM_UserGroupPermissionInherited.Add(this);
				}
				if (UserGroupId != UserGroup.Id)
				{
					UserGroupId = UserGroup.Id;
				}
			}
			else if (!_settingFK)
			{
				UserGroupId = null;
			}
		}

		#endregion
	}
}
