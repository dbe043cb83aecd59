/*
 * Enum of eight item-type codes with explicit values 0 through 7, starting at generic.
 */
namespace DirectoryServer
{
    public enum DirectoryItemType
    {
        generic = 0x0,
        interviewer = 0x1,
        catiweb = 0x2,
        cawi = 0x3,
        capiweb = 0x4,
        capiblackberry = 0x5,
        capiwindows = 0x6,
        predictive = 0x7,
    }
}
