using System.Linq;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using System;
using Evsano.API;
using Evsano.API.Services;
using Evsano.Utilities;
using Torrira.SAT.BLL.DataServices;

namespace Torrira.Business.DataProcessing.Adaptor
{
    /// <summary>
    /// Task factory that allows the creation of import and export Tasks at runtime.
    /// Only the AdaptorName (which is the name of the DTS adaptor to use : ex: Excel, DeltaSurvey or Torrira)
    /// are needed to instanciate a Task
    /// </summary>
    public class DTSTaskFactory
    {

		/// <summary>
		/// Create the right Task (IDTSImportTask or IDTSExportTask)
		/// from the adaptor param (adaptor name)
		/// </summary>
		/// <param name="adaptorName">The adaptor name</param>
		/// <returns></returns>
		private static IDTSTask CreateTask(string _adaptorName, string _className)
        {
            // The type is resolved by name as
            // Torrira.Business.DataProcessing.Adaptor.<adaptor>.<class>, e.g. "Excel" gives
            // ...Adaptor.Excel.ImportTask. A public parameterless constructor is required.
            // Type.GetType returns null for an unknown name, so the next call then throws
            // NullReferenceException.
            return (IDTSTask)Type.GetType("Torrira.Business.DataProcessing.Adaptor." + _adaptorName + "." + _className).GetConstructor(new Type[] { }).Invoke(null);
        }

        /// <summary>
        /// create and return a copy of an export task
        /// </summary>
        /// <param name="adaptor"></param>
        /// <returns></returns>
        public static IDTSExportTask CreateExportTask(string _adaptorName)
        {
            // The cast throws InvalidCastException if the named class does not implement
            // IDTSExportTask.
            return (IDTSExportTask)(IDTSExportTask)CreateTask(_adaptorName, "ExportTask");
        }

        /// <summary>
        /// create an instance and return a copy of an import task
        /// </summary>
        /// <param name="_adaptorName"></param>
        /// <returns></returns>
        public static IDTSImportTask CreateImportTask(string _adaptorName)
        {
            return (IDTSImportTask)(IDTSImportTask)CreateTask(_adaptorName, "ImportTask");
        }
    }
}
