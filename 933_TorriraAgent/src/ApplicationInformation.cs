using System;
using System.Text;
using System.Reflection;

using Torrira.Common;
using Torrira.Service;

namespace Torrira.Agent
{
    public class ApplicationInformation
    {
		#region Private members

		private static bool useLinguisticsFile = false;
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Hide the default visibility of the Class to avoid the creation of the object
        /// </summary>
        protected ApplicationInformation()
        {
        }

        #endregion

        #region Public properties

        public static string ApplicationVersion
        {
            get
            {
                return Assembly.Load("Torrira.Agent").GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Tell us the DB conn string used for SQL connexions
        /// </summary>
        public static string VADBConnectionString
        {
            get
            {
                return ConfigService.Instance.GetString("TorriraSystem");
            }
        }

		public static bool UseLinguisticsXMLFile
		{
			get
			{
				return useLinguisticsFile;
			}
			set
			{
				useLinguisticsFile = value;
			}
		}
        #endregion
    }
}
