/*
 * Declares the native functions behind BarcodeScanner, each imported with the Cdecl convention and
 * SetLastError, so Marshal.GetLastWin32Error can be read after a call. Most return an int status,
 * and BarcodeScanner passes that status to ExceptionMessage.generateTbNativeException. Before each
 * per-device call, BarcodeScanner calls TBBCR_SelectDevice with its own index, so new calls should
 * keep that select-then-act order. Strings pass through StringBuilder buffers: the caller fills
 * them for input and gives them a capacity for output.
 */
using System.Runtime.InteropServices;

namespace Lorvolin.Dormenex.BCR
{
    /// <summary>
    /// Holds no state; every member is a static extern declaration.
    /// </summary>
    internal class BarcodeNative
    {

        #region Native function call for dotNet framework
        //The following functions used for internal purpose

        [DllImport("Dormenex.dll", EntryPoint = "TBBCR_Initialize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_Initialize();

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_Uninitialize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_Uninitialize();

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_Enable", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_Enable();

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_Disable", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_Disable();

       /// <summary>
       /// Writes 0 or nonzero into enable; the IsEnabled, IsHardwareTriggerEnabled and
       /// IsSoundEnabled properties treat any nonzero value as true.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_IsEnabled", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_IsEnabled(ref int enable);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_IsHardwareTriggerEnabled", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_IsHardwareTriggerEnabled(ref int enable);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_IsSoundEnabled", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_IsSoundEnabled(ref int enable);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_StartScanning", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_StartScanning();

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_StopScanning", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_StopScanning();

       /// <summary>
       /// deviceIndex is the BarcodeDevice.index read during enumeration; Initialize,
       /// SelectCurDevice and therefore every per-device wrapper call this first.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SelectDevice", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SelectDevice(int deviceIndex);


       /// <summary>
       /// OutStr must already have room, so BarcodeScanner allocates 999 characters and passes 999
       /// in OutStrSize, which the call may rewrite by reference; an unattributed StringBuilder
       /// uses the default ANSI marshaling.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_GetDeviceFirmwareVersion", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_GetDeviceFirmwareVersion(System.Text.StringBuilder OutStr,ref int OutStrSize);

       /// <summary>
       /// The enum is marshaled as its underlying int; the caller seeds DeviceType_1D before the
       /// call.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_GetDeviceType", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_GetDeviceType(ref DeviceType deviceType);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_GetDeviceName", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_GetDeviceName(System.Text.StringBuilder OutStr, ref int OutStrSize);

       /// <summary>
       /// BarcodeScanner maps true to 1 and false to 0 for this and TBBCR_SetSoundEnabled, and it
       /// updates its cached bool only after the status check passes.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetHardwareTriggerEnabled", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetHardwareTriggerEnabled(int enable);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetSoundEnabled", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetSoundEnabled(int enable);

       /// <summary>
       /// The delegate is marshaled as a raw function pointer, and that pointer alone does not keep
       /// the delegate alive. BarcodeScanner therefore stores it in internalScanCallback, which
       /// keeps it reachable as long as the scanner object is. Enable calls SetCallback as its last
       /// step.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetCallback", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetCallback([MarshalAs(UnmanagedType.FunctionPtr)]BarcodeScanner.BarcodeCallBack callbackPointer);

       /// <summary>
       /// Returns a pointer to a contiguous array of BarcodeDevice records, with the status in
       /// ErrorCode and the count in devicesLength. GetBarcodeDevices reads record x at offset
       /// elementSize*x; with a 16-byte element, the third device starts 32 bytes in.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_dotNet_GetBarcodeDevices", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr TBBCR_dotNet_GetBarcodeDevices(ref int ErrorCode,ref int devicesLength);
        

       /// <summary>
       /// GetBarcodeDevices uses this count to size its managed array before it fetches the
       /// records.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_dotNet_GetNoOfDevices", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_dotNet_GetNoOfDevices(ref int devicesLength);

       /// <summary>
       /// A plain bool parameter is marshaled as a 4-byte Win32 BOOL; the StringBuilder is filled
       /// from the caller's string.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetPrefixData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetPrefixData(bool bPrefixAsTop, System.Text.StringBuilder PrefixStr);

       /// <summary>
       /// No buffer size is passed here; the caller relies on a StringBuilder with capacity 999, as
       /// it does for TBBCR_GetSuffixData.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_GetPrefixData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_GetPrefixData(ref bool bPrefixAsTop, System.Text.StringBuilder PrefixStr);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetSuffixData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetSuffixData (bool bSuffixAsTop, System.Text.StringBuilder SuffixStr);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_GetSuffixData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_GetSuffixData(ref bool bSuffixAsTop, System.Text.StringBuilder SuffixStr);

       /// <summary>
       /// iEditMode takes the 0 to 3 values named by BarcodeDataEditMode, but as a plain int.
       /// TBBCR_GetDataEditingMode returns the same five values by reference into 999-character
       /// buffers.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetDataEditingMode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetDataEditingMode(int iEditMode, System.Text.StringBuilder strTargetStr, System.Text.StringBuilder strContStr, int iEditStartPnt, int iEditEndPnt);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_GetDataEditingMode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_GetDataEditingMode(ref int iEditMode, System.Text.StringBuilder strTargetStr, System.Text.StringBuilder strContStr, ref int iEditStartPnt, ref int iEditEndPnt);

       /// <summary>
       /// LPTStr is platform-dependent: on Windows NT-family systems it is UTF-16, unlike the ANSI
       /// default used by the unattributed StringBuilder parameters. TBBCR_SetReadSuccessSoundFile
       /// uses it too.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_EnableSymbology", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_EnableSymbology(bool enable, [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder symbology);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_EnableSymbologies", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_EnableSymbologies(bool enable, Symbology symbology);

       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetReadSuccessSoundFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetReadSuccessSoundFile([MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder strSoundFile);

       /// <summary>
       /// Called from a static method that selects no device first, so it is not tied to any
       /// scanner index.
       /// </summary>
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetAllowExternalBarcodeDevice", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetAllowExternalBarcodeDevice(int iAllowExtBCR);
        
       [DllImport("Dormenex.dll", EntryPoint = "TBBCR_SetTriggerMode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TBBCR_SetTriggerMode(int mode);

        #endregion
    }
}
