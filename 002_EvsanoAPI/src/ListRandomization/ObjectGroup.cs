/*
 * Bundles a fixed-size array of randomizable items into one randomizable unit that takes its label
 * and code from the first slot.
 */
using System.Collections.Generic;

namespace Evsano.API.ListRandomization {
    public class ObjectGroup<T> : IRandomizable where T : IRandomizable {
        private T[] innerObjects;

        public ObjectGroup(int _size) {
			innerObjects = new T[_size];
        }

        /// <summary>
        /// Indexes outside the constructor's size throw; slots never set keep their default value.
        /// </summary>
        public void Add(T _object, int _index) {
            innerObjects[_index] = _object;
        }

        public IEnumerable<T> AsEnumerable() {
            return innerObjects;
        }

        public T ElementAt(int _groupIndex) {
            return innerObjects[_groupIndex];
        }

        public bool SequentiallyFixed {
            get { return false; }
        }

        public string Label {
            // An empty array or a null first slot yields an empty string, and later slots are
            // never consulted.
            get { return innerObjects.Length > 0 && innerObjects[0] != null ? innerObjects[0].Label : ""; }
        }

        public string Code {
            get { return innerObjects.Length > 0 && innerObjects[0] != null ? innerObjects[0].Code : ""; }
        }
    }
}
