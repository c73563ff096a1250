using System;
using System.Runtime.InteropServices;

namespace Lorvolin.Dormenex.MagStripe
{
    /// <summary>
    /// MagStripe Native wrapper class
    /// </summary>
    class MagStripeNative
    {
        /// <summary>
        /// Native Callback
        /// </summary>
        /// <param name="_data">Pointer to the native swipe data</param>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void MagStripeCallBack(IntPtr _data);

        // Library Functions
        /// <summary>
        /// Initialize Swipe Library. Must be called before any other method call
        /// </summary>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_Initialize();

        /// <summary>
        /// Uninitializes the Swipe Library. Should be the last method called
        /// on the library.
        /// </summary>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_Uninitialize();

        /// <summary>
        /// Get all Mag Stripe Devices found on the system
        /// </summary>
        /// <param name="readers">Passed in array of MagStripeReaderStruct</param>
        /// <param name="numReaders">Passed in integer representing the length of the array</param>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern int TBMSR_GetMagStripeDevices(ref MagStripeReaderStruct[] readers, ref int numReaders);

        /// <summary>
        /// Get all Mag Stripe Devices found on the system
        /// </summary>
        /// <param name="error">Error Code</param>
        /// <param name="numReaders">Number of readers found</param>
        /// <returns>Pointer to the array of MagStripeReaderStruct</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern IntPtr TBMSR_GetMagStripeDevices_DotNET(ref int error, ref int numReaders);

        /// <summary>
        /// Select the device to use for detected mag stripe reads.
        /// This function checks to see if a reader is already enabled
        /// and if it is it disables it before selecting.
        /// </summary>
        /// <param name="devicesIndex">Index into the readers found by GetMagStripeDevices</param>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_SelectDevice(int devicesIndex);

        /// <summary>
        /// Enable the selected reader to start detecting MagSwipes
        /// </summary>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_Enable();

        /// <summary>
        /// Disable the selected reader from detecting MagSwipes
        /// </summary>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_Disable();
        /// <summary>
        /// Checks to see if the selected reader is enabled or not
        /// </summary>
        /// <param name="enabled">Parameter indicating status</param>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_IsEnabled(ref Boolean enabled);

        /// <summary>
        /// Add a callback function to receive MagSwipe events
        /// </summary>
        /// <param name="callback">Callback function to register</param>
        /// <param name="id">Id of the callback for removal purposes</param>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_AddCallback([MarshalAs(UnmanagedType.FunctionPtr)]MagStripeCallBack callback, ref int id);

        /// <summary>
        /// Remove the specified callback
        /// </summary>
        /// <param name="id">id of the callback to remove</param>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern int TBMSR_RemoveCallback(int id);

        /// <summary>
        /// Clear all callbacks for the specified reader
        /// </summary>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_ClearCallbacks();

        /// <summary>
        /// Get the MagTek Extra Params
        /// </summary>
        /// <param name="data">MagStripeData Structure</param>
        /// <param name="extras">MagTekExtras that is populated</param>
        /// <returns>Error Code</returns>
        [DllImport("Dormenex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int TBMSR_GetMagTekExtras(ref MagStripeDataStruct data, ref MagTekExtrasStruct extras);
    }

    /// <summary>
    /// MagStripe Vendors enum
    /// </summary>
    public enum MagStripeVendor
    {
        /// <summary>
        /// The numeric value must match the native vendor enum, since the field is marshalled as a
        /// plain int.
        /// </summary>
        MagTek = 0
    };

    /// <summary>
    /// MagStripeDataStruct used when returning stripe data
    /// </summary>
    struct MagStripeDataStruct
    {
        [MarshalAs(UnmanagedType.Struct)]
        public MagStripeMultiTracksDataStruct trackData;
        [MarshalAs(UnmanagedType.Struct)]
        public MagStripeMultiTracksDataStruct maskedTrackData;
        public int rawDataSize;
        public IntPtr rawData;
        /// <summary>
        /// Boolean marshals as a 4-byte Win32 BOOL by default, which the native side must also use.
        /// </summary>
        public Boolean isEncrypted;
        public Boolean isGoodSwipe;
    };

    /// <summary>
    /// MagStripeMultiTracksDataStruct used by MagStripeDataStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct MagStripeMultiTracksDataStruct
    {
        public int trackNum;
        /// <summary>
        /// Points to trackNum consecutive MagStripeTrackDataStruct entries.
        /// </summary>
        public IntPtr track;
    };

    /// <summary>
    /// MagStripeReaderStruct to hold information about a Mag Stripe reader
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct MagStripeReaderStruct
    {
        public int deviceIndex; /// Index of the device
        /// <summary>
        /// SizeConst counts characters; with CharSet.Unicode each field takes 300 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 150)]
        public string name; /// Name of the device
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 150)]
        public string serialNumber; /// Serial Number of the device
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 150)]
        public string firmwareVersion; /// Firmware version of the device
        /// <summary>
        /// Nonzero native values read as true.
        /// </summary>
        public Boolean isEncrypted; /// Indicates if encryption is enabled
        public MagStripeVendor vendor; /// Vendor of this MagStripeReader
    };

    /// <summary>
    /// DataStructure for track data
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    struct MagStripeTrackDataStruct
    {
        public int dataSize;        ///< Data anticipated
        /// <summary>
        /// Only the null-terminated string at trackData is read; neither size is used to bound it.
        /// </summary>
        public int storedSize;      ///< Data actually saved (may differ from dataSize).
        public IntPtr trackData;         ///< Track Data
    };

    /// <summary>
    /// Extra Data found in MagStripe card reads
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MagTekExtrasStruct
    {
        /// <summary>
        /// ByValTStr reserves room for a terminator, so a SizeConst of 1 always yields an empty
        /// string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track1DecodeStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track2DecodeStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track3DecodeStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track1EncryptedDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track2EncryptedDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track3EncryptedDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string CardEncodeType;
        /// <summary>
        /// At most 111 characters come back, since the last byte is taken as a terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public string Track1EncryptedData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public string Track2EncryptedData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public string Track3EncryptedData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string CardStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string MagnePrintStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string MagnePrintDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string EncryptedMagnePrintData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string DeviceSerialNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string ReaderEncryptionStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string DUKPT_SerialNumberCounter;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track1MaskedDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track2MaskedDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track3MaskedDataLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public string Track1MaskedData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public string Track2MaskedData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 112)]
        public string Track3MaskedData;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string EncryptedSessionID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track1DataAbsoluteLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track2DataAbsoluteLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Track3DataAbsoluteLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        public string MagnePrintDataAbsoluteLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string EncryptionCounter;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string MagneSafeVersionNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string HashedTrack2;
    };
}
