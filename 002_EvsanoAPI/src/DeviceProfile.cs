/*
 * Byte-backed enums that classify a client device by browser, operating system and device type;
 * each has Unknown at 0, so an unset field reads as Unknown.
 */
namespace Evsano.API
{
    /// <summary>
    /// Values run from 0x00 to 0x18 (0 to 24) with no gaps, and explicit numbers fix each stored
    /// byte regardless of member order.
    /// </summary>
    public enum DeviceBrowserType : byte
    {
        Unknown = 0x00,
        BlackBerry_Browser = 0x01,
        Chrome = 0x02,
        Dalvik = 0x03,
        Dolfin = 0x04,
        Firefox = 0x05,
        IE = 0x06,
        IE_Mobile = 0x07,
        Jasmine = 0x08,
        Mobile_Safari = 0x09,
        Netfront = 0x0A,
        Nokia_Browser = 0x0B,
        Not_A_Browser = 0x0C,
        Opera = 0x0D,
        Opera_Mini = 0x0E,
        Opera_Mobile = 0x0F,
        Safari = 0x10,
        Facebook_App = 0x11,
        Konqueror = 0x12,
        Android_Browser = 0x13,
        Chrome_IOS = 0x14,
        Lynx = 0x15,
        Web_OS_Browser = 0x16,
        Thunderbird = 0x17,
        Edge = 0x18,
    }

    public enum DeviceOS : byte
    {
        Unknown = 0x00,
        Android = 0x01,
        Bada = 0x02,
        BlackBerry = 0x03,
        BlackBerry_Tablet_OS = 0x04,
        Brew = 0x05,
        Feature_Phone_OS = 0x06,
        IOS = 0x07,
        Limo = 0x08,
        Linux = 0x09,
        Mac_OS = 0x0A,
        Mac_OS_X = 0x0B,
        Maemo = 0x0C,
        Meego = 0x0D,
        Not_A_Device = 0x0E,
        PalmOS = 0x0F,
        Series_40 = 0x10,
        Symbian = 0x11,
        WebOS = 0x12,
        Windows = 0x13,
        Windows_Mobile = 0x14,
        Windows_Phone = 0x15,
        Chrome_OS = 0x16,
        Free_BSD = 0x17,
        Sun_OS = 0x18,
        /// <summary>
        /// Set apart at 0xFE (254), beyond the run from 0x00 to 0x18, so any range check over the
        /// other members must treat it on its own.
        /// </summary>
        Mobile_Preview = 0xFE,
    }

    /// <summary>
    /// Unsupported, at 4, is the highest value.
    /// </summary>
    public enum DeviceType : byte
    {
        Unknown = 0x00,
        Desktop = 0x01,
        Smartphone = 0x02,
        Tablet = 0x03,
        Unsupported = 0x04,
    }
}
