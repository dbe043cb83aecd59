/*
 * Search target: codes are zero and the default, open ends are one.
 */
namespace CommandCenter.API.Enums
{
   public enum SearchInType
    { 
    Code = 0,
    OpenEnd = 1
    }
}
