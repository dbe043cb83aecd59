/*
 * Describes a self-referencing entity: a nullable ParentId with a single tblObject1 reference and
 * a tblObjects1 collection of the same type, plus name, state, lock, language and timestamps. The
 * constructor starts tblObjects1 as an empty HashSet so it is never null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Torrira.WebScheduler.Library.Models
{
    public class tblObject
    {
        public tblObject()
        {
            this.tblObjects1 = new HashSet<tblObject>();
        }

        public int k_Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public int Type { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public int State { get; set; }
        public short Lock { get; set; }
        public string LanguageId { get; set; }
        public Nullable<System.DateTime> Creation { get; set; }
        public Nullable<System.DateTime> Modification { get; set; }
        public string Description { get; set; }

        public virtual ICollection<tblObject> tblObjects1 { get; set; }
        public virtual tblObject tblObject1 { get; set; }
    }
}
