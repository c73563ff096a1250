using System.Runtime.InteropServices;
using Lorvolin.Dormenex.Internal;

namespace Lorvolin.Dormenex.DeviceManagement
{
    /// <summary>
    /// Tells which of the tablet's built-in devices exist, whether the BIOS enables them and whether
    /// they are powered on, and reads the information of its two batteries.
    /// </summary>
    public static class DeviceManager
    {
        /// <summary>
        /// The batteries, numbered as the native library numbers them.
        /// </summary>
        public enum BatteryIndex
        {
            BATTERY1 = 1,
            BATTERY2 = 2
        }

        static DeviceManager()
        {
            // Loads the native libraries before the first native call.
            Natives.LoadNativeLibraries();
        }

        /// <summary>
        /// Initializes device management. Must be called before any other method.
        /// </summary>
        public static void Initialize()
        {
            ExceptionMessage.generateTbNativeException(NativeMethods.TBDM_Initialize());
        }

        /// <summary>
        /// Gets whether a device of the given type exists.
        /// </summary>
        public static bool IsDeviceAvailable(DeviceType deviceType)
        {
            DEVICE_INTEGRATE exist = DEVICE_INTEGRATE.DEVICE_NOT_EXIST;
            ExceptionMessage.generateTbNativeException(NativeMethods.TBDM_IsDeviceAvailable(deviceType, ref exist));
            return exist == DEVICE_INTEGRATE.DEVICE_EXIST;
        }

        /// <summary>
        /// Gets whether the BIOS enables the device, always or automatically; an unknown state
        /// reads as not enabled.
        /// </summary>
        public static bool IsDeviceEnabledInBIOS(DeviceType deviceType)
        {
            BIOS_INTEGRATE state = BIOS_INTEGRATE.BIOS_UNKNOWN;
            ExceptionMessage.generateTbNativeException(NativeMethods.TBDM_GetBIOSState(deviceType, ref state));
            return state == BIOS_INTEGRATE.BIOS_ENABLED || state == BIOS_INTEGRATE.BIOS_AUTO;
        }

        /// <summary>
        /// Gets whether the device is powered on; an unknown state reads as not powered.
        /// </summary>
        public static bool IsDevicePoweredOn(DeviceType deviceType)
        {
            POWER_INTEGRATE state = POWER_INTEGRATE.POWER_UNKNOWN;
            ExceptionMessage.generateTbNativeException(NativeMethods.TBDM_GetPowerState(deviceType, ref state));
            return state == POWER_INTEGRATE.POWER_ON;
        }

        /// <summary>
        /// Reads the battery's present information into info.
        /// </summary>
        public static void GetBatteryInfo(BatteryIndex index, ref BatteryInfoStruct info)
        {
            ExceptionMessage.generateTbNativeException(NativeMethods.TBDM_GetBatteryInfo(index, ref info));
        }

        private static class NativeMethods
        {
            [DllImport("Dormenex.dll", EntryPoint = "TBDM_Initialize", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBDM_Initialize();

            [DllImport("Dormenex.dll", EntryPoint = "TBDM_IsDeviceAvailable", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBDM_IsDeviceAvailable(DeviceType deviceType, ref DEVICE_INTEGRATE exist);

            [DllImport("Dormenex.dll", EntryPoint = "TBDM_GetBIOSState", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBDM_GetBIOSState(DeviceType deviceType, ref BIOS_INTEGRATE state);

            [DllImport("Dormenex.dll", EntryPoint = "TBDM_GetPowerState", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBDM_GetPowerState(DeviceType deviceType, ref POWER_INTEGRATE state);

            [DllImport("Dormenex.dll", EntryPoint = "TBDM_GetBatteryInfo", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBDM_GetBatteryInfo(BatteryIndex index, ref BatteryInfoStruct info);
        }
    }
}
