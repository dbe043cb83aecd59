/*
 * Plain entity classes for response data (respondents, sessions, answers, quotas and email
 * invitations), plus an Entity Framework ObjectContext that exposes one ObjectSet for each of the
 * six classes. The classes carry only scalar properties and no fixup code, so they hold no object
 * references to each other, only id values such as RespondentId or InvitationId. Each set is
 * created on first read of its context property and then cached in that context instance.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lorvelin.Model.ResponseModel;

namespace Lorvelin.Model.ResponseModel {
    //
    //  EF MODEL
    //
    [DataContract]
    public class Response_EmailInvitation {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int ProjectId { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Description { get; set; }
        [DataMember]
        public virtual string Status { get; set; }
        [DataMember]
        public virtual string InvitationType { get; set; }
    }
    
    /// <summary>
    /// InvitationId and RespondentId are nullable, so a history row can be held with either id
    /// unset.
    /// </summary>
    [DataContract]
    public class Response_EmailInvitationHistory {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual Nullable<int> InvitationId { get; set; }
        [DataMember]
        public virtual Nullable<int> RespondentId { get; set; }
        [DataMember]
        public virtual string RecipientEmail { get; set; }
        [DataMember]
        public virtual string Status { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> TimeStampGMT { get; set; }
    }
    
    /// <summary>
    /// One session of a respondent: the session number, its date and duration, and the name of the
    /// last question displayed.
    /// </summary>
    [DataContract]
    public class Response_Historic {
        [DataMember]
        public virtual int RespondentId { get; set; }
        [DataMember]
        public virtual int SessionNumber { get; set; }
        [DataMember]
        public virtual System.DateTime SessionDate { get; set; }
        [DataMember]
        public virtual int SessionDuration { get; set; }
        [DataMember]
        public virtual string LastDisplayedQuestionName { get; set; }
    }
    
    [DataContract]
    public class Response_Quota {
        [DataMember]
        public virtual int QuotaId { get; set; }
        [DataMember]
        public virtual int Stratum { get; set; }
        /// <summary>
        /// Nullable, so a quota stratum can be held without an objective.
        /// </summary>
        [DataMember]
        public virtual Nullable<double> Objective { get; set; }
    }
    
    [DataContract]
    public class Response_Respondent {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual Nullable<int> SessionCount { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> LastSessionDate { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> modified { get; set; }
        [DataMember]
        public virtual bool Active { get; set; }
        [DataMember]
        public virtual Nullable<byte> DispositionCode { get; set; }
    }
    
    /// <summary>
    /// One stored answer: the respondent, the variable by both id and name, the Matrix and Mention
    /// numbers, and the answer text in Content.
    /// </summary>
    [DataContract]
    public class Response_Response {
        [DataMember]
        public virtual int RespondentId { get; set; }
        [DataMember]
        public virtual int VariableId { get; set; }
        [DataMember]
        public virtual string VariableName { get; set; }
        [DataMember]
        public virtual int Matrix { get; set; }
        [DataMember]
        public virtual int Mention { get; set; }
        [DataMember]
        public virtual string Content { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> modified { get; set; }
    }
    
    /// <summary>
    /// Properties on the entity classes are virtual, which lets Entity Framework create proxy types
    /// for them.
    /// </summary>
    public class ResponseContext : ObjectContext {
        /// <summary>
        /// The name= form makes Entity Framework read the connection string called ResponseContext
        /// from the application configuration.
        /// </summary>
        public const string ConnectionString = "name=ResponseContext";
        /// <summary>
        /// Entity container passed to every constructor; the entity set names used below are
        /// resolved within it.
        /// </summary>
        public const string ContainerName = "ResponseContext";
    
        public ResponseContext()
            : base(ConnectionString, ContainerName) {
            // Each constructor turns on lazy loading, so the setting does not depend on which
            // overload is used.
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Accepts either a full entity connection string or a name= reference.
        /// </summary>
        public ResponseContext(string connectionString)
            : base(connectionString, ContainerName) {
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Uses an already built EntityConnection instead of a connection string.
        /// </summary>
        public ResponseContext(EntityConnection connection)
            : base(connection, ContainerName) {
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        private ObjectSet<Response_Historic> _response_Historics;
        public ObjectSet<Response_Historic> Response_Historics
        {
            // Created on first read from the entity set name and returned as the same instance on
            // later reads of this context; the other set properties follow the same pattern.
            get { return _response_Historics  ?? (_response_Historics = CreateObjectSet<Response_Historic>("Response_Historics")); }
        }
    
        private ObjectSet<Response_Respondent> _response_Respondents;
        public ObjectSet<Response_Respondent> Response_Respondents
        {
            get { return _response_Respondents  ?? (_response_Respondents = CreateObjectSet<Response_Respondent>("Response_Respondents")); }
        }
    
        private ObjectSet<Response_Response> _response_Responses;
        public ObjectSet<Response_Response> Response_Responses
        {
            get { return _response_Responses  ?? (_response_Responses = CreateObjectSet<Response_Response>("Response_Responses")); }
        }
    
        private ObjectSet<Response_Quota> _response_Quotas;
        public ObjectSet<Response_Quota> Response_Quotas
        {
            get { return _response_Quotas  ?? (_response_Quotas = CreateObjectSet<Response_Quota>("Response_Quotas")); }
        }
    
        private ObjectSet<Response_EmailInvitation> _response_EmailInvitations;
        public ObjectSet<Response_EmailInvitation> Response_EmailInvitations
        {
            get { return _response_EmailInvitations  ?? (_response_EmailInvitations = CreateObjectSet<Response_EmailInvitation>("Response_EmailInvitations")); }
        }
    
        private ObjectSet<Response_EmailInvitationHistory> _response_EmailInvitationHistories;
        public ObjectSet<Response_EmailInvitationHistory> Response_EmailInvitationHistories
        {
            // The string passed must match the entity set name in the container, or
            // CreateObjectSet fails when this property is first read.
            get { return _response_EmailInvitationHistories  ?? (_response_EmailInvitationHistories = CreateObjectSet<Response_EmailInvitationHistory>("Response_EmailInvitationHistories"));  }
        }
    }
}
