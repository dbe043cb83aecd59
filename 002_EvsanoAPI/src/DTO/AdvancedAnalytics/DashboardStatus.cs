/*
 * Dashboard states; the first nine members take implicit values 0 to 8, and Active continues at 9,
 * so values 0 to 13 run without gaps or duplicates.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
    public enum DashboardStatus
    {
        Completed,
        InProgress,
        Error,
        UpdateInProgress,
        NotCreated,
        RealTimeSAError,
        BatchUpdateError,
        UpdateError,
        BatchUpdateInProgress,
        Active = 9,
        Failed = 10,
        Inactive = 11,
        Initiated = 12,
        ProcessingLicenseNotAvailable = 13,
    
      
    }
}
