/*
 * Declares int-backed enums for power, BIOS, device-presence, battery and device-type states, plus
 * a battery record whose layout attributes fix its memory shape for marshalling to and from native
 * code.
 */
using System.Runtime.InteropServices;

namespace Lorvolin.Dormenex.DeviceManagement
{
    public enum POWER_INTEGRATE : int 
    {
    	/// <summary>
    	/// Unknown is -1 rather than 0, so the default value 0 of this enum reads as POWER_OFF, not
    	/// unknown.
    	/// </summary>
    	POWER_UNKNOWN = -1, 
        POWER_OFF = 0, 
        POWER_ON = 1 
    };
    
    public enum BIOS_INTEGRATE : int
    {
        BIOS_UNKNOWN = -1, 
        BIOS_DISABLED = 0, 
        BIOS_ENABLED = 1, 
        BIOS_AUTO = 2
    };
    
    public enum DEVICE_INTEGRATE :int
    {
        DEVICE_NOT_EXIST = 0, 
        DEVICE_EXIST =  1
    };
    
    public enum BatteryChemistryType : int
    {
        CHEMISTRY_UNKNOWN = 0, 
        LION = 1
    }
    
    public enum BatteryPowerState : int
    {
        POWERSTATE_UNKNOWN = 0,     
        ONLINE = 0x00000001,
        DISCHARGING = 0x00000002,
        CHARGING = 0x00000004,
        /// <summary>
        /// The values are single bits except ONLINE_CHARGING, which is 5 = ONLINE (1) | CHARGING
        /// (4); without a Flags attribute, other combinations such as 3 have no named member.
        /// </summary>
        ONLINE_CHARGING = 0x00000005, 
        CRITICAL = 0x00000008
    };
    
    public enum DeviceType :int
    {
        /// <summary>
        /// Every value is written out, so a new member needs its own explicit number.
        /// </summary>
        Unknown = 0,
        Barcode = 1,
        RearCamera = 2,
        GPS = 3,
        BlueTooth = 4,
        FingerPrintReader = 5,
        WLAN = 6,
        WWAN = 7,
        FrontCamera = 8,
        RFID = 9, 
        SmartCard = 10,
        UHF_RFID = 11,
        USB_3 = 12,
        TouchScreen = 13,
        Barcode_USB = 14,
        Barcode_USB_Honeywell = 15
    }

    /// <summary>
    /// Sequential layout keeps the fields in declaration order, so reordering or inserting fields
    /// shifts the offsets the native side sees.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BatteryInfoStruct
    {
        /// <summary>
        /// ByValTStr with SizeConst 12 embeds a fixed 12-character UTF-16 buffer (24 bytes) in the
        /// struct instead of a pointer, including the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)] public string BatteryName;
        public int Chemistry;
        public int PowerState;
        public int RemainingCapacity;
        public int FullChargedCapacity;
        public int DesignedCapacity;
        public int Voltage;
        public int Rate;
        public int TotalChargeIndex;
        public int Temperature;
        public int BatteryHealth;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)] public string BatteryID;
        public int LastRecalibrationDate;
        public int EnvironmentStatus;
    };
}
