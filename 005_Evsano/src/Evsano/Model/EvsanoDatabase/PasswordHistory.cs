namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A password a user had, kept so that a new password can be checked against the last ones.
    /// </summary>
    [DataContract]
    public class PasswordHistory
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual int UserId { get; set; }
        [DataMember] public virtual byte[] Password { get; set; }
        [DataMember] public virtual byte[] Salt { get; set; }
        [DataMember] public virtual System.DateTime CreationDate { get; set; }
        [DataMember] public virtual UserLogin UserLogin { get; set; }
    }
}
