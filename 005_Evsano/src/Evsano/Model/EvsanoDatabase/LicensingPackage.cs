/*
 * Data contract for one licensing package row. It pairs a Package and a License string with an int
 * Value, plus optional CounterType and FeatureType numbers. It only carries data and has no
 * behavior.
 */
using System;
using System.Data.Objects;
using System.Security.Cryptography;
using Data = System.Data;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract(IsReference = true)]
    [Serializable()]
    public class LicensingPackage
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual string Package
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string License
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Value
        {
            get;
            set;
        }
    
        /// <summary>
        /// Nullable, so a package row may carry no counter type at all.
        /// </summary>
        [DataMember]
        public virtual Nullable<int> CounterType
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> FeatureType
        {
            get;
            set;
        }

        #endregion
    }
}
