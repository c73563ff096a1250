using System;
using System.Runtime.InteropServices;
using System.Text;
using Lorvolin.Dormenex.Internal;

namespace Lorvolin.Dormenex.BCR
{
    /// <summary>
    /// Represents a Barcode scanner provided by the underlying Dormenex computer.
    /// </summary>
    public class BarcodeScanner
    {
        /// <summary>
        /// Capacity of every output StringBuilder handed to the native getters. Longer native
        /// strings would not fit.
        /// </summary>
        private const int StringSize=999; //Maximum string size supported
        private int m_index;
        private DeviceType m_ScannerType;
        private bool bEnabled;
        private bool bHwTriggerEnabled;
        private bool bSoundEnabled;
        private bool bInitialized;
        private String m_devicename;
        private string m_DeviceFirmwareVersion;
        private int iInternalInit;
        /// <summary>
        /// Keeps the callback delegate alive for the GC while the native side holds its function
        /// pointer. Clearing or replacing it while scans are active would leave a dangling pointer.
        /// </summary>
        internal BarcodeCallBack internalScanCallback; //Internal reference for Callback

        //Callback function declaration
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void BarcodeCallBack(ref BarcodeInfo bdata);


        //DLL imports are handled from BarcodeNative.cs and its not included here

        //The event handler declaration

        /// <summary>
        /// This event gets called when there are data ready to recieved from the scanner
        /// </summary>
        /// <param name="sender">The object which sends this event</param>
        /// <param name="scanData">scanData EventArgs containing the data</param>
        public delegate void ScannerReadEventHandler(object sender, ScanDataEventArgs scanData);

        /// <summary>
        /// This event gets called when there are data ready to recieved from the scanner
        /// </summary>
        public event ScannerReadEventHandler ScannerReadEvent;

        /// <summary>
        /// Static constructor to load the native library. This is once per application domain as this
        /// is automatically done by the runtime framework
        /// </summary>
        static BarcodeScanner()
        {
            //At this point JIT compiler would have surely done its part
            //So its safe to include native dependencies here
            //Note that this would be called once per application domain

            Lorvolin.Dormenex.Internal.Natives.LoadNativeLibraries();
        }

        private BarcodeScanner()
        {
        }

        /// <summary>
        /// Built only by GetBarcodeDevices. It marks the object initialized before calling
        /// Initialize, so Initialize's state checks see that flag already set.
        /// </summary>
        private BarcodeScanner(BarcodeDevice bDevice)
        {
            bInitialized = true;
            // 0 means Initialize has not finished its own path yet. Initialize sets it to 1, and
            // then a second call throws.
            iInternalInit = 0;
            m_index = bDevice.index;
            m_ScannerType = (DeviceType) bDevice.barcodeType;
            m_devicename = bDevice.deviceName;

            Initialize();

        }

        /// <summary>
        /// Called on the native reader's thread, not on the caller's thread. Handlers must marshal
        /// to the UI thread themselves.
        /// </summary>
        private void NativeScanCallback(ref BarcodeInfo bInfoValue)
        {
            // An exception thrown here escapes into native code, which is unlikely to handle it.
            // Keep these checks in mind when changing state while a scan is active.
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            ScanDataEventArgs scanData = new ScanDataEventArgs(bInfoValue);
            // A scan that arrives after every handler was removed is dropped.
            ScannerReadEvent?.Invoke(this, scanData);
        }

        /// <summary>
        /// Must run after bEnabled is set. Enable relies on that order, because otherwise the check
        /// below would throw.
        /// </summary>
        private void SetCallback()
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // The native callback registration applies to the current device, so that device has
            // to be selected first.
            SelectCurDevice();
            // Stored in the field before registering so that the delegate stays reachable by the
            // GC.
            internalScanCallback = NativeScanCallback;
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetCallback(internalScanCallback));

        }

        /// <summary>
        ///Returns all the Barcode Scanner devices 
        /// </summary>
        /// <returns>BarcodeScanner[]</returns>        
        public static BarcodeScanner[] GetBarcodeDevices()
        {
            int ErrorCode = 0;
            int iErrorCode = 0;
            int noOfDevices = 0;
            
            // The native library must be initialized before it can count or list devices. Each
            // scanner later initializes again in Initialize.
            BarcodeNative.TBBCR_Initialize();

            //find the total number of devices;
            iErrorCode = BarcodeNative.TBBCR_dotNet_GetNoOfDevices(ref noOfDevices);

            BarcodeDevice[] BDeviceArray;
            BDeviceArray = new BarcodeDevice[noOfDevices];

            int elementSize = Marshal.SizeOf(typeof(BarcodeDevice));
            int i = 0;
            IntPtr devicePointer = IntPtr.Zero;
            // The returned block is read in place and never freed here. Its lifetime belongs to
            // the native library.
            devicePointer = BarcodeNative.TBBCR_dotNet_GetBarcodeDevices(ref iErrorCode,ref noOfDevices);
            ExceptionMessage.generateTbNativeException(iErrorCode);
            for (int x = 0; x < noOfDevices; x++)
            {
                // Record x sits at base + x * elementSize. For example, with a 12-byte struct,
                // record 2 starts 24 bytes in. ToInt64 keeps the arithmetic wide enough on 64-bit
                // processes.
                IntPtr ptr = new IntPtr(devicePointer.ToInt64() + (elementSize*x));
                // PtrToStructure copies the LPStr name into a managed string, so the result no
                // longer depends on native memory.
                BDeviceArray[x] = (BarcodeDevice) Marshal.PtrToStructure(ptr, typeof (BarcodeDevice));
            }
            if (BDeviceArray != null)
            {
                BarcodeScanner[] Barcodes = new BarcodeScanner[noOfDevices];
                foreach (BarcodeDevice scanner in BDeviceArray)
                {
                    Barcodes[i] = new BarcodeScanner(scanner);
                    // ErrorCode is set to 0 and never assigned again, so this branch never runs.
                    // Constructor failures surface as exceptions instead.
                    if (ErrorCode != 0)
                    {
                        Barcodes[i].bInitialized = false;
                    }
                    i = i + 1;
                }
                return Barcodes;
            }
            else
            {
                Console.WriteLine("Returning null\n");
                return null;
            }
        }

        /// <summary>
        ///Set the external barcode device to allow the communication by setting 1
        ///to disallow, set the value as 0
        /// </summary>
        /// <returns>BarcodeScanner[]</returns>        
        public static BarcodeScanner[] SetAllowExternalBarcodeDevice(int iAllowExtBCR)  
        {
            // Global setting, not per device, so no device is selected before calling it.
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetAllowExternalBarcodeDevice(iAllowExtBCR));
            return null;
        }

        internal void Initialize()
        {
            // Only a completed earlier Initialize sets iInternalInit, so the constructor's own
            // call always passes this check.
            if (bInitialized == true && iInternalInit == 1)
            {
                throw new InvalidOperationException("The device is already initialized");
            }
            int ErrorCode = BarcodeNative.TBBCR_SelectDevice(m_index);
            // A nonzero code throws at this point, so the branch below runs only on success.
            ExceptionMessage.generateTbNativeException(ErrorCode);
            if (ErrorCode == 0)
            {
                // Selection succeeded, so native initialization applies to this device. On failure
                // the object is marked uninitialized before the exception is raised, and later
                // calls then throw "not initialized".
                int ErrorCode1 = BarcodeNative.TBBCR_Initialize();
                if (ErrorCode1 != 0)
                {
                    bInitialized = false;
                }
                ExceptionMessage.generateTbNativeException(ErrorCode1);
                bEnabled = false;
                bInitialized = true;
                iInternalInit = 1;
            }
        }
        /// <summary>
        /// Uninitializes the Barcode Scanner device
        /// </summary>
        public void Uninitialize()
        {
            // Order matters: the scanner must be disabled before it is uninitialized.
            if (bEnabled)
            {
                throw new InvalidOperationException("The device is not disabled");
            }
            
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is already un-initialized");
            }
            
            // Uninitialize acts on the current native device, so this one is selected first.
            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_Uninitialize());
            bInitialized = false;
        }

        /// <summary>
        /// Enables the Barcode Scanner for scanning
        /// </summary>
        public void Enable()
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            
            if (bEnabled)
            {
                throw new InvalidOperationException("The device is already enabled");
            }

            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_Enable());

            // Firmware, type and name are read only after the native enable, and these cached
            // values replace what enumeration reported. DeviceFirmwareVersion is valid only from
            // this point on.
            m_DeviceFirmwareVersion = GetDeviceFirmwareVersion(m_index);
            m_ScannerType = GetDeviceType(m_index);
            m_devicename = GetDeviceName(m_index);
            // Must be set before SetCallback, which refuses to run on a disabled device.
            bEnabled = true;
            SetCallback();
        }

        /// <summary>
        /// Custom prepares for scan barcode.
        /// </summary>
        public void SetTriggerMode(int iTriggerMode)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetTriggerMode(iTriggerMode));
        }

        /// <summary>
        /// Disables the Barcode Scanner for scanning
        /// </summary>
        public void Disable()
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled )
            {
                throw new InvalidOperationException("The device is already disabled");
            }

            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_Disable());
            bEnabled = false;
            // The cached trigger flag is cleared because disabling turns it off. The native
            // IsHardwareTriggerEnabled is still the one queried by the property.
            bHwTriggerEnabled = false;
        }

        /// <summary>
        /// Start scanning for barcodes
        /// </summary>
        public void StartScanning()
        { 
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // Scanning without a subscriber would drop every scan, so starting is refused.
            if (ScannerReadEvent == null)
            {
                throw new InvalidOperationException("ScannerReadEvent is not set");
            }
            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_StartScanning());
        }
         
         /// <summary>
         /// Stops scanning
         /// </summary>
        public void StopScanning()
        {

            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

             SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_StopScanning());
       
        }
        /// <summary>
        /// This is used to Enables or Disables the Hardware Trigger
        /// </summary>
        /// <param name="bEnable"> true= Enable, false = Disable</param>
        public void SetHardwareTriggerEnabled(bool bEnable)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }
            // Native side expects 1 or 0 rather than a bool.
            int enable = 0;
            if (bEnable == true)
            {
                enable = 1;
            }
            else if (bEnable == false)
            {
                enable = 0;
            }
            SelectCurDevice();
            
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetHardwareTriggerEnabled(enable));
            // Cached only after the native call succeeds, so a failed call leaves the cache
            // unchanged.
            bHwTriggerEnabled = bEnable;
        }
        /// <summary>
        /// To enable or disable the sound for reading any barcode
        /// </summary>
        /// <param name="bEnable"> true= Enable, false = Disable</param>
        public void SetSoundEnabled(bool bEnable)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }
            
            int enable = 0;
            if (bEnable == true)
            {
                enable = 1;
            }
            else if (bEnable == false)
            {
                enable = 0;
            }
            SelectCurDevice();
            
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetSoundEnabled(enable));
            bSoundEnabled = bEnable;
        }

        /// <summary>
        /// To set custom sound for reading any barcode
        /// </summary>
        /// <param name="strSoundFile"> Custom sound file</param>
        public void SetReadSuccessSoundFile(string strSoundFile)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }

            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // The path is passed as-is with no existence check.
            System.Text.StringBuilder CustomSound = new System.Text.StringBuilder(strSoundFile);
            SelectCurDevice();

            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetReadSuccessSoundFile(CustomSound));
        }

        /// <summary>
        /// To add a prefix to the barcode data
        /// </summary>
        /// <param name="bPrefixAsTop">false= insert at the end, true = insert at the top</param>
        /// <param name="PrefixStr"> Input string</param>
        public void SetPrefixData(bool bPrefixAsTop, string PrefixStr)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            System.Text.StringBuilder innerPrefixStr = new System.Text.StringBuilder(PrefixStr);
            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetPrefixData(bPrefixAsTop, innerPrefixStr));
        }

        /// <summary>
        /// To get the prefixed data and set empty if its ON
        /// </summary>
        /// <param name="bPrefixAsTop">return an output if the text is on or off by true or false </param>
        /// <param name="PrefixStr"> Input string</param>
        public void GetPrefixData(ref bool bPrefixAsTop, ref string PrefixStr)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // The native side writes into this buffer without being told its size. Results longer
            // than StringSize would not fit.
            System.Text.StringBuilder innerPrefixStr = new System.Text.StringBuilder(StringSize);
            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_GetPrefixData(ref bPrefixAsTop, innerPrefixStr));
            // bPrefixAsTop is written straight through the ref by the native call.
            PrefixStr = innerPrefixStr.ToString();

        }

        /// <summary>
        /// To add a suffix to the barcode data
        /// </summary>
        /// <param name="bSuffixAsTop">false= insert at the end, true = insert at the top</param>
        /// <param name="SuffixStr"> Input string</param>
        public void SetSuffixData(bool bSuffixAsTop, string SuffixStr)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            System.Text.StringBuilder innerSuffixStr = new System.Text.StringBuilder(SuffixStr);
            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetSuffixData(bSuffixAsTop,innerSuffixStr));
        }

        /// <summary>
        /// To get the suffixed data and set empty if its ON
        /// </summary>
        /// <param name="bSuffixAsTop">false= insert at the end, true = insert at the top</param>
        /// <param name="SuffixStr"> Input string</param>
        public void GetSuffixData(ref bool bSuffixAsTop, ref string SuffixStr)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // Same buffer rule as GetPrefixData: capacity is StringSize and no length is passed.
            System.Text.StringBuilder innerSuffixStr = new System.Text.StringBuilder(StringSize);
            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_GetSuffixData(ref bSuffixAsTop, innerSuffixStr));
            SuffixStr = innerSuffixStr.ToString();
        }


        /// <summary>
        /// To set editing mode for the barcode data
        /// </summary>
        /// <param name="iEditMode">0=Edit Nothing(Reset) , 1=Convert, 2=Add, 3=Remove</param>
        /// <param name="strTargetStr">the target string to check</param>
        /// <param name="strContStr">the string to be changed later</param>
        /// <param name="iEditStartPnt"> An Integer the start point of editing </param>
        /// <param name="iEditEndPnt"> the end point of editing </param>
        public void SetDataEditingMode(int iEditMode, string strTargetStr, string strContStr, int iEditStartPnt, int iEditEndPnt)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // A null string gives an empty builder, because StringBuilder(null) yields an empty
            // string.
            System.Text.StringBuilder innerTargetStr = new System.Text.StringBuilder(strTargetStr);
            System.Text.StringBuilder innerContStr = new System.Text.StringBuilder(strContStr);
            SelectCurDevice();

            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SetDataEditingMode(iEditMode, innerTargetStr, innerContStr, iEditStartPnt, iEditEndPnt));
        }

        /// <summary>
        /// To read barcode data based on the editing modes used
        /// </summary>
        /// <param name="iEditMode">output integer 0=Edit Nothing(Reset) , 1=Convert, 2=Add, 3=Remove</param>
        /// <param name="strTargetStr">output string</param>
        /// <param name="strContStr">output string </param>
        /// <param name="iEditStartPnt">output integer </param>
        /// <param name="iEditEndPnt">output integer</param>
        public void GetDataEditingMode(ref int iEditMode, ref string strTargetStr, ref string strContStr, ref int iEditStartPnt, ref int iEditEndPnt)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // Both buffers have capacity StringSize. The native side receives no size for either.
            System.Text.StringBuilder innerTargetStr = new System.Text.StringBuilder(StringSize);
            System.Text.StringBuilder innerContStr = new System.Text.StringBuilder(StringSize);
            SelectCurDevice();

            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_GetDataEditingMode(ref iEditMode, innerTargetStr, innerContStr, ref iEditStartPnt, ref iEditEndPnt));
            strTargetStr = innerTargetStr.ToString();
            strContStr = innerContStr.ToString();
        }

        
        /// <summary>
        /// To enable or disable a symbology type by providing there symbology type
        /// </summary>
        /// <param name="enable">true=enable, false=disable</param>
        /// <param name="symbology">symbology as string</param>
        /// <remarks>An exception will be thrown when the method is used, for the symbologies not supported</remarks>
        public void EnableSymbology(bool enable, string symbology)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            // The symbology name is sent as text. The native side decides whether it is supported
            // and reports an error code otherwise.
            StringBuilder Symbology = new StringBuilder(symbology);
            SelectCurDevice();

            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_EnableSymbology(enable, Symbology));
        }

        
        /// <summary>
        /// To enable or disable a symbology type by providing there symbology type
        /// </summary>
        /// <param name="enable">true=enable, false=disable</param>
        /// <param name="symbology"> symbology type</param>
        /// <remarks>An exception will be thrown when the method is used, for the symbologies not supported</remarks>
        public void EnableSymbologies(bool enable, Symbology symbology)
        {
            if (!bInitialized)
            {
                throw new InvalidOperationException("The device is not initialized");
            }
            if (!bEnabled)
            {
                throw new InvalidOperationException("The device is not enabled");
            }

            SelectCurDevice();
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_EnableSymbologies(enable, symbology));
        }

        /// <summary>
        /// The wrapper for selecting the current barcode device
        /// </summary>
        private void SelectCurDevice()
        {
            // Every public operation that touches one device goes through here so the native
            // current device matches m_index. Any other BarcodeScanner instance may have changed
            // it in between.
            ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_SelectDevice(m_index));
        }

        /// <summary>
        /// iIndex is unused. The device comes from m_index through SelectCurDevice.
        /// </summary>
        private String GetDeviceFirmwareVersion(int iIndex)
        {
            SelectCurDevice();
            System.Text.StringBuilder returnedOutput = new System.Text.StringBuilder(StringSize);
            // Tells the native side the buffer capacity. It may write back the actual length,
            // which is not used.
            int outStringLength = StringSize;
            int ErrorCode = BarcodeNative.TBBCR_GetDeviceFirmwareVersion(returnedOutput,ref outStringLength);
            ExceptionMessage.generateTbNativeException(ErrorCode);
            return (returnedOutput.ToString());
        }
        private DeviceType GetDeviceType(int iIndex)
        {
            SelectCurDevice();
            // Only a starting value. The native call overwrites it on success.
            DeviceType deviceType = DeviceType.DeviceType_1D;
            int ErrorCode = BarcodeNative.TBBCR_GetDeviceType(ref deviceType);
            ExceptionMessage.generateTbNativeException(ErrorCode);
            return deviceType;
        

        }
        private String GetDeviceName(int iIndex)
        {
            SelectCurDevice();
            System.Text.StringBuilder returnedOutput = new System.Text.StringBuilder(StringSize);
            int outStringLength = StringSize;
            int ErrorCode = BarcodeNative.TBBCR_GetDeviceName(returnedOutput, ref outStringLength);
            ExceptionMessage.generateTbNativeException(ErrorCode);

            return returnedOutput.ToString();
        }
        /// <summary>
        /// Public property to determine the status of "Enable"
        /// </summary>
        public bool IsEnabled
        {
            // Asks the native side about this scanner rather than reading bEnabled.
            get 
            {
                if (!bInitialized)
                {
                    throw new InvalidOperationException("The device is not initialized");
                }

                int iStatus = 0;
                SelectCurDevice();
                ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_IsEnabled(ref iStatus));
                bool status = false;
                if (iStatus != 0)
                {
                    status = true;
                }

                return status;
            }
        }

        /// <summary>
        /// Public property to determine the status of "Barcode device Name"
        /// </summary>
        public String DeviceName
        {
            get
            {
                if (!bInitialized)
                {
                    throw new InvalidOperationException("The device is not initialized");
                }
                // Set at enumeration, then refreshed from the device by Enable.
                return m_devicename;
            }
        }

        /// <summary>
        /// Public property to determine the status of "Barcode device type"
        /// </summary>
        public DeviceType DeviceType
        {
            get
            {
                if (!bInitialized)
                {
                    throw new InvalidOperationException("The device is not initialized");
                }
                return (m_ScannerType);
            }
        }

        /// <summary>
        /// Public property to determine the status of "Barcode device firmware version"
        /// </summary>
        public String DeviceFirmwareVersion
        {
            get
            {
                if (!bInitialized)
                {
                    throw new InvalidOperationException("The device is not initialized");
                }

                if (!bEnabled)
                {
                    throw new InvalidOperationException("The device is not enabled");
                }
                return m_DeviceFirmwareVersion;
            }
        }

        /// <summary>
        /// Public property to determine whether the Barcode device has capability for "HardwareTrigger" or not
        /// </summary>
        public bool IsHardwareTriggerEnabled
        {
            get
            {
                if (!bInitialized)
                {
                    throw new InvalidOperationException("The device is not initialized");
                }

                if (!bEnabled)
                {
                    throw new InvalidOperationException("The device is not enabled");
                }

                int iStatus = 0;
                // Queries native state for this scanner, not bHwTriggerEnabled.
                SelectCurDevice();
                ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_IsHardwareTriggerEnabled(ref iStatus));


                bool status = false;
                if (iStatus != 0)
                {
                    status = true;
                }
                return status;
                }
            }

       
        /// <summary>
        /// Public property to determine whether the Barcode device has capability for "Sound Enabled" or not
        /// </summary>
        public bool IsSoundEnabled
        {
            get
            {
                if (!bInitialized)
                {
                    throw new InvalidOperationException("The device is not initialized");
                }

                if (!bEnabled)
                {
                    throw new InvalidOperationException("The device is not enabled");
                }

                int iStatus = 0;
                // Same as the trigger property: native state for this scanner, not the
                // bSoundEnabled cache.
                SelectCurDevice();
                ExceptionMessage.generateTbNativeException(BarcodeNative.TBBCR_IsSoundEnabled(ref iStatus));

                bool status = false;
                if (iStatus != 0)
                {
                    status = true;
                }
                return status;
            }
        }
    }
}
