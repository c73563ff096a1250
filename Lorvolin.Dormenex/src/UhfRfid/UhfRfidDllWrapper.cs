using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// A wrapper class to take a DLL of UhfRfid.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This class is not derived from another class. 'Dispose' method will be unnecessary.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "This class will not have the one generated resource.")]
    [SuppressMessage("Microsoft.Design", "CA1068:CancellationTokenParametersMustComeLast", Justification = "For performance improvement, custom EventHandler is used.")]
    [SuppressMessage("Microsoft.Design", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Please suppress to avoid Thread in each Constructors.")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "You do not want to dispose UhfRfidDllWrapper instance. Please suppress a warning.")]
    [SuppressMessage("Microsoft.Design", "CA1060:MoveP/InvokePInvokesToNativeMethodsClass", Justification = "User should not access dll import functions directly.")]
    internal class UhfRfidDllWrapper
    {
        /// <summary>
        /// Function that gets the information of a scanned tag.
        /// </summary>
        /// <param name="hReader">It is a handle of RFID.</param>
        /// <param name="pEPC">It is a pointer of tag information.</param>
        /// <param name="pEPCLen">It is a pointer of length of tag information.</param>
        /// <param name="pQchRssi_IchRssi">It is pointer of I,Q-ch RSSI value. bit0～7 indicates a value of I-ch, bit8～15 indicates Q-ch by negative number of 8bit. bit16～23 indicates value of eight times of I-ch RSSI, bit24～31 indicates the value by eightfold of Q-ch RSSI. data Item Number ( bit0～7 of pQchRssi_IchRssi ) increments for each data throughput.</param>
        /// <returns>Returns result of UhfRfidResult.</returns>
        private delegate uint GetTagFunc(IntPtr hReader, IntPtr pEPC, ref int pEPCLen, ref int pQchRssi_IchRssi);

        /// <summary>
        /// EPC code worked size.
        /// </summary>
        private const int epcWorkSize = 64;
        /// <summary>
        /// EPC code work max size.
        /// </summary>
        private const int epcWorkMaxSize = 1024;

        /// <summary>
        /// Opens the RFID reader.
        /// </summary>
        /// <returns>The handle of RFID reader.</returns>
        public IntPtr OpenReader()
        {
            // OpenReader starts from a zero handle that the native call fills in by reference.
            IntPtr reader = IntPtr.Zero;
            // A non-success result throws before the handle is returned, so callers never receive
            // a handle from a failed open.
            CheckAndThrowError(NativeMethods.TBUHFRFID_OpenReader(ref reader));
            return reader;
        }

        /// <summary>
        /// Closes the opened RFID reader.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        public void CloseReader(IntPtr reader)
        {
            // Closing a zero handle is skipped, so the native close is never called with a handle
            // that was not opened.
            if (IntPtr.Zero != reader)
            {
                CheckAndThrowError(NativeMethods.TBUHFRFID_CloseReader(reader));
            }
        }
        
        /// <summary>
        /// Returns RFID transmission power.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>RFID transmission power.</returns>
        public int GetPower(IntPtr reader)
        {
            int power = 0;
            // Any non-SUCCESS result throws, so the returned 0 is never seen after a failed read.
            CheckAndThrowError(NativeMethods.TBUHFRFID_GetPower(reader, ref power));
            return power;
        }

        /// <summary>
        /// Set RFID transmission power.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="power">Sets RFID transmission power.</param>
        public void SetPower(IntPtr reader, int power)
        {
            CheckAndThrowError(NativeMethods.TBUHFRFID_SetPower(reader, power));
        }

        /// <summary>
        /// Returns RFID Link frequency.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>RFID Link frequency.</returns>
        public int GetLinkFrequency(IntPtr reader)
        {
            int linkFreq = 0;
            CheckAndThrowError(NativeMethods.TBUHFRFID_GetLinkFreqForQuery(reader, ref linkFreq));
            return linkFreq;
        }

        /// <summary>
        /// Set RFID Link frequency.
        /// If the set value is other than 40, 160, 213, 256, 320 or 640, 640 is set.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="LinkFreq">It is setting value. If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
        public void SetLinkFrequency(IntPtr reader, int LinkFreq)
        {
            // The native call receives whatever value is passed. UhfRfidDevice.LinkFrequency snaps
            // the value to a supported frequency before calling this.
            CheckAndThrowError(NativeMethods.TBUHFRFID_SetLinkFreqForQuery(reader, LinkFreq));
        }

        /// <summary>
        /// Returns RFID Miller.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>RFID Miller.</returns>
        public int GetMiller(IntPtr reader)
        {
            int miller = 0;
            CheckAndThrowError(NativeMethods.TBUHFRFID_GetMillerForQuery(reader, ref miller));
            return miller;
        }

        /// <summary>
        /// Set RFID Miller.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="Miller">It is setting value(0~3).If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
        public void SetMiller(IntPtr reader, int Miller)
        {
            // The value is passed unchecked. UhfRfidDevice.Miller clamps it into 0 to 3 first.
            CheckAndThrowError(NativeMethods.TBUHFRFID_SetMillerForQuery(reader, Miller));
        }

        /// <summary>
        /// Returns RFID Session.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>RFID Session.</returns>
        public int GetSession(IntPtr reader)
        {
            int session = 0;
            CheckAndThrowError(NativeMethods.TBUHFRFID_GetSessionForQuery(reader, ref session));
            return session;
        }

        /// <summary>
        /// Set RFID Session.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="Session">It is setting value(0~3). If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
        public void SetSession(IntPtr reader, int Session)
        {
            // The value is passed unchecked. UhfRfidDevice.Session clamps it into 0 to 3 first.
            CheckAndThrowError(NativeMethods.TBUHFRFID_SetSessionForQuery(reader, Session));
        }

        /// <summary>
        /// Returns RFID QBegin.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>RFID QBegin.</returns>
        public int GetQBegin(IntPtr reader)
        {
            int QBegin = 0;
            CheckAndThrowError(NativeMethods.TBUHFRFID_GetQBeginForQuery(reader, ref QBegin));
            return QBegin;
        }

        /// <summary>
        /// Set RFID QBegin.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="QBegin">It is setting value(0~15).If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
        public void SetQBegin(IntPtr reader, int QBegin)
        {
            // The value is passed unchecked. UhfRfidDevice.QBegin clamps it into 0 to 15 first.
            CheckAndThrowError(NativeMethods.TBUHFRFID_SetQBeginForQuery(reader, QBegin));
        }

        /// <summary>
        /// Returns RFID Sensitivity.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>RFID Sensitivity.</returns>
        public int GetSensitivity(IntPtr reader)
        {
            int Sensitivity = 0;
            CheckAndThrowError(NativeMethods.TBUHFRFID_GetSensitivityForQuery(reader, ref Sensitivity));
            return Sensitivity;
        }

        /// <summary>
        /// Set RFID Sensitivity.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="Sensitivity">It is setting value(-87〜-51).If the setting value is out of range, FF_FUNCTION_FAILED error will be raised.</param>
        public void SetSensitivity(IntPtr reader, int Sensitivity)
        {
            // The value is passed unchecked. UhfRfidDevice.Sensitivity clamps it into -87 to -51
            // first.
            CheckAndThrowError(NativeMethods.TBUHFRFID_SetSensitivityForQuery(reader, Sensitivity));
        }

        /// <summary>
        /// Gets the information of a scanned tag, enlarging the EPC buffer while it is too small.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="func">The native function that gets the tag.</param>
        /// <returns>Object of <see cref="TagInfo" />.</returns>
        private TagInfo GetTag(IntPtr reader, GetTagFunc func)
        {
            // The pointer starts as zero so that the finally block can free it even if the first
            // allocation never happens.
            IntPtr pEpc = IntPtr.Zero;
            // The buffer starts at 64 bytes and doubles on each INSUFFICIENT_BUFFER result, trying
            // 64, 128, 256, 512 and 1024 bytes. After 1024 it stops growing.
            int epcLen = epcWorkSize;
            TagInfo info = default(TagInfo);
            try
            {
                while (epcWorkMaxSize >= epcLen)
                {
                    // The buffer is unmanaged memory, because the native function writes the EPC
                    // bytes into it directly.
                    pEpc = Marshal.AllocCoTaskMem(epcLen);
                    // epcLen is passed by reference. On entry it is the buffer size, and the
                    // native call overwrites it, so after the call it is used as the EPC length.
                    uint Err = func(reader, pEpc, ref epcLen, ref info.QchRssi_IchRssi);
                    if ((uint)UhfRfidResult.INSUFFICIENT_BUFFER == Err)
                    {
                        // The small buffer is freed before the next, larger allocation. Without
                        // this, each retry would leak the previous block.
                        Marshal.FreeCoTaskMem(pEpc);
                        pEpc = IntPtr.Zero;
                        // Doubling here depends on the native call leaving epcLen at the size it
                        // was given. The new buffer is twice that size.
                        epcLen *= 2;
                    }
                    else
                    {
                        // Any result other than INSUFFICIENT_BUFFER and SUCCESS throws here,
                        // including NO_TAG. That exception is how GetTags detects the end of a
                        // scan.
                        CheckAndThrowError(Err);
                        // The managed array is sized from the length the native call reported, so
                        // only the EPC bytes are copied and not the whole work buffer.
                        info.EPC = new byte[epcLen];
                        Marshal.Copy(pEpc, info.EPC, 0, epcLen);
                        break;
                    }
                }
                if (info.EPC == null)
                {
                    // Even the largest buffer was too small for the EPC.
                    CheckAndThrowError((uint)UhfRfidResult.INSUFFICIENT_BUFFER);
                }
            }
            finally
            {
                // Frees whichever buffer is still allocated, both after a successful copy and when
                // an exception is thrown. Freeing IntPtr.Zero is allowed by FreeCoTaskMem.
                Marshal.FreeCoTaskMem(pEpc);
            }

            return info;
        }

        /// <summary>
        /// Gets information of the first scanned <see cref="TagInfo" />.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>Object of <see cref="TagInfo" />.</returns>
        public TagInfo GetFirstTag(IntPtr reader)
        {
            // The first-tag and next-tag native functions share one signature, so both go through
            // the same buffer-growing helper.
            return this.GetTag(reader, new GetTagFunc(NativeMethods.TBUHFRFID_GetFirstTag));
        }

        /// <summary>
        /// Gets information of the next scanned <see cref="TagInfo" />.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <returns>Object of <see cref="TagInfo" />.</returns>
        public TagInfo NextTag(IntPtr reader)
        {
            // Returns the tag after the one previously returned. The native call reports NO_TAG
            // once every tag has been returned.
            return this.GetTag(reader, new GetTagFunc(NativeMethods.TBUHFRFID_GetNextTag));
        }

        /// <summary>
        /// Select Tag. 
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="epc">Returns tag of product code EPC.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "An IntPtr is used to carry non-hexified EPC code.")]
        public void SelectTag(IntPtr reader, byte[] epc)
        {
            IntPtr pEpc = IntPtr.Zero;
            try
            {
                // The native call takes the EPC as a raw pointer plus a byte length, so the
                // managed array is copied into unmanaged memory first.
                int len = epc.Length;
                pEpc = Marshal.AllocCoTaskMem(len);
                Marshal.Copy(epc, 0, pEpc, len);
                uint Err = NativeMethods.TBUHFRFID_SelectTag(reader, pEpc, len);
                CheckAndThrowError(Err);
            }
            finally
            {
                // The unmanaged copy of the EPC is freed whether or not the native call succeeded.
                Marshal.FreeCoTaskMem(pEpc);
            }
        }

        /// <summary>
        /// Read data of Tag.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="bank">Bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="address">Read start address.</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        /// <param name="data">Read data.</param>
        /// <param name="count">Read size(1〜8)</param>
        public void ReadTag(IntPtr reader, int bank, int address, byte[] passcode, ushort[] data, int count)
        {
            IntPtr pPasscode = IntPtr.Zero;
            IntPtr pData = IntPtr.Zero;
            // The check runs before any allocation, so a data array shorter than count fails
            // without reaching the native call. It throws INSUFFICIENT_BUFFER, the same code the
            // native layer uses.
            if (count > data.Length)
            {
                throw new UhfRfidException((uint)UhfRfidResult.INSUFFICIENT_BUFFER);
            }

            try
            {
                // The passcode length is taken from the array itself and passed along with the
                // pointer. No length check is made on this side.
                int PasscodeLen = passcode.Length;
                pPasscode = Marshal.AllocCoTaskMem(PasscodeLen);
                Marshal.Copy(passcode, 0, pPasscode, passcode.Length);

                // The buffer is sized for the whole data array, in 2-byte words, and not just for
                // count. For example, data of 8 words gives a 16-byte buffer even when count is 2.
                pData = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(ushort)) * data.Length);

                uint Err = NativeMethods.TBUHFRFID_ReadTag(reader, bank, address, pPasscode, PasscodeLen, pData, count);
                CheckAndThrowError(Err);
                // The passcode buffer is copied back into the caller's array after the call, so
                // anything the native call writes into it becomes visible to the caller.
                Marshal.Copy(pPasscode, passcode, 0, PasscodeLen);
                // Only count words are read back. For example, count 3 fills data[0] to data[2]
                // and leaves the rest of data unchanged.
                Int16[] tempData = new Int16[count];
                Marshal.Copy(pData, tempData, 0, tempData.Length);
                // Marshal.Copy has no ushort overload, so the words go through Int16. The cast
                // keeps the bit pattern, for example -1 becomes 0xFFFF.
                Array.ConvertAll(tempData, delegate(Int16 src) { return (ushort)src;}).CopyTo(data, 0);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pPasscode);
                // Both buffers are freed on every path. A pointer that was never allocated is
                // still zero at this point.
                Marshal.FreeCoTaskMem(pData);
            }
        }

        /// <summary>
        /// Writes data to specified address of tag.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="data">Write data to the device.</param>
        /// <param name="bank">Bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="address">Write start address.</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        public void WriteTag(IntPtr reader, ushort[] data, int bank, int address, byte[] passcode)
        {
            IntPtr pPasscode = IntPtr.Zero;
            IntPtr pData = IntPtr.Zero;
            try
            {
                int PasscodeLen = passcode.Length;
                pPasscode = Marshal.AllocCoTaskMem(PasscodeLen);
                Marshal.Copy(passcode, 0, pPasscode, passcode.Length);

                // Words are converted to Int16 because Marshal.Copy has no ushort overload. The
                // cast keeps the bits, for example 0xFFFF becomes -1.
                Int16[] temps = new Int16[data.Length];
                Array.ConvertAll(data, delegate(ushort src) { return (short)src; }).CopyTo(temps, 0);
                // Two bytes are allocated per word. For example, 4 words need an 8-byte buffer.
                pData = Marshal.AllocCoTaskMem(temps.Length * 2);
                Marshal.Copy(temps, 0, pData, temps.Length);

                // The number of words written is always the full length of the data array. There
                // is no separate count parameter, unlike ReadTag.
                uint Err = NativeMethods.TBUHFRFID_WriteTag(reader, bank, address, pPasscode, PasscodeLen, pData, temps.Length);
                CheckAndThrowError(Err);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pPasscode);
                // Both unmanaged buffers are freed even when the native write fails.
                Marshal.FreeCoTaskMem(pData);
            }
        }

        /// <summary>
        /// To disable the Tag.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="passcode">Access Kill password (only 4byte).</param>
        public void KillTag(IntPtr reader, byte[] passcode)
        {
            IntPtr pPasscode = IntPtr.Zero;
            try
            {
                int PasscodeLen = passcode.Length;
                // The kill passcode is copied into unmanaged memory and passed with its byte
                // length.
                pPasscode = Marshal.AllocCoTaskMem(PasscodeLen);
                Marshal.Copy(passcode, 0, pPasscode, passcode.Length);

                uint Err = NativeMethods.TBUHFRFID_KillTag(reader, pPasscode, PasscodeLen);
                CheckAndThrowError(Err);
            }
            finally
            {
                // The passcode copy is freed whether or not the kill succeeded.
                Marshal.FreeCoTaskMem(pPasscode);
            }
        }

        /// <summary>
        /// It locks, freezes the Tag memory.
        /// </summary>
        /// <param name="reader">The RFID reader.</param>
        /// <param name="action">The lock condition.</param>
        /// <param name="bank">The bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        public void LockTag(IntPtr reader, LockAction action, int bank, byte[] passcode)
        {
            IntPtr pPasscode = IntPtr.Zero;
            try
            {
                int PasscodeLen = passcode.Length;
                pPasscode = Marshal.AllocCoTaskMem(PasscodeLen);
                Marshal.Copy(passcode, 0, pPasscode, passcode.Length);
                // Maps the managed lock actions onto the native codes 0 to 3, which are listed in
                // the TBUHFRFID_LockTag documentation. The mapping does not depend on the numeric
                // values of the enum members.
                Dictionary<LockAction, int> lockActions = new Dictionary<LockAction, int>();
                lockActions.Add(LockAction.Accessible, 0);
                lockActions.Add(LockAction.AlwaysAccessible, 1);
                lockActions.Add(LockAction.PasscodeAccessible, 2);
                lockActions.Add(LockAction.AlwaysNotAccessible, 3);
                try
                {
                    // The dictionary lookup happens inside the try block, so an undefined action
                    // cast into LockAction fails as PARAM_ERROR before the native call is reached.
                    uint Err = NativeMethods.TBUHFRFID_LockTag(reader, lockActions[action], bank, pPasscode, PasscodeLen);
                    CheckAndThrowError(Err);
                }
                catch (KeyNotFoundException)
                {
                    // action is not a defined value
                    throw new UhfRfidException((uint)UhfRfidResult.PARAM_ERROR);
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(pPasscode);
            }
        }

        /// <summary>
        /// Check the operation result and if error, an exception is thrown.
        /// </summary>
        /// <param name="err">The error.</param>
        private void CheckAndThrowError(uint err)
        {
            // Every result other than SUCCESS becomes a UhfRfidException that carries the raw
            // native code in its Cause. GetTags relies on this to recognise NO_TAG.
            if (err != (uint)UhfRfidResult.SUCCESS)
            {
                throw new UhfRfidException(err);
            }
        }

        #region
        /// <summary>
        /// A wrapping function to access the DLL for UhfRfid.
        /// </summary>
        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "'Marshal.SizeOf(typeof(ulong))' is not considered a parameter.")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This class is not derived from another class. 'Dispose' method will be unnecessary.")]
        private static class NativeMethods
        {
            /// <summary>
            /// Opens the reader.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_OpenReader", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_OpenReader(ref IntPtr hReader);

            /// <summary>
            /// Closes the reader.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_CloseReader", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_CloseReader(IntPtr hReader);
            
            /// <summary>
            /// Gets RFID transmission power.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="RFPower">RFID transmission power value.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetPower", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetPower(IntPtr hReader, ref int RFPower);

            /// <summary>
            /// Sets RFID transmission power.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="RFPower">It is setting value(-127〜63).If the setting value is out of setting range, FF_PARAM_ERROR error is raised.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SetPower", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SetPower(IntPtr hReader, int RFPower);

            /// <summary>
            /// Gets RFID Link frequency.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="LinkFreq">RFID Link frequency.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetLinkFreqForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetLinkFreqForQuery(IntPtr hReader, ref int LinkFreq);

            /// <summary>
            /// Sets RFID Link frequency.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="LinkFreq">It is setting value. (Other than 40, 160, 213, 256, 320, and 640, if 640) If the setting value is wrong, FF_FUNCTION_FAILED is thrown.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SetLinkFreqForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SetLinkFreqForQuery(IntPtr hReader, int LinkFreq);

            /// <summary>
            /// Gets RFID Miller.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Miller">RFID Miller.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetMillerForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetMillerForQuery(IntPtr hReader, ref int Miller);

            /// <summary>
            /// Sets RFID Miller.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Miller">It is setting value(0~3).If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SetMillerForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SetMillerForQuery(IntPtr hReader, int Miller);

            /// <summary>
            /// Gets RFID Session.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Session">RFID Session.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetSessionForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetSessionForQuery(IntPtr hReader, ref int Session);

            /// <summary>
            /// Sets RFID Session.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Session">It is setting value(0~3). If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SetSessionForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SetSessionForQuery(IntPtr hReader, int Session);

            /// <summary>
            /// Gets RFID QBegin.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="QBegin">RFID QBegin.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetQBeginForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetQBeginForQuery(IntPtr hReader, ref int QBegin);

            /// <summary>
            /// Sets RFID QBegin.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="QBegin">It is setting value(0~15).If the setting value is wrong, FF_FUNCTION_FAILED error will be raised.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SetQBeginForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SetQBeginForQuery(IntPtr hReader, int QBegin);

            /// <summary>
            /// Gets RFID Sensitivity.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Sensitivity">RFID Sensitivity.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetSensitivityForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetSensitivityForQuery(IntPtr hReader, ref int Sensitivity);

            /// <summary>
            /// Sets RFID Sensitivity.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Sensitivity">It is setting value(-87〜-51).If the setting value is out of range, FF_FUNCTION_FAILED error will be raised.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SetSensitivityForQuery", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SetSensitivityForQuery(IntPtr hReader, int Sensitivity);

            /// <summary>
            /// Gets the RFID tag which was scanned first.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="pEPC">A pointer to the EPC information.</param>
            /// <param name="pEPCLen">A pointer to the length of the EPC information.</param>
            /// <param name="pQchRssi_IchRssi">It is a pointer.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetFirstTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetFirstTag(IntPtr hReader, IntPtr pEPC, ref int pEPCLen, ref int pQchRssi_IchRssi);

            /// <summary>
            /// Gets the next scanned RFID tag.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="pEPC">A pointer to the EPC information.</param>
            /// <param name="pEPCLen">A pointer to the length of the EPC information.</param>
            /// <param name="pQchRssi_IchRssi">It is a pointer. </param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_GetNextTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_GetNextTag(IntPtr hReader, IntPtr pEPC, ref int pEPCLen, ref int pQchRssi_IchRssi);

            /// <summary>
            /// Selects the specified tag.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="pEPC">Returns tag of product code EPC.</param>
            /// <param name="EPCLen">Returns tag's length of product code EPC.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_SelectTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_SelectTag(IntPtr hReader, IntPtr pEPC, int EPCLen);

            /// <summary>
            /// Read data of Tag.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Bank">Bank which is read.(0:RESERVED 1:EPC 2:TID 3:USER)</param>
            /// <param name="Address">Read start address. (Memory bank is word address ー. TID, USER Memory bank value is set as word address.)</param>
            /// <param name="pPasscode">It is a pointer of AccessPassword. Set the password two words(AccessPassword[0] is HSB, AccessPassword[1] is LSB.) Read a function that uses the password and other functions are operated according to the device status.</param>
            /// <param name="PasscodeLen">It is a length of AccessPassword. Passcode is word address ー. </param>
            /// <param name="pData">It is a read data.</param>
            /// <param name="DataLen">It is a read a DataSize(1〜8). DataSize is a word address.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_ReadTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_ReadTag(IntPtr hReader, int Bank, int Address, IntPtr pPasscode, int PasscodeLen, IntPtr pData, int DataLen);

            /// <summary>
            /// Writes data to specified address of tag.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Bank">Bank which is read.(0:RESERVED 1:EPC 2:TID 3:USER)</param>
            /// <param name="Address">Write start address. (Memory bank is word address ー. TID, USER Memory bank value is set as word address.)</param>
            /// <param name="pPasscode">It is a pointer of AccessPassword. Set the password two words(AccessPassword[0] is HSB, AccessPassword[1] is LSB.) Write a function that uses the password and other functions are operated according to the device status.</param>
            /// <param name="PasscodeLen">It is a length of AccessPassword. Passcode is word address ー. </param>
            /// <param name="pData">It is writing a data.</param>
            /// <param name="DataLen">It is a write a DataSize(1〜8). DataSize is word address. </param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_WriteTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_WriteTag(IntPtr hReader, int Bank, int Address, IntPtr pPasscode, int PasscodeLen, IntPtr pData, int DataLen);

            /// <summary>
            /// Disable the specified tag.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="pPasscode">It is a pointer of KillPassword.</param>
            /// <param name="PasscodeLen">Set the Kill password two words. (KillPassword[0] is HSB, KillPassword[1] is LSB)</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_KillTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_KillTag(IntPtr hReader, IntPtr pPasscode, int PasscodeLen);

            /// <summary>
            /// It locks, freezes the Tag memory.
            /// </summary>
            /// <param name="hReader">Handle the RFID reader.</param>
            /// <param name="Action">Value of Lock action. 0:Accessible, 1:AlwaysAccessible, 2:PasscodeAccessible, 3:AlwaysNotAccessible.</param>
            /// <param name="Bank">Bank of locked tag memory.</param>
            /// <param name="pPasscode">It is a pointer of AccessPassword. Set the password two words(AccessPassword[0] is HSB, AccessPassword[1] is LSB.)</param>
            /// <param name="PasscodeLen">It is a length of AccessPassword. Passcode is word address ー.</param>
            /// <returns>Returns result of UhfRfidResult.</returns>
            [DllImport("Dormenex.dll", EntryPoint = "TBUHFRFID_LockTag", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            [SuppressMessage("Microsoft.Security", "CA5121:PInvokesShouldNotBeSafeCriticalFxCopRule", Justification = "For performance improvement, custom EventHandler is used.")]
            public static extern uint TBUHFRFID_LockTag(IntPtr hReader, int Action, int Bank, IntPtr pPasscode, int PasscodeLen);
        }
        #endregion
    }
}
