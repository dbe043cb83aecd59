/*
 * Task direction: Import, Export, or Both, which has value two.
 */
namespace CommandCenter.API.Enums
{
    public enum TaskTypes
    {
        Import = 0,
        Export = 1,
        Both = 2
    }
}
