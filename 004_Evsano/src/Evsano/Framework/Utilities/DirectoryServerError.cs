/*
 * Defines numeric error codes for a directory server and maps server error messages to them. The
 * codes form two groups, one starting at 0 and one at 1000. GetErrorId searches the message for
 * known phrases in a fixed order and returns the code of the first phrase it finds. A message that
 * matches no phrase yields DSC_ER_RFU_2.
 */
using System;

namespace Evsano.Framework.Utilities
{
	/// <summary>
	/// Only constants and one static method; there is no instance state.
	/// </summary>
	public class DirectoryServerError
	{
		// VXD_ER_NO_ERROR
		public const uint VXD_ER_NO_ERROR = 0			; //{ $0 }
		/// <summary>
		/// This group runs from 0 to 30; the trailing comments repeat each value in hexadecimal.
		/// </summary>
		public const uint VXD_ER_INVALID_SESSION = 1	; //{ $1 }
		public const uint VXD_ER_ACCESS_DENIED = 2		; //{ $2 }
		public const uint VXD_ER_ACCESS_UNKNOWN_ERROR = 3	; //{ $3 }
		public const uint VXD_ER_MODIF_DENIED = 4		; //{ $4 }
		public const uint VXD_ER_MODIF_UNKNOWN_ERROR = 5	; //{ $5 }
		public const uint VXD_ER_UNKNOWN_LOGIN_ERROR = 6	; //{ $6 }
		public const uint VXD_ER_IDENTIFICATION_NOT_FOUND = 7	; //{ $7 }
		public const uint VXD_ER_DUPLICATE_ALIAS = 8	; //{ $8 }
		public const uint VXD_ER_ALIAS_AND_ITEM_SAME_PLACE = 9	; //{ $9 }
		public const uint VXD_ER_INCLUSIVE_CONTEXT = 10	; //{ $A }
		public const uint VXD_ER_SCHEDULE_OUT_OF_TIME = 11	; //{ $B }
		public const uint VXD_ER_CONTEXT_NAME_ALREADY_EXIST = 12	; //{ $C }
		public const uint VXD_ER_DUAL_MODIF_DENIED = 13	; //{ $D }
		public const uint VXD_ER_ITEM_NAME_ALREADY_EXIST = 14	; //{ $E }
		public const uint VXD_ER_ALREADY_REGISTER = 15	; //{ $F }
		public const uint VXD_ER_UNKNOWN_REGISTER_ERROR = 16	; //{ $10 }
		public const uint VXD_ER_ITEM_INCOMPATIBLE_TYPE = 17	; //{ $11 }
		public const uint VXD_ER_NOT_YET_SUPPORTED = 18	; //{ $12 }
		public const uint VXD_ER_ITEM_ITEGRITY_ERROR = 19	; //{ $13 }
		public const uint VXD_ER_ALREADY_LOGIN = 20	; //{ $14 }
		public const uint VXD_ER_USER_CONTEXT_PSW_NOT_FOUND = 21	; //{ $15 }
		public const uint VXD_ER_ILLEGAL_NAME = 22	; //{ $16 }
		public const uint VXD_ER_KIND_NOT_FOUND = 23	; //{ $17 }
		public const uint VXD_ER_DATABASE_ERROR = 24	; //{ $18 }
		public const uint VXD_ER_USER_STOPED = 25	; //{ $19 }
		public const uint VXD_ER_USER_LOCKED = 26	; //{ $1A }
		public const uint VXD_ER_ITEM_ALREADY_HAVE_SCHEDULE = 27	; //{ $1B }
		/// <summary>
		/// No phrase in GetErrorId maps to this code, so that method never returns it.
		/// </summary>
		public const uint VXD_ER_COM_ERROR = 28	; //{ $1C }
		/// <summary>
		/// The values jump from 28 to 30; no constant uses 29.
		/// </summary>
		public const uint VXD_ER_PWD_EXPIRED = 30	; //{ $1E }
		// DSC_API_ERROR
		public const uint DSC_ER_NO_ERROR                  = 0;
		/// <summary>
		/// This group starts at 1000 and reuses 0 for no error, a value GetErrorId never returns.
		/// </summary>
		public const uint DSC_ER_SERVER_NOT_FOUND          = 1000; //{ $03E8 }					
		public const uint DSC_ER_ITEM_NOT_FOUND            = 1001; //{ $03E9 }	
		public const uint DSC_ER_PARENT_ITEM_NOT_FOUND     = 1002; //{ $03EA }	
		public const uint DSC_ER_CLIENT_NOT_FOUND          = 1003; //{ $03EB }
		public const uint DSC_ER_UNKNOWN_ITEM_TYPE         = 1004; //{ $03EC }	
		/// <summary>
		/// GetErrorId returns this value when no known phrase is found in the message.
		/// </summary>
		public const uint DSC_ER_RFU_2                     = 1005; //{ $03ED }	
		public const uint DSC_ER_RFU_3                     = 1006; //{ $03EE }	
		public const uint DSC_ER_FIELD_NAME_NOT_FOUND      = 1007; //{ $03EF }	
		/// <summary>
		/// Like the value above it, this one has no phrase in GetErrorId.
		/// </summary>
		public const uint DSC_ER_RFU_4                     = 1008; //{ $03F0 }	
		public const uint DSC_ER_PAGE_KIND_ALREADY_EXIST   = 1009; //{ $03F1 }	
		public const uint DSC_ER_FIELD_NAME_DELETE         = 1010; //{ $03F2 }	
		public const uint DSC_ER_NOT_LOG_TO_SERVER         = 1011; //{ $03F3 }
		public const uint DSC_ER_MULTI_USER_INCOMPATIBLE   = 1012; //{ $03F4 }
		public const uint DSC_ER_SERVER_VERSION_ERROR      = 1013; //{ $03F5 }
		/// <summary>
		/// Neither this value nor the next one is ever returned by GetErrorId.
		/// </summary>
		public const uint DSC_ER_INVALID_PARAMETER         = 1014; //{ $03F6 }
		public const uint DSC_ER_INCOMPATIBLE_CORBA_VERSION= 1015; //{ $03F7 }
		
		/// <summary>
		/// Maps a server message to a code with ordinal, case-sensitive substring searches, so
		/// other text may surround the phrase. Checks run top to bottom and the first hit wins, so
		/// a message holding two phrases gets the code of the earlier check. Example: Login failed:
		/// User is locked. gives 26. The error must not be null.
		/// </summary>
		public static uint GetErrorId(string error)
		{
			// Most phrases include their trailing period, so text that stops before the period
			// does not match.
			if (error.IndexOf("Invalid Session.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_INVALID_SESSION;
			
            if (error.IndexOf("Access Denied.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ACCESS_DENIED;
            
			if (error.IndexOf("Access Unknown Error.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ACCESS_UNKNOWN_ERROR;
			
            if (error.IndexOf("Modification Denied.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_MODIF_DENIED;
            
			if (error.IndexOf("Modification Unknown Error.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_MODIF_UNKNOWN_ERROR;
            
			if (error.IndexOf("Unknown Login Error.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_UNKNOWN_LOGIN_ERROR;
			
            if (error.IndexOf("Identification Not Found.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_IDENTIFICATION_NOT_FOUND;
			
            if (error.IndexOf("Duplicate Alias.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_DUPLICATE_ALIAS;
			
            if (error.IndexOf("Alias and Item cannot be at the same place.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ALIAS_AND_ITEM_SAME_PLACE;
			
            if (error.IndexOf("Inclusive Context.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_INCLUSIVE_CONTEXT;
            
			if (error.IndexOf("Schedule Out of Time.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_SCHEDULE_OUT_OF_TIME;
			
            if (error.IndexOf("Context name already exists.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_CONTEXT_NAME_ALREADY_EXIST;
            
			if (error.IndexOf("Dual modification denied.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_DUAL_MODIF_DENIED;
			
            if (error.IndexOf("Item Name already exists.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ITEM_NAME_ALREADY_EXIST;
			
            if (error.IndexOf("Already registered.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ALREADY_REGISTER;
            
			if (error.IndexOf("Unknown registration error.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_UNKNOWN_REGISTER_ERROR;
			
            if (error.IndexOf("Item incompatible type.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ITEM_INCOMPATIBLE_TYPE;
            
			if (error.IndexOf("Not yet supported.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_NOT_YET_SUPPORTED;
			
            if (error.IndexOf("Item integrity error.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ITEM_ITEGRITY_ERROR;
			
            if (error.IndexOf("Already logged in.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ALREADY_LOGIN;
            
			if (error.IndexOf("Invalid username, password or context.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_USER_CONTEXT_PSW_NOT_FOUND;
			
            if (error.IndexOf("Illegal name.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ILLEGAL_NAME;
			
            if (error.IndexOf("Kind not found.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_KIND_NOT_FOUND;
            
			// Matched without a period, so a message with Database Error followed by any detail
			// maps to 24.
			if (error.IndexOf("Database Error", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_DATABASE_ERROR;
			
            if (error.IndexOf("User is not active.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_USER_STOPED;
            
			if (error.IndexOf("User is locked.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_USER_LOCKED;
            
			if (error.IndexOf("Item already have a schedule.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_ITEM_ALREADY_HAVE_SCHEDULE;
			
            // Password expiry maps to 30 and is the last check of the first group.
            if (error.IndexOf("User password expired.", 0, StringComparison.Ordinal) > -1)
				return VXD_ER_PWD_EXPIRED;

			// From here on, phrases map to the group starting at 1000.
			if (error.IndexOf("Server not found.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_SERVER_NOT_FOUND;
			
            // The search is case-sensitive, so Parent item not found., which has a lowercase i,
            // does not hit this check and reaches its own check below.
            if (error.IndexOf("Item not found.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_ITEM_NOT_FOUND;
			
            if (error.IndexOf("Parent item not found.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_PARENT_ITEM_NOT_FOUND;
            
			// Matched without a trailing period.
			if (error.IndexOf("Client not found", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_CLIENT_NOT_FOUND;
			
            if (error.IndexOf("Unknown type.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_UNKNOWN_ITEM_TYPE;
			
            if (error.IndexOf("Field name not found.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_FIELD_NAME_NOT_FOUND;
            
			if (error.IndexOf("Page kind already exists.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_PAGE_KIND_ALREADY_EXIST;
			
            if (error.IndexOf("Field name deleted.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_FIELD_NAME_DELETE;
			
            if (error.IndexOf("Not logged in to server.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_NOT_LOG_TO_SERVER;
			
            if (error.IndexOf("Multi-user incompatible.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_MULTI_USER_INCOMPATIBLE;
			
            if (error.IndexOf("Server version error.", 0, StringComparison.Ordinal) > -1)
				return DSC_ER_SERVER_VERSION_ERROR;
			
			// Any unmatched message, an empty one included, ends here with 1005.
			return DSC_ER_RFU_2;
		}
	}
}
