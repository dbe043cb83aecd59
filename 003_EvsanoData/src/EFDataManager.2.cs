using Evsano.API;
using Evsano.Model.EvsanoDatabase;
using System;

namespace Evsano.Data
{
    internal static class EFDataManager
    {
        /// <summary>
        /// The connectionString argument is ignored; the unit of work always comes from
        /// DataContext.Config.GetEvsanoEntities.
        /// </summary>
        [Obsolete("Use DataContext.Config.GetEvsanoEntities", false)]
        public static IUnitOfWork NewEvsanoModel(string connectionString)
        {
            return DataContext.Config.GetEvsanoEntities();
        }
    }
}
