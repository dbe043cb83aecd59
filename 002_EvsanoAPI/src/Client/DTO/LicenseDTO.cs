using System;

namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// License dates and state.
    /// </summary>
    public class LicenseDTO
    {
        //#-s-#
        //#+m+#Identifiant de la licence#-m-#
        public int Id { get; set; }
		
        //#+m+#Date d'installation de la licence#-m-#
        public DateTime InstallationDate { get; set; }
		
        //#+m+#Date de date d'émission de la licence#-m-#
        public DateTime IssueDate { get; set; }
		
        //#+m+#Date d'expiration de la licence#-m-#
        public DateTime Expiration { get; set; }

        /// <summary>
        /// An expiration on DateTime.MaxValue's date means the license never expires and maps to
        /// null. Any other date is returned with its time of day.
        /// </summary>
        public DateTime? ExpirationDate
        {
            get
            {
                return Expiration.Date == DateTime.MaxValue.Date
                    ? (DateTime?)null
                    : this.Expiration;
            }
        }
        
        //#+m+#Indique si la licence est active#-m-#
        public bool Active { get; set; }
    }
}
