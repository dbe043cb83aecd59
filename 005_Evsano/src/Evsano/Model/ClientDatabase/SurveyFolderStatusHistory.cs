/*
 * A plain serializable record of a folder's status at a point in time and of who changed it.
 * FolderId is a bare integer and is not synced with any SurveyFolder here.
 */
using System;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class SurveyFolderStatusHistory
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int FolderId { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual int Status { get; set; }
        [DataMember]
        public virtual DateTime Date { get; set; }
        [DataMember]
        public virtual int ModifiedBy { get; set; }

        #endregion
    }
}
