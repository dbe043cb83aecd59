/*
 * Indexes strata both by id and by the variable names they belong to. Each id is stored once:
 * adding another object with a known id links the first stored object to the new variable and
 * drops the newcomer. As a result, one Stratum can be listed under several variables. Enumeration
 * walks the id map, while GetStratumIds lists ids in first-add order.
 */
using Evsano.API.SurveyEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.DAL
{
    public class StrataCollection : IEnumerable<Stratum>
    {
        #region members

        private const string UNPARSED = "$UNPARSED$";

        Dictionary<string, List<Stratum>> variablesStrata;
        Dictionary<int, Stratum> strata;
        List<int> stratumIds;

        #endregion members

        #region constructors

        public StrataCollection()
        {
            variablesStrata = new Dictionary<string, List<Stratum>>();
            strata = new Dictionary<int, Stratum>();
            stratumIds = new List<int>();
        }

        #endregion constructors

        #region public interface

        public List<Stratum> this[string variable]
        {
            get
            {
                return GetStrata(variable);
            }
        }

        /// <summary>
        /// Example: adding stratum 5 under Q1, then another object with id 5 under Q2, keeps the
        /// first object and lists it under both. Adding id 5 under Q1 again changes nothing.
        /// </summary>
        public void AddStratum(string variableName, Stratum stratum)
        {
            if (!variablesStrata.ContainsKey(variableName))
            {
                variablesStrata.Add(variableName, new List<Stratum>());
            }

            if (!strata.TryGetValue(stratum.Id, out var stratumInList))
            {
                strata.Add(stratum.Id, stratum);
                variablesStrata[variableName].Add(stratum);
                stratumIds.Add(stratum.Id);
            }
            else if (!variablesStrata[variableName].Contains(stratumInList))
            {
                variablesStrata[variableName].Add(stratumInList);
            }
        }

        /// <summary>
        /// An unknown id yields a new InvalidStratum for that id rather than null.
        /// </summary>
        public Stratum GetStratum(int id)
        {
            if (!strata.TryGetValue(id, out var stratum))
            {
                return new InvalidStratum(id);
            }
            return stratum;
        }

        /// <summary>
        /// Returns the internal list itself, so a caller that changes it also changes this
        /// collection's id order.
        /// </summary>
        public List<int> GetStratumIds()
        {
            return this.stratumIds;
        }

        public bool HasStrata(string variableName)
        {
            return variablesStrata.ContainsKey(variableName) && variablesStrata[variableName].Count > 0;
        }

        /// <summary>
        /// Returns null, not an empty list, when the variable has no strata; the indexer behaves
        /// the same way.
        /// </summary>
        public List<Stratum> GetStrata(string variableName)
        {
            List<Stratum> ret = null;
            if (HasStrata(variableName))
            {
                ret = variablesStrata[variableName];
            }
            return ret;
        }

        public int GetStrataCount(string variableName)
        {
            int ret = 0;
            if (HasStrata(variableName))
            {
                ret = variablesStrata[variableName].Count;
            }
            return ret;
        }

        public int GetStrataCount()
        {
            return strata.Count;
        }

        /// <summary>
        /// Clears all three stores together so the id map, variable lists and id order stay
        /// consistent.
        /// </summary>
        public void Clear()
        {
            variablesStrata.Clear();
            strata.Clear();
            stratumIds.Clear();
        }

        public IEnumerator<Stratum> GetEnumerator()
        {
            return strata.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return strata.Values.GetEnumerator();
        }

        #endregion public interface
    }
}
