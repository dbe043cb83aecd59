/*
 * Collection of user ids: Add stores each int in the base List, and the indexer casts the stored
 * object back to int.
 */
using Torrira.Common.Collections;

namespace Torrira.Business.DataProcessing.Adaptor
{
    /// <summary>
    /// Déclaration d'une collection de type DTSUsers
    /// </summary>
    public class DTSImportationUsers : CollectionBaseCustom
    {
        public DTSImportationUsers()
        {
        }

        public int this[int index]
        {
            get
            {
                return (int)List[index];
            }
        }

        public void Add(int userId)
        {
            List.Add(userId);
        }
    }
}
