/*
 * Typed list wrappers over ArrayList for three element types of the generic report request. Items
 * are stored untyped in the inherited list, and the typed members cast or accept only the named
 * type. Add returns its argument, so an item can be appended and then filled in within one
 * expression.
 */
namespace Torrira.Reporting.GenericReportRequest.xml {
    
    
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class StatisticCollection : System.Collections.ArrayList {
        
        /// <summary>
        /// Stores the reference and hands the same instance back; ArrayList also accepts null here
        /// and keeps it as an element.
        /// </summary>
        public Statistic Add(Statistic obj) {
            base.Add(obj);
            return obj;
        }
        
        /// <summary>
        /// Appends a newly constructed instance and returns it, so the caller fills in the item
        /// already in the list.
        /// </summary>
        public Statistic Add() {
            return this.Add(new Statistic());
        }
        
        public void Insert(int index, Statistic obj) {
            base.Insert(index, obj);
        }
        
        /// <summary>
        /// ArrayList.Remove drops only the first element equal to obj and does nothing when none
        /// matches.
        /// </summary>
        public void Remove(Statistic obj) {
            base.Remove(obj);
        }
        
        /// <summary>
        /// Hides ArrayList's object indexer. The getter casts, so an item of another type that was
        /// put in through the inherited object-typed members throws InvalidCastException here, and
        /// an index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        new public Statistic this[int index] {
            get {
                return ((Statistic)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ObjectGroupCollection : System.Collections.ArrayList {
        
        public ObjectGroup Add(ObjectGroup obj) {
            base.Add(obj);
            return obj;
        }
        
        public ObjectGroup Add() {
            return this.Add(new ObjectGroup());
        }
        
        public void Insert(int index, ObjectGroup obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(ObjectGroup obj) {
            base.Remove(obj);
        }
        
        new public ObjectGroup this[int index] {
            get {
                return ((ObjectGroup)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class QPQuestionCollection : System.Collections.ArrayList {
        
        public QPQuestion Add(QPQuestion obj) {
            base.Add(obj);
            return obj;
        }
        
        public QPQuestion Add() {
            return this.Add(new QPQuestion());
        }
        
        public void Insert(int index, QPQuestion obj) {
            base.Insert(index, obj);
        }
        
        public void Remove(QPQuestion obj) {
            base.Remove(obj);
        }
        
        new public QPQuestion this[int index] {
            get {
                return ((QPQuestion)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
}
