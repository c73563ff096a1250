using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Lorvolin.Dormenex.Internal;

namespace Lorvolin.Dormenex.MagStripe
{
    /// <summary>
    /// MagStripeReader class to encapsilate native MagStripe API
    /// </summary>
    public class MagStripeReader
    {
        /// <summary>
        /// Snapshot of the native reader record taken at enumeration; deviceIndex is what gets
        /// passed to TBMSR_SelectDevice.
        /// </summary>
        internal MagStripeReaderStruct readerStruct;
        /// <summary>
        /// Static, so constructing any one reader marks every instance as initialized; it is never
        /// reset, even by Uninitialize.
        /// </summary>
        private static Boolean bInitialized = false;
        /// <summary>
        /// Shared across all instances because the native layer has a single selected device; -1
        /// means no device has been selected yet.
        /// </summary>
        private static int SelectedReaderIndex = -1;
        private static int CallbackId = 0;
        /// <summary>
        /// Holding the delegate in a field keeps it from being garbage collected while native code
        /// still holds the function pointer from TBMSR_AddCallback.
        /// </summary>
        private MagStripeNative.MagStripeCallBack CallbackPtr = null;

        static MagStripeReader()
        {
            // Runs before any P/Invoke into "Dormenex" so the native library is loaded when the
            // first extern is resolved.
            Natives.LoadNativeLibraries();
        }

        /// <summary>
        /// Constructor - Only allows the creation of this class internally
        /// </summary>
        internal MagStripeReader(MagStripeReaderStruct readerStruct)
        {
            bInitialized = true;
            this.readerStruct = readerStruct;
        }

        #region Access Methods

        /// <summary>
        /// Gets a value indicating whether the reader is enabled or not
        /// </summary>
        public Boolean IsEnabled
        {
            get
            {
                if (!MagStripeReader.bInitialized)
                {
                    throw new System.InvalidOperationException("The device is not initialized");
                }
                Boolean enabled = false;
                // The native call reports on the currently selected device, not necessarily the
                // one this instance wraps.
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_IsEnabled(ref enabled));
                return enabled;
            }
        }

        /// <summary>
        /// Gets the name of the swipe reader
        /// </summary>
        public string DeviceName
        {
            get
            {
                if (!bInitialized)
                {
                    throw new System.InvalidOperationException("The device is not initialized");
                }

                return readerStruct.name;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get the Mag Stripe readers found on the current system
        /// </summary>
        /// <returns>Returns an array of MagStripeReader objects</returns>
        public static MagStripeReader[] GetMagStripeReaders()
        {
            // Its return code is not checked here, so an initialization failure surfaces only
            // through the error from the device query below.
            MagStripeNative.TBMSR_Initialize();

            int error = 0;
            int numReaders = 0;
            int index = 0;

            // Element stride for walking the native array, including the three 150-character
            // Unicode buffers.
            int readerStructSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MagStripeReaderStruct));

            IntPtr intPtrValue = MagStripeNative.TBMSR_GetMagStripeDevices_DotNET(ref error, ref numReaders);

            // Throws before numReaders is used, so a failed query never allocates or reads from
            // the returned pointer.
            ExceptionMessage.generateTbNativeException(error);
            
            MagStripeReaderStruct[] rdrs = new MagStripeReaderStruct[numReaders];
            for (int i = 0; i < numReaders; i++)
            {
                // Pointer arithmetic over a contiguous native array: with a stride of 312 bytes,
                // element 2 starts at base + 624. When numReaders is 0 the loop never dereferences
                // the pointer.
                IntPtr p = new IntPtr(intPtrValue.ToInt64() + (readerStructSize * i));
                rdrs[i] = (MagStripeReaderStruct)Marshal.PtrToStructure(p, typeof(MagStripeReaderStruct));
            }

            // rdrs was just allocated, so this test always takes the first branch and the method
            // never returns null; with zero readers it returns an empty array.
            if (rdrs != null)
            {
                MagStripeReader[] magReaders;
                magReaders = new MagStripeReader[numReaders];
                foreach (MagStripeReaderStruct reader in rdrs)
                {
                    magReaders[index] = new MagStripeReader(reader);
                    index++;
                }

                return magReaders;
            }
            else
            {
                System.Console.WriteLine("Returning null\n");
                return null;
            }
        }

        /// <summary>
        /// Initializes the MagStripe library. Must be called before any other native calls
        /// </summary>
        internal void Initialize()
        {
            ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_Initialize());
        }

        /// <summary>
        /// Uninitializes the MagStripe library. Must be the last method called on the library. This
        /// can only be called from outside the SDK.
        /// </summary>
        /// <throws>An exception if the library could not uninitialize</throws>
        public static void Uninitialize()
        {
            ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_Uninitialize());
        }

        /// <summary>
        /// Handles enabling/disabling of the native reader
        /// </summary>
        /// <param name="enable">True for enabling/False for disabling</param>
        private void EnableDisable(Boolean enable)
        {
            // The first reader ever enabled or disabled becomes the selected device.
            if (SelectedReaderIndex < 0)
            {
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_SelectDevice(this.readerStruct.deviceIndex));
                SelectedReaderIndex = this.readerStruct.deviceIndex;
            }
            else if (SelectedReaderIndex != this.readerStruct.deviceIndex)
            {
                // A different device is being used: the previous reader is stopped and its
                // callbacks dropped before this one is touched.
                CallbackPtr = null;
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_Disable());
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_ClearCallbacks());
                SelectedReaderIndex = this.readerStruct.deviceIndex;
            }

            bool enabled = false;

            ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_IsEnabled(ref enabled));
            // Calling Enable twice, or Disable on a stopped reader, is a no-op, so no duplicate
            // callback is registered.
            if (enabled == enable)
            {
                return;
            }

            if (enable)
            {
                // Assigned to the field before registration so the delegate outlives this call.
                CallbackPtr = NativeSwipeCallback;
                // Select, then enable, then register the callback, so swipes are routed to the
                // chosen device before any can arrive.
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_SelectDevice(this.readerStruct.deviceIndex));
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_Enable());
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_AddCallback(CallbackPtr, ref CallbackId));
                
            }
            else
            {
                // The managed reference is dropped before the native side is told to stop and
                // clear callbacks.
                CallbackPtr = null;
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_Disable());
                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_ClearCallbacks());
            }

        }

        /// <summary>
        /// Get the MagTek Extra Params for this card
        /// </summary>
        /// <param name="data">MagStripeData found in a Swipe Event</param>
        /// <returns>MagTekExtras</returns>
        public MagTekExtrasStruct GetMagTekExtras(MagStripeData data)
        {
            MagTekExtrasStruct retVal = new MagTekExtrasStruct();
            // The native pointers received in the swipe callback are no longer valid here, so the
            // struct points at native copies of the data that was copied out during the callback.
            List<IntPtr> copies = new List<IntPtr>();
            try
            {
                MagStripeDataStruct dataStruct = data.GetStruct(copies);

                ExceptionMessage.generateTbNativeException(MagStripeNative.TBMSR_GetMagTekExtras(ref dataStruct, ref retVal));
            }
            finally
            {
                foreach (IntPtr copy in copies)
                {
                    Marshal.FreeHGlobal(copy);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Enables native reading on this reader
        /// </summary>
        public void Enable()
        {
            EnableDisable(true);
        }

        /// <summary>
        /// Disables native reader on this reader
        /// </summary>
        public void Disable()
        {
            EnableDisable(false);
        }

        #endregion

        #region Native Callbacks

        /// <summary>
        /// Native callback called when a swipe event has occurred
        /// </summary>
        /// <param name="_data">Data passed from the unmanaged layer</param>
        internal void NativeSwipeCallback(IntPtr _data)
        {
            // Invoked on the native driver's thread; the pointer is only read during this call, so
            // every string and byte is copied out before returning.
            MagStripeDataStruct data = (MagStripeDataStruct)Marshal.PtrToStructure(_data, typeof(MagStripeDataStruct));
            // Stride for stepping through each native track array, e.g. 16 bytes per entry on
            // 64-bit with Pack = 4.
            int trackStructSize = Marshal.SizeOf(typeof(MagStripeTrackDataStruct));

            // trackNum sizes the array, so a swipe with zero tracks yields an empty array rather
            // than null.
            string[] trackData = new string[data.trackData.trackNum];
            for (int i = 0; i < trackData.Length; i++)
            {
                MagStripeTrackDataStruct strct = (MagStripeTrackDataStruct)Marshal.PtrToStructure(new IntPtr(data.trackData.track.ToInt64() + (trackStructSize * i)), typeof(MagStripeTrackDataStruct));
                // A null trackData pointer produces a null string in that slot.
                trackData[i] = Marshal.PtrToStringAnsi(strct.trackData);
            }

            string[] maskedTrackData = new string[data.maskedTrackData.trackNum];
            for (int i = 0; i < maskedTrackData.Length; i++)
            {
                MagStripeTrackDataStruct strct = (MagStripeTrackDataStruct)Marshal.PtrToStructure(new IntPtr(data.maskedTrackData.track.ToInt64() + (trackStructSize * i)), typeof(MagStripeTrackDataStruct));
                maskedTrackData[i] = Marshal.PtrToStringAnsi(strct.trackData);
            }

            // The handler is copied to a local so an unsubscribe on another thread between the
            // null check and the call cannot cause a null invoke.
            MagStripeSwipeEventHandler handler = SwipeEvent;
            if (handler != null)
            {
                handler(this, new MagStripeData(data, trackData, maskedTrackData));
            }
        }
        #endregion

        #region Event Stuff

        /// <summary>
        /// Event signalling a swipe event has happened
        /// </summary>
        /// <param name="sender">The MagStripeReader object</param>
        /// <param name="data">The MagStripeData object that contains data passed from the native layer</param>
        public delegate void MagStripeSwipeEventHandler(Object sender, MagStripeData data);

        /// <summary>
        /// SwipeEvent that is fired whenever a swipe event has been detected.
        /// </summary>
        public event MagStripeSwipeEventHandler SwipeEvent;

        /// <summary>
        /// MagStripeData Class. Passed to the SwipeEventHandler
        /// </summary>
        public class MagStripeData
        {
            /// <summary>
            /// Actual MagStripeData Structure being passed around
            /// </summary>
            private MagStripeDataStruct data;
            /// <summary>
            /// Track data 
            /// </summary>
            private string[] trackData;
            /// <summary>
            /// Masked Track Data
            /// </summary>
            private string[] maskedTrackData;
            /// <summary>
            /// Raw data copied from the native layer
            /// </summary>
            private byte[] rawData;

            #region Access

            /// <summary>
            /// Gets the Track Data
            /// </summary>
            public string[] TrackData
            {
                get
                {
                    // The array is returned as is, so callers can change its elements.
                    return trackData;
                }
            }

            /// <summary>
            /// Gets the Masked Track Data if it exists
            /// </summary>
            public string[] MaskedTrackData
            {
                get
                {
                    return maskedTrackData;
                }
            }

            /// <summary>
            /// Indicator of whether or not the data is encrypted
            /// </summary>
            public Boolean IsEncrypted
            {
                get
                {
                    return data.isEncrypted;
                }
            }

            /// <summary>
            /// Indicates whether or not the data is good or bad
            /// </summary>
            public Boolean IsGoodSwipe
            {
                get
                {
                    return data.isGoodSwipe;
                }
            }

            #endregion

            /// <summary>
            /// Constructor - only allowable from the managed layer
            /// </summary>
            /// <param name="_data">Native Data Structure</param>
            /// <param name="trackData">The Track Data Extracted from the native view</param>
            /// <param name="maskedTrackData">The Masked Track Data extract from the native view</param>
            internal MagStripeData(MagStripeDataStruct _data, string[] trackData, string[] maskedTrackData)
            {
                this.data = _data;
                this.trackData = trackData;
                this.maskedTrackData = maskedTrackData;
                // rawData is copied now because the native buffer is only guaranteed valid during
                // the callback; a rawDataSize of 0 gives an empty array.
                rawData = new byte[_data.rawDataSize];
                Marshal.Copy(_data.rawData, rawData, 0, _data.rawDataSize);
            }

            /// <summary>
            /// Returns a copy of the struct whose pointer fields refer to new native copies of the
            /// tracks and raw data; each block is added to copies for the caller to free.
            /// </summary>
            internal MagStripeDataStruct GetStruct(List<IntPtr> copies)
            {
                MagStripeDataStruct copy = data;
                copy.trackData.track = CopyTracks(trackData, copies);
                copy.maskedTrackData.track = CopyTracks(maskedTrackData, copies);
                copy.rawData = Marshal.AllocHGlobal(rawData.Length);
                copies.Add(copy.rawData);
                Marshal.Copy(rawData, 0, copy.rawData, rawData.Length);
                return copy;
            }

            private static IntPtr CopyTracks(string[] tracks, List<IntPtr> copies)
            {
                int trackStructSize = Marshal.SizeOf(typeof(MagStripeTrackDataStruct));
                IntPtr block = Marshal.AllocHGlobal(trackStructSize * tracks.Length);
                copies.Add(block);
                for (int i = 0; i < tracks.Length; i++)
                {
                    MagStripeTrackDataStruct track = new MagStripeTrackDataStruct();
                    track.trackData = Marshal.StringToHGlobalAnsi(tracks[i]);
                    copies.Add(track.trackData);
                    track.dataSize = track.storedSize = tracks[i] == null ? 0 : tracks[i].Length;
                    Marshal.StructureToPtr(track, new IntPtr(block.ToInt64() + (trackStructSize * i)), false);
                }
                return block;
            }
        }
        #endregion
    }
}
